using System;
using System.IO;
using UnityEngine;

// Test helper: a fresh engine over the repo's Data/ folder and an emptied save folder.
public static class World
{
    public static readonly string Root = FindRoot();
    public static readonly string Save = Path.Combine(Path.GetTempPath(), "game-tests-save-" + System.Diagnostics.Process.GetCurrentProcess().Id);

    static string FindRoot()
    {
        string d = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(d, "Game.sln"))) d = Path.GetDirectoryName(d);
        return d;
    }

    public static void Fresh()
    {
        Engine.StreamingAssetsPath = Path.Combine(Root, "Data");
        Engine.DataPath = Root;
        Engine.PersistentDataPath = Save;
        if (Directory.Exists(Save)) Directory.Delete(Save, true);
        Directory.CreateDirectory(Save);
        Engine.Reset();
        Engine.ThrowExceptions = true;
    }
}
