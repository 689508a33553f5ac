// The start: does the engine's part for the game in src/ (scenes, the frame loop, input).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Parses options and an optional command file, sets paths and the server address, and builds
    /// the chosen scene. It then runs three frames and executes commands until input ends or quit
    /// is requested.
    /// </summary>
    public static int Main(string[] args)
    {
        string data = "Data", save = "Save", server = "127.0.0.1:10928", scene = "Boot", file = null;
        for (int i = 0; i < args.Length; i++)
        {
            string a = args[i];
            // Every value option is checked for a following argument before the switch reads
            // args[++i].
            if ((a == "--data" || a == "--save" || a == "--server" || a == "--scene" || a == "--seed") && i + 1 >= args.Length) return Usage("missing value for " + a);
            switch (a)
            {
                case "--data": data = args[++i]; break;
                case "--save": save = args[++i]; break;
                case "--server": server = args[++i]; break;
                case "--scene": scene = args[++i]; break;
                // A fixed seed gives the same board on every run.
                case "--seed": UnityEngine.Random.seed = int.Parse(args[++i]); break; // a repeatable board
                default:
                    // Any unknown option, or a second positional argument, is a usage error.
                    if (a.StartsWith("--") || file != null) return Usage("unexpected argument " + a);
                    file = a; break;
            }
        }
        int colon = server.LastIndexOf(':'), port;
        if (colon <= 0 || !int.TryParse(server.Substring(colon + 1), out port)) return Usage("--server wants HOST:PORT");
        if (file != null && !File.Exists(file)) return Usage("no command file " + file);

        Engine.StreamingAssetsPath = Path.GetFullPath(data);
        // DataPath is the data directory's parent. "/x/Data/" is trimmed to "/x/Data", giving
        // "/x".
        Engine.DataPath = Path.GetDirectoryName(Engine.StreamingAssetsPath.TrimEnd(Path.DirectorySeparatorChar)) ?? Engine.StreamingAssetsPath;
        Engine.PersistentDataPath = Path.GetFullPath(save);
        Directory.CreateDirectory(Engine.PersistentDataPath);
        NetConfig.ip = server.Substring(0, colon);
        NetConfig.port = port;

        Scenes.Register();
        if (!Engine.Scenes.ContainsKey(scene)) return Usage("no scene " + scene + " (scenes: " + string.Join(", ", Engine.Scenes.Keys) + ")");
        Engine.LoadScene(scene);
        // Three frames let the scene start up before the first command.
        for (int i = 0; i < 3; i++) Engine.Step();

        TextReader input = file != null ? File.OpenText(file) : Console.In;
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without an echo.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Commands.Execute(line);
        }
        // Quit is always sent at the end, even when the input ends without one.
        if (!Engine.QuitRequested) Commands.Execute("quit");
        Console.Out.Flush();
        // Game threads (the socket's) must not keep the process alive.
        Environment.Exit(0);
        return 0;
    }

    /// <summary>
    /// Reports the problem and the full usage on stderr, and returns 2 as the process exit code.
    /// </summary>
    static int Usage(string error)
    {
        Console.Error.WriteLine("Host: " + error);
        Console.Error.WriteLine("usage: Host.exe [--data DIR] [--save DIR] [--server HOST:PORT] [--scene NAME] [--seed N] [COMMANDFILE]");
        return 2;
    }
}
