using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads text files named by "file://" urls (a plain path works too) and hands the text over at
/// once, on the caller's thread.
/// </summary>
public class ResourceManager : MonoBehaviour
{
    /// <summary>
    /// onLoaded gets the file's text, or null (after a logged error) when it cannot be read.
    /// </summary>
    public void LoadText(string url, Action<string> onLoaded)
    {
        string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
        string text = null;
        try
        {
            text = File.ReadAllText(path);
        }
        catch (Exception e)
        {
            Debug.LogError("ResourceManager: cannot load " + url + ": " + e.Message);
        }
        if (onLoaded != null)
        {
            onLoaded(text);
        }
    }
}
