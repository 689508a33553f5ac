using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Debug logging helpers.
/// </summary>
public class CStringUtil
{
    /// <summary>
    /// Logs the object; a collection (e.g. a dictionary) is logged one entry a line.
    /// </summary>
    public static void DebugLog(object obj)
    {
        IEnumerable list = obj as IEnumerable;
        if (list == null || obj is string)
        {
            Debug.Log(obj);
            return;
        }
        foreach (object item in list)
        {
            Debug.Log(item);
        }
    }

    public static void DebugLog<T>(string title, List<T> list)
    {
        if (list == null)
        {
            Debug.Log(title + ": null");
            return;
        }
        Debug.Log(title + ": " + list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            Debug.Log(title + "[" + i + "]: " + list[i]);
        }
    }

    /// <summary>
    /// Logs a separator line made of the given string repeated.
    /// </summary>
    public static void DebugLogSplitLine(string s)
    {
        StringBuilder line = new StringBuilder();
        for (int i = 0; i < 40; i++)
        {
            line.Append(s);
        }
        Debug.Log(line.ToString());
    }
}
