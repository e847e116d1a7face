using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It boots the scenes, then plays the input lines until their end or a quit, and
/// saves on the way out. Options: --data DIR (the save folder, default "data" beside the program), --offline.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.dataPath = Path.Combine(AppContext.BaseDirectory, "data");
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) Host.dataPath = Path.GetFullPath(args[++i]);
            else if (args[i] == "--offline") Host.reachability = NetworkReachability.NotReachable;
            else
            {
                Console.WriteLine("Options: [--data DIR] [--offline]");
                return;
            }
        }
        Directory.CreateDirectory(Host.dataPath);
        TimeServer.Start();
        Scenes.Install();
        Boot();
        Host.Run(0.5f);
        Console.WriteLine("Ready in " + Application.loadedLevelName + ". " + Player.Usage);
        string line;
        while (!Host.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Player.Do(line);
        }
        Host.SendToAll("OnApplicationQuit");
    }

    /// <summary>Boots the build list and runs frames until MainMenu, letting the internet time answer on the way.</summary>
    public static void Boot()
    {
        Host.Boot();
        Host.Frame();
        Player.AwaitInternetTime();
        for (int i = 0; i < 250 && Application.loadedLevelName != "MainMenu"; i++) Host.Frame();
    }
}
