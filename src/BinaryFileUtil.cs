using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Reads and writes one object as a binary file. The bytes go to the file as they are, not as
/// the Base64 text of SerializeUtil's binary form.
/// </summary>
public class BinaryFileUtil
{
    /// <summary>
    /// default(T) (null for classes) when the file is missing or cannot be read as a T.
    /// </summary>
    public static T ReadFromFile<T>(string path)
    {
        if (!File.Exists(path))
        {
            return default(T);
        }
        try
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("BinaryFileUtil: cannot read " + path + ": " + e.Message);
            return default(T);
        }
    }

    /// <summary>
    /// Replaces the file, creating its folder if needed. T must be [Serializable].
    /// </summary>
    public static void WriteToFile<T>(string path, T obj)
    {
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }
        using (FileStream stream = File.Create(path))
        {
            new BinaryFormatter().Serialize(stream, obj);
        }
    }
}
