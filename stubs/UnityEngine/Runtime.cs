// Stand-in for Unity's runtime services: Time (a fixed-step clock), Input (set by the host),
// PlayerPrefs (kept in a file), Application, Debug, Screen, yield instructions and the editor attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public const float Step = 0.02f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// Counts whole frames of the fixed step and ignores timeScale, whereas Unity's Time.time
        /// advances by the scaled delta; with timeScale 0.5 after 100 frames it still reads 2
        /// seconds.
        /// </summary>
        public static float time => (float)(frameCount * (double)Step);
        public static float deltaTime => Step * timeScale;
        public static float fixedDeltaTime { get; set; } = Step;
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Reads the simulated clock, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => time;
        internal static void Advance() => frameCount++;
        internal static void Reset() { frameCount = 0; timeScale = 1f; }
    }

    public enum KeyCode { A, D, E, Q, U, Space, Escape, Mouse0, Mouse1 }

    /// <summary>Input as the host sets it: a pressed key is down for one frame and then up.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> releaseNext = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }

        /// <summary>Presses a key: down this frame, held until Release (or for one frame with release true).</summary>
        public static void Press(KeyCode k, bool release = true)
        {
            held.Add(k); down.Add(k);
            if (release) releaseNext.Add(k);
        }
        public static void Release(KeyCode k) { if (held.Remove(k)) up.Add(k); }
        public static void SetAxis(string name, float v) => axes[name] = v;
        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            foreach (var k in releaseNext) { held.Remove(k); up.Add(k); }
            releaseNext.Clear();
        }
        internal static void Clear() { held.Clear(); down.Clear(); up.Clear(); releaseNext.Clear(); axes.Clear(); }

        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        static KeyCode Mouse(int b) => b == 0 ? KeyCode.Mouse0 : KeyCode.Mouse1;
        public static bool GetMouseButton(int b) => held.Contains(Mouse(b));
        public static bool GetMouseButtonDown(int b) => down.Contains(Mouse(b));
        public static bool GetMouseButtonUp(int b) => up.Contains(Mouse(b));
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
    }

    /// <summary>Kept in a file under Application.persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, string> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('\t');
                        if (i > 0) data[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                    }
                return data;
            }
        }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Data.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
        }
        /// <summary>Forgets the cached values so the file is read again (a new run).</summary>
        public static void Reload() => data = null;
        static void Set(string k, string v) { Data[k] = v; Save(); }
        public static void SetInt(string k, int v) => Set(k, v.ToString());
        public static void SetFloat(string k, float v) => Set(k, v.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string k, string v) => Set(k, v ?? "");
        public static int GetInt(string k, int d = 0) => Data.TryGetValue(k, out var v) && int.TryParse(v, out int r) ? r : d;
        public static float GetFloat(string k, float d = 0f) => Data.TryGetValue(k, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float r) ? r : d;
        public static string GetString(string k, string d = "") => Data.TryGetValue(k, out var v) ? v : d;
        public static bool HasKey(string k) => Data.ContainsKey(k);
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>Setting PERSISTENT_DATA_PATH moves it; by default PersistentData in the working folder.</summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
        public static void Quit() => Engine.Quit();
    }

    public static class Debug
    {
        public static void Log(object m) => Console.WriteLine(m);
        public static void LogError(object m) => Console.Error.WriteLine("Error: " + m);
        public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        /// <summary>
        /// The fullscreen argument is ignored.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; } = true;
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public class HideInInspector : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float h) { } }
    /// <summary>
    /// Min and max are dropped; Unity's RangeAttribute keeps them as public fields.
    /// </summary>
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class ContextMenu : Attribute { public ContextMenu(string n) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string n) { } }
    public class HelpURLAttribute : Attribute { public HelpURLAttribute(string u) { } }
    public class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } }
    /// <summary>
    /// Takes a single type; Unity's RequireComponent also has constructors for two and three types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type t) { m_Type0 = t; }
    }
}

// ADBase names this namespace in a using directive; nothing in it is called.
namespace UnityEngine.Serialization { }
