// Stand-in for the game's servers, on this machine only (see README.md): the stats server prints
// each stats POST decoded, the game server answers the game's TCP sessions.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Pelvevan.DataNet;

public static class Program
{
    public static int Main()
    {
        string url = Environment.GetEnvironmentVariable("STATS_URL") ?? "http://127.0.0.1:8091/GameStatic.asmx/GameStaticData";
        var ip = IPAddress.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_IP") ?? "127.0.0.1");
        int port = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "9000");
        int gateway = int.Parse(Environment.GetEnvironmentVariable("GAME_GATEWAY_PORT") ?? (port + 1).ToString());
        new GameServer(ip, port, gateway, Console.WriteLine).Start();
        Console.WriteLine($"game server on {ip}:{port}, gateway on {ip}:{gateway}");
        var uri = new Uri(url);
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://{uri.Host}:{uri.Port}/");
        listener.Start();
        Console.WriteLine("stats server on " + url);
        while (true)
        {
            var ctx = listener.GetContext();
            var ms = new MemoryStream();
            ctx.Request.InputStream.CopyTo(ms);
            Console.WriteLine(Decode(ms.ToArray()));
            ctx.Response.StatusCode = 200;
            ctx.Response.Close();
        }
    }

    /// <summary>"Name (main,sub) Field=value ..." for a stats message body.</summary>
    public static string Decode(byte[] body)
    {
        if (body.Length < 2) return "stats: short body";
        Type type = typeof(DataBase).Assembly.GetTypes().FirstOrDefault(t =>
            t.GetCustomAttribute<MessageIDAttribute>() is MessageIDAttribute id && id.MainID == body[0] && id.SubID == body[1]);
        if (type == null) return $"stats: unknown message ({body[0]},{body[1]})";
        var msg = (DataBase)Activator.CreateInstance(type);
        msg.FromData(body);
        var fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => $"{f.Name}={f.GetValue(msg)}");
        return $"stats: {type.Name} ({body[0]},{body[1]}) {string.Join(" ", fields)}";
    }
}
