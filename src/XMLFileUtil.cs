using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads and writes one object as an XML file through SerializeUtil.
/// </summary>
public class XMLFileUtil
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
            return SerializeUtil.XMLDesialize<T>(File.ReadAllText(path));
        }
        catch (Exception e)
        {
            Debug.LogWarning("XMLFileUtil: cannot read " + path + ": " + e.Message);
            return default(T);
        }
    }

    /// <summary>
    /// Replaces the file, creating its folder if needed.
    /// </summary>
    public static void WriteToFile<T>(string path, T obj)
    {
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }
        // SerializeUtil keeps the UTF-8 mark as a leading character; the file is written without it.
        string xml = SerializeUtil.XMLSerialize<T>(obj).TrimStart('\uFEFF');
        File.WriteAllText(path, xml, new UTF8Encoding(false));
    }
}
