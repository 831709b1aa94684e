using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the start does: the scenes built by the host, loaded by the engine stand-in, driven by input and frames.</summary>
public abstract class Play : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    HttpListener server;
    protected readonly List<string> requests = new List<string>();

    protected Play() => Console.SetOut(log);

    public void Dispose()
    {
        Console.SetOut(console);
        server?.Stop();
    }

    /// <summary>Builds the scenes and loads one; the ad server, unless started, refuses connections.</summary>
    protected void Start(int level, RuntimePlatform platform = RuntimePlatform.Android, string adUrl = null, bool debug = false, int width = 1920, int height = 1080)
    {
        Engine.Reset();
        Screen.SetResolution(width, height, true);
        UnityEngine.Random.seed = 7;
        clickdetecting.destroyed = 0;
        DebugStreamer.messages.Clear();
        QualatraWeb.KCWeb.Instance.destroyInstance();
        Application.platform = platform;
        Scenes.Register(adUrl ?? "http://127.0.0.1:1/", debug);
        Application.LoadLevel(level);
        Frames(1);
    }

    protected string AdServer(string priorityList)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = global::AdServer.Start(port, priorityList, line => { lock (requests) requests.Add(line); });
        return $"http://127.0.0.1:{port}/§§§/ad";
    }

    protected static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame(1 / 30f);
    }

    protected static void Seconds(float s) => Frames((int)Math.Ceiling(s * 30));

    /// <summary>Runs frames, giving the network real time, until the condition holds (at most the given game seconds).</summary>
    protected static bool Until(Func<bool> condition, float seconds = 30, int sleepMs = 0)
    {
        for (int i = 0; i < seconds * 30; i++)
        {
            if (condition()) return true;
            Engine.Frame(1 / 30f);
            System.Threading.Thread.Sleep(sleepMs);
        }
        return condition();
    }

    protected static T Find<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();

    protected static string Text(string name) => Find<GUIText>(name).text;

    protected static void Click(Vector3 world)
    {
        Vector2 p = View.ToScreen(world);
        Engine.Click(p.x, p.y);
        Frames(1);
    }

    /// <summary>Clicks a point of the 1920x1080 GUI layout (from the top left): the press, then the release.</summary>
    protected static void ClickGui(float x, float y)
    {
        Engine.Click(x * Screen.width / 1920, Screen.height - y * Screen.height / 1080);
        Frames(2);
    }

    protected static void Key(KeyCode key)
    {
        Engine.Press(key);
        Engine.Release(key);
        Frames(1);
    }

    protected static Transform[] Balls() => GameObject.Find("Container").transform.Cast<Transform>().Where(t => t.GetComponent<Rigidbody>()).ToArray();

    protected static bool MonstersPlay(string clip) => Enumerable.Range(1, 5).All(i => Find<Animation>($"mini-mon_{i}_animations").IsPlaying(clip));

    /// <summary>The balls that a click on this one clears: same-coloured neighbours, neighbour by neighbour.</summary>
    protected static List<Transform> Group(Transform ball)
    {
        var group = new List<Transform> { ball };
        for (int i = 0; i < group.Count; i++)
            group.AddRange(Balls().Where(b => b.tag == ball.tag && !group.Contains(b) && (b.position - group[i].position).sqrMagnitude < 0.8f));
        return group;
    }

    protected static bool Shown(string picture) => Find<GUITexture>(picture).enabled;
}
