using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the start's scenes in a fresh data folder, as `dotnet run --project example` does, and plays input lines
/// through Player.Do; what the game prints is captured in Out.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    static GameTest()
    {
        TimeServer.Start();
    }

    protected GameTest()
    {
        Host.dataPath = Directory.CreateTempSubdirectory("coinpusher").FullName;
        Host.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Host.gyroAttitude = Quaternion.identity;
        Console.SetOut(output);
        Scenes.Install();
    }

    public void Dispose()
    {
        Host.Reset();
        Console.SetOut(console);
        Directory.Delete(Host.dataPath, true);
    }

    protected static Document Doc { get { return DocumentObject.instance.document; } }

    /// <summary>What the game printed so far.</summary>
    protected string Out { get { return output.ToString(); } }

    /// <summary>Boots to MainMenu; with a scene, goes on there through the router, after setup changed the document.</summary>
    protected void Start(string button = null, Action<Document> setup = null)
    {
        Program.Boot();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        if (setup != null) setup(Doc);
        if (button != null) Do("button " + button);
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Player.Do(line);
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    /// <summary>The label text of the active object of that name.</summary>
    protected static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
}
