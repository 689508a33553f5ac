using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Global messages by name: listeners of a name all take the same argument type, and a broadcast
/// calls them in the order they were added. A broadcast with no listener does nothing.
/// </summary>
public static class Messenger
{
    private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void AddListener<T>(string eventType, Callback<T> handler)
    {
        Delegate d;
        eventTable.TryGetValue(eventType, out d);
        if (d != null && !(d is Callback<T>))
        {
            Debug.LogError("Messenger: listeners of " + eventType + " take " + d.GetType() + ", not " + typeof(Callback<T>));
            return;
        }
        eventTable[eventType] = (Callback<T>)d + handler;
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        Delegate d;
        if (!eventTable.TryGetValue(eventType, out d) || d == null)
        {
            return;
        }
        Callback<T> callback = d as Callback<T>;
        if (callback == null)
        {
            Debug.LogError("Messenger: listeners of " + eventType + " do not take " + typeof(T));
            return;
        }
        callback(arg1);
    }

    /// <summary>
    /// Removes every listener.
    /// </summary>
    public static void Cleanup()
    {
        eventTable.Clear();
    }
}
