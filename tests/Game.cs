// Runs the game's scenes as the start builds them and feeds them the start's commands; each test gets its own
// PlayerPrefs file and the scripts' static fields at their start values, and its output is captured.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    // The registration stand-in's port; http_proxy points PostData's fixed URL at it before any request.
    public static readonly int ServerPort = FreePort();
    public static string PrefsFile { get; private set; }
    public static string Log => output.ToString();
    static StringWriter output;

    static Game()
    {
        Environment.SetEnvironmentVariable("http_proxy", $"http://127.0.0.1:{ServerPort}");
        Scenes.Register();
    }

    // Loads the scene as on a fresh install, or with the given PlayerPrefs lines (key=value).
    public static void Start(string scene, params string[] prefs)
    {
        PrefsFile = Path.GetTempFileName();
        File.WriteAllLines(PrefsFile, prefs);
        Environment.SetEnvironmentVariable("PLAYER_PREFS_FILE", PrefsFile);
        Engine.Reset();
        Global.showTutorial = false;
        Global.userId = -1;
        Global.bestScore = Global.tutorialCounter = 0;
        GameControl.score = GameControl.AdCounter = 0;
        GameControl.reset = GameControl.GamePause = false;
        Console.SetOut(output = new StringWriter());
        Engine.Load(scene);
    }

    // The game scene with the tutorial done, after the given seconds of driving; returns the car.
    public static Transform Drive(string seconds, params string[] prefs)
    {
        Start("screen_gamescene", prefs);
        Do("wait " + seconds);
        return Find("car").transform;
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands) Commands.Run(command);
    }

    public static GameObject Find(string name) => Engine.Find(name);
    public static T Get<T>() where T : Component => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    public static bool Shows(string name) => Find(name) is { activeInHierarchy: true } o && o.GetComponent<GUIElement>().enabled;
    public static string Text(string name) => Find(name).GetComponent<GUIText>().text;
    public static int Pieces() => Commands.RoadPieces();

    // A road prefab (ROAD1[index]) placed ahead of the car in its lane.
    public static void Ahead(int index, float metres)
    {
        var car = Find("car").transform.position;
        UnityEngine.Object.Instantiate(Get<RoadController>().ROAD1[index], new Vector3(car.x, 0, car.z + metres), Quaternion.identity);
    }

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
