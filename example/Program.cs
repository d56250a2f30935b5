// The host: does Unity's part. It puts FenraTra on a GameObject, runs frames on the engine
// stand-in at 50 per second, and turns typed lines into what a player does (see README.md).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Pelvevan.Main;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Filled by the console reader thread and drained by the main loop; BlockingCollection lets
    /// the two threads share it without further locking.
    /// </summary>
    static readonly BlockingCollection<string> lines = new BlockingCollection<string>();

    static int Main(string[] args)
    {
        // Console.ReadLine blocks, so input is read on a background thread while frames keep
        // running. At end of input it queues "quit", so a piped script stops the host after its
        // last line.
        new Thread(() =>
        {
            string l;
            while ((l = Console.ReadLine()) != null) lines.Add(l);
            lines.Add("quit");
        }) { IsBackground = true }.Start();

        // Two frames are stepped after the component is added and before FenraTra.Instance is
        // first used.
        new GameObject("FenraTra").AddComponent<FenraTra>();
        Frame();
        Frame();
        if (args.Length > 0)
        {
            // An optional first argument names the game for SwitchGame; one frame follows before
            // any input is read.
            FenraTra.Instance.GameCenter.SwitchGame(args[0]);
            Frame();
        }

        while (!Engine.QuitRequested)
        {
            // TryTake with timeout 0 never waits. Queued lines run back to back with no frame
            // between them unless a command steps frames itself; a frame runs only when the queue
            // is empty.
            if (lines.TryTake(out string line, 0)) { Run(line.Trim()); continue; }
            Frame();
        }
        // Waits for pending web requests, bounded by 5000, before exiting with 0.
        UnityWebRequest.WaitPending(5000);
        return 0;
    }

    /// <summary>
    /// One engine step, then a sleep of Time.Step converted to milliseconds: a step of 0.02 sleeps
    /// 20 ms. The cast truncates, so 0.0166 sleeps 16 ms.
    /// </summary>
    static void Frame()
    {
        Engine.Step();
        Thread.Sleep((int)(Time.Step * 1000));
    }

    static void Run(string line)
    {
        // At most three words, and the third keeps its spaces: "type Form/Name hello there" gives
        // "hello there". RemoveEmptyEntries drops repeated spaces.
        string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        // A missing word, a bad number or a missing object throws. The message is printed after
        // "!" and the next line runs.
        try
        {
            switch (w[0])
            {
                // Stops early once a quit is requested.
                case "wait": for (int i = int.Parse(w[1]); i > 0 && !Engine.QuitRequested; i--) Frame(); break;
                case "screen": Console.WriteLine(Screen()); break;
                case "press": Press(Find(w[1])); Frame(); break;
                case "type": Find(w[1]).GetComponent<InputField>().Type(w.Length > 2 ? w[2] : ""); Frame(); break;
                // Any word other than "on" turns the toggle off.
                case "toggle": Find(w[1]).GetComponent<Toggle>().isOn = w[2] == "on"; Frame(); break;
                // "key" presses and steps one frame. "hold" calls Press with false and "release"
                // calls Release; neither steps a frame, so frames between them come from "wait" or
                // other commands.
                case "key": Input.Press(Key(w[1])); Frame(); break;
                case "hold": Input.Press(Key(w[1]), false); break;
                case "release": Input.Release(Key(w[1])); break;
                // Drag steps its own frames, so none is added here.
                case "drag": Drag(Find(w[1]), w[2]); break;
                case "send": Send(Find(w[1]), w.Length > 2 ? w[2] : ""); Frame(); break;
                case "quit": Engine.Quit(); break;
                default: Console.WriteLine("? " + line); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("! " + line + ": " + e.Message);
        }
    }

    /// <summary>
    /// The match is case-insensitive; an unknown name throws, and Run reports it.
    /// </summary>
    static KeyCode Key(string k) => Enum.Parse<KeyCode>(k, true);

    /// <summary>
    /// Pre-order walk: the transform itself, then each child's subtree in child order.
    /// </summary>
    static IEnumerable<Transform> All(Transform t) => new[] { t }.Concat(t.Cast<Transform>().SelectMany(All));

    /// <summary>
    /// Joins names from the root down with "/", e.g. "Canvas/Panel/OK".
    /// </summary>
    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    /// <summary>The first active object whose path ends with the given path; "PATH#n" picks the n-th (from 0).</summary>
    static GameObject Find(string path)
    {
        // The test is hash > 0, so a path starting with "#" keeps it as part of the name.
        // "Panel/OK#1" gives n = 1 and path "Panel/OK".
        int n = 0, hash = path.LastIndexOf('#');
        if (hash > 0) { n = int.Parse(path.Substring(hash + 1)); path = path.Substring(0, hash); }
        // Prefixing both sides with "/" matches whole names only: "Panel/OK" matches
        // "Canvas/Panel/OK", but "K" does not. Inactive objects are filtered out before Skip(n)
        // counts matches.
        return Engine.Roots().SelectMany(All).Where(t => t.gameObject.activeInHierarchy && ("/" + PathOf(t)).EndsWith("/" + path)).Skip(n).FirstOrDefault()?.gameObject
            ?? throw new InvalidOperationException("no active object " + path);
    }

    static PointerEventData Pointer(GameObject g) => new PointerEventData(EventSystem.current) { pointerPress = g, position = Input.mousePosition, pressPosition = Input.mousePosition };

    /// <summary>
    /// Down, up and click run in that order on g alone, with no frame between them.
    /// </summary>
    static void Press(GameObject g)
    {
        var e = Pointer(g);
        ExecuteEvents.Execute<IPointerDownHandler>(g, e, (h, d) => h.OnPointerDown(d));
        ExecuteEvents.Execute<IPointerUpHandler>(g, e, (h, d) => h.OnPointerUp(d));
        ExecuteEvents.Execute<IPointerClickHandler>(g, e, (h, d) => h.OnPointerClick(d));
    }

    /// <summary>"drag Stick 40,0[,frames]": pointer down, moves by the offset over the frames (default 10), then up.</summary>
    static void Drag(GameObject g, string spec)
    {
        float[] v = spec.Split(',').Select(float.Parse).ToArray();
        int frames = v.Length > 2 ? (int)v[2] : 10;
        var start = (Vector2)g.transform.position;
        var e = Pointer(g);
        e.position = e.pressPosition = start;
        ExecuteEvents.Execute<IPointerDownHandler>(g, e, (h, d) => h.OnPointerDown(d));
        ExecuteEvents.Execute<IBeginDragHandler>(g, e, (h, d) => h.OnBeginDrag(d));
        for (int i = 1; i <= frames; i++)
        {
            // Equal steps: "40,0" over 10 frames moves the pointer 4 along x each frame, so delta
            // is (4, 0) every time.
            var p = start + new Vector2(v[0], v[1]) * i / frames;
            e.delta = p - e.position;
            e.position = p;
            // The mouse axes get a tenth of the step (0.4 in that example) and are reset to 0
            // after the last step.
            Input.SetAxis("Mouse X", e.delta.x * 0.1f);
            Input.SetAxis("Mouse Y", e.delta.y * 0.1f);
            ExecuteEvents.Execute<IDragHandler>(g, e, (h, d) => h.OnDrag(d));
            Frame();
        }
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Mouse Y", 0);
        // End drag comes before pointer up, and no click is sent.
        ExecuteEvents.Execute<IEndDragHandler>(g, e, (h, d) => h.OnEndDrag(d));
        ExecuteEvents.Execute<IPointerUpHandler>(g, e, (h, d) => h.OnPointerUp(d));
    }

    /// <summary>
    /// "send Obj OnTriggerEnter Other" and "send Obj OnCollisionEnter Other" deliver what the physics
    /// engine would; "send Obj Method [text]" delivers an animation event to an object with an Animator.
    /// </summary>
    static void Send(GameObject g, string rest)
    {
        // The message name, then one argument that may contain spaces.
        string[] w = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string method = w[0];
        object arg = null;
        if (w.Length > 1)
        {
            if (method.StartsWith("OnTrigger")) arg = Find(w[1]).GetComponent<Collider>() ?? throw new InvalidOperationException(w[1] + " has no Collider");
            else if (method.StartsWith("OnCollision"))
            {
                var other = Find(w[1]);
                if (other.GetComponent<Collider>() == null) throw new InvalidOperationException(w[1] + " has no Collider");
                Vector3 a = g.transform.position, b = other.transform.position;
                // The single contact lies halfway between the objects, with its normal pointing
                // from the other object to g. With g at (0,0,0) and the other at (2,0,0), the
                // point is (1,0,0) and the normal (-1,0,0).
                arg = new Collision { collider = other.GetComponent<Collider>(), contacts = new[] { new ContactPoint { point = (a + b) / 2, normal = (a - b).normalized } } };
            }
            else arg = w[1];
        }
        // Physics messages go to any object; any other message is an animation event, which the
        // engine sends only to an object that plays animations.
        bool physics = method.StartsWith("OnTrigger") || method.StartsWith("OnCollision");
        if (!physics && g.GetComponent<Animator>() == null) throw new InvalidOperationException(PathOf(g.transform) + " has no Animator");
        // Every MonoBehaviour on g receives the same message and argument.
        foreach (var mb in g.GetComponents<MonoBehaviour>()) Engine.Message(mb, method, arg);
    }

    static string Screen()
    {
        var sb = new StringBuilder();
        void Walk(Transform t, int depth)
        {
            // activeSelf is tested, so an inactive object hides its whole subtree.
            if (!t.gameObject.activeSelf) return;
            // Two spaces of indent per level, then the name, an enabled Text's content in quotes,
            // a toggle's state and an input field's text.
            sb.Append(new string(' ', depth * 2)).Append(t.name);
            var text = t.GetComponent<Text>();
            if (text != null && text.enabled) sb.Append(" \"").Append(text.text).Append('"');
            var toggle = t.GetComponent<Toggle>();
            if (toggle != null) sb.Append(toggle.isOn ? " [on]" : " [off]");
            var input = t.GetComponent<InputField>();
            if (input != null) sb.Append(" [input: ").Append(input.text).Append(']');
            sb.AppendLine();
            foreach (Transform c in t) Walk(c, depth + 1);
        }
        foreach (var r in Engine.Roots()) Walk(r, 0);
        // TrimEnd drops the final line break.
        return sb.ToString().TrimEnd();
    }
}
