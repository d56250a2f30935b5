using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Log switches by bit: a message is written when any of its type's bits is on. Errors are
/// always written. Every line also goes to a log file under the persistent data path, flushed by
/// SafeReleaseWriteOut.
/// </summary>
public static class XDebug
{
    public const uint Net_All = LogType.NetworkManager;

    private static uint active;
    private static readonly Dictionary<uint, string> keys = new Dictionary<uint, string>();
    private static StreamWriter writer;

    public static void AddKeyInfo(uint key, string info)
    {
        keys[key] = info;
    }

    public static void SetLogActive(uint flags)
    {
        active = flags;
    }

    public static bool Active(uint type)
    {
        return (active & type) != 0;
    }

    private static string Tag(uint type)
    {
        string name;
        return keys.TryGetValue(type, out name) ? name : type.ToString();
    }

    public static void Log(object message, uint type = 1)
    {
        if (!Active(type)) return;
        Write("[" + Tag(type) + "] " + message, false);
    }

    public static void LogFormat(uint type, string format, params object[] args)
    {
        Log(string.Format(format, args), type);
    }

    public static void LogError(object message, uint type = 0)
    {
        Write(type == 0 ? message.ToString() : "[" + Tag(type) + "] " + message, true);
    }

    public static void LogErrorFormat(uint type, string format, params object[] args)
    {
        LogError(string.Format(format, args), type);
    }

    private static void Write(string line, bool error)
    {
        if (error) Debug.LogError(line);
        else Debug.Log(line);
        try
        {
            if (writer == null)
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                writer = new StreamWriter(Path.Combine(Application.persistentDataPath, "XDebug.log"), true);
            }
            writer.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + line);
        }
        catch (IOException)
        {
        }
    }

    /// <summary>
    /// Flushes and closes the log file; the next line opens it again.
    /// </summary>
    public static void SafeReleaseWriteOut()
    {
        if (writer == null) return;
        writer.Dispose();
        writer = null;
    }
}

/// <summary>
/// Log type bits of the engine-side modules.
/// </summary>
public static class LogType
{
    public const uint NetworkManager = 1u << 16;
}
