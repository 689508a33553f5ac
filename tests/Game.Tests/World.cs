using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Test helper: a fresh engine over a fresh copy of the repo's Data/ folder and an emptied save folder
// (one pair of folders per process: DataUtil keeps the paths it first reads).
public static class World
{
    public static readonly string Root = FindRoot();
    static readonly string Temp = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);
    public static readonly string Data = Path.Combine(Temp, "Data"), Save = Path.Combine(Temp, "Save");

    static string FindRoot()
    {
        string d = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(d, "Game.sln"))) d = Path.GetDirectoryName(d);
        return d;
    }

    public static void Fresh()
    {
        Engine.StreamingAssetsPath = Data;
        Engine.DataPath = Temp;
        Engine.PersistentDataPath = Save;
        if (Directory.Exists(Temp)) Directory.Delete(Temp, true);
        Directory.CreateDirectory(Save);
        Directory.CreateDirectory(Data);
        foreach (string f in Directory.GetFiles(Path.Combine(Root, "Data"))) File.Copy(f, Path.Combine(Data, Path.GetFileName(f)));
        Directory.SetCurrentDirectory(Temp); // the editors read and write ./Data/
        Engine.Reset();
        // The prefabs the game keeps (Instance), tweens (a delayed call has no object to go with) and gesture
        // handlers of an earlier world go with it.
        ((System.Collections.IDictionary)typeof(Instance).GetField("_dicPrefabs", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null)).Clear();
        ((System.Collections.IList)typeof(LeanTween).GetField("tweens", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null)).Clear();
        foreach (var f in typeof(EasyTouch).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
        Engine.ThrowExceptions = true;
    }

    /// <summary>Fresh engine with the host's scenes, then the given scene loaded and each host command run.</summary>
    public static void Play(string scene, params string[] commands)
    {
        Fresh();
        Start(scene, commands);
    }

    /// <summary>Fresh, without the levels' tutorial scripts and guides (level 1 then plays free).</summary>
    public static void NoScripts()
    {
        Fresh();
        File.WriteAllText(Path.Combine(Data, "LevelProceduresData.xml"), "<ArrayOfOneLevelProcedure />");
        File.WriteAllText(Path.Combine(Data, "GameGuideData.xml"), "<ArrayOfOneGameGuide />");
    }

    /// <summary>As Play, over the data and save folders as they are (a test may change them after Fresh).</summary>
    public static void Start(string scene, params string[] commands)
    {
        Scenes.Register();
        UnityEngine.Random.seed = 1; // as the host's --seed 1: a repeatable board
        Engine.LoadScene(scene);
        for (int i = 0; i < 3; i++) Engine.Step();
        Run(commands);
    }

    /// <summary>The host commands of a command file beside the tests (blank lines and # comments skipped).</summary>
    public static string[] Script(string name)
    {
        return File.ReadAllLines(Path.Combine(Root, "tests", "Game.Tests", name)).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray();
    }

    /// <summary>Runs host commands; a command the host reports as an error fails the test.</summary>
    public static void Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        foreach (string c in commands)
        {
            var output = new StringWriter();
            Console.SetOut(output);
            try { Commands.Execute(c); }
            finally { Console.SetOut(console); }
            foreach (string line in output.ToString().Split('\n'))
                if (line.StartsWith("error")) throw new InvalidOperationException(c + ": " + line);
        }
    }

    /// <summary>Drags the first move of the board's own list of possible moves, then lets it play out.</summary>
    public static void Move(float seconds = 8)
    {
        Vector2 a = Moves()[0].fromPos, b = Moves()[0].toPos;
        Run("drag Chess_" + a.x + "_" + a.y + " Chess_" + b.x + "_" + b.y, "wait " + seconds);
    }

    public static System.Collections.Generic.List<MoveInfo> Moves()
    {
        return (System.Collections.Generic.List<MoveInfo>)typeof(ChessBoard).GetField("possibleMoveList",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ChessBoard.Instance);
    }

    public static string Text(string path) { return Commands.Resolve(path).GetComponent<UILabel>().text; }
}
