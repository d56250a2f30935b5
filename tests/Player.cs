using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Pelvevan.DataNet;
using Pelvevan.Main;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh player for each test: the engine is reset, saved data lives in a new folder, and the
/// stats URL points at a listener on this machine that keeps each message it receives.
/// </summary>
public class Player : IDisposable
{
    public readonly List<DataBase> Stats = new List<DataBase>();
    readonly HttpListener listener = new HttpListener();
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());

    /// <summary>The game server stand-in, on this machine, for every test; GameInfo reads its address once.</summary>
    public static readonly int GamePort = FreePort(), GatewayPort = FreePort();

    static Player()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_IP", "127.0.0.1");
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GamePort.ToString());
        // The context runs work posted from its owning thread at once. Tests and sockets run on
        // pool threads, so it is owned by a thread of its own that never runs either.
        var owned = new ManualResetEventSlim();
        new Thread(() => { _ = PrireLor.Net.OneThreadSynchronizationContext.Instance; owned.Set(); Thread.Sleep(Timeout.Infinite); }) { IsBackground = true }.Start();
        owned.Wait();
        // Each test holds a pool thread between frames; spare threads keep socket continuations
        // from waiting for the pool to grow, which takes longer than a heartbeat's deadline.
        ThreadPool.SetMinThreads(16, 16);
    }

    public Player()
    {
        // A fresh process: the game's static event table starts empty.
        ((System.Collections.IDictionary)typeof(EventManager).GetField("eventTask", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
        Engine.Reset();
        DG.Tweening.DOTween.Clear();
        Mintegral.TestReset();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        PlayerPrefs.Reload();
        int port = FreePort();
        Environment.SetEnvironmentVariable("STATS_URL", $"http://127.0.0.1:{port}/GameStatic.asmx/GameStaticData");
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        new Thread(Listen) { IsBackground = true }.Start();
    }

    /// <summary>Runs n frames.</summary>
    public static void Run(int n) { for (int i = 0; i < n; i++) Engine.Step(); }

    public static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    void Listen()
    {
        try
        {
            while (true)
            {
                var ctx = listener.GetContext();
                var ms = new MemoryStream();
                ctx.Request.InputStream.CopyTo(ms);
                byte[] body = ms.ToArray();
                ctx.Response.Close();
                if (body.Length < 2) continue;
                var type = typeof(DataBase).Assembly.GetTypes().Find(body[0], body[1]);
                var msg = (DataBase)Activator.CreateInstance(type);
                msg.FromData(body);
                lock (Stats) Stats.Add(msg);
            }
        }
        catch (Exception) { }
    }

    /// <summary>Starts the app as the host does: FenraTra on a GameObject, then its first frame.</summary>
    public FenraTra Start()
    {
        var app = new GameObject("FenraTra").AddComponent<FenraTra>();
        Engine.Step();
        return app;
    }

    /// <summary>The stats messages received so far, once the requests on their way have arrived.</summary>
    public List<DataBase> Received()
    {
        UnityWebRequest.WaitPending(5000);
        Thread.Sleep(50);
        lock (Stats) return new List<DataBase>(Stats);
    }

    public void Dispose()
    {
        Engine.Reset();
        listener.Close();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}

static class MessageTypes
{
    public static Type Find(this Type[] types, byte main, byte sub) =>
        Array.Find(types, t => t.GetCustomAttributes(typeof(MessageIDAttribute), false) is MessageIDAttribute[] a && a.Length == 1 && a[0].MainID == main && a[0].SubID == sub);
}

/// <summary>What a player's finger does on an object, as the event system delivers it.</summary>
static class Finger
{
    public static void Tap(GameObject g)
    {
        var e = new UnityEngine.EventSystems.PointerEventData(null) { pointerPress = g };
        UnityEngine.EventSystems.ExecuteEvents.Execute<UnityEngine.EventSystems.IPointerDownHandler>(g, e, (h, d) => h.OnPointerDown(d));
        UnityEngine.EventSystems.ExecuteEvents.Execute<UnityEngine.EventSystems.IPointerUpHandler>(g, e, (h, d) => h.OnPointerUp(d));
        UnityEngine.EventSystems.ExecuteEvents.Execute<UnityEngine.EventSystems.IPointerClickHandler>(g, e, (h, d) => h.OnPointerClick(d));
    }

    /// <summary>The first active object whose hierarchy path ends with the given path.</summary>
    public static GameObject Find(string path, bool includeInactive = false) =>
        Engine.Roots().SelectMany(All).FirstOrDefault(t => (includeInactive || t.gameObject.activeInHierarchy) && ("/" + PathOf(t)).EndsWith("/" + path))?.gameObject;

    static IEnumerable<Transform> All(Transform t) => new[] { t }.Concat(t.Cast<Transform>().SelectMany(All));
    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    public static void Tap(string path) => Tap(Find(path) ?? throw new InvalidOperationException("no " + path));
}
