// Stand-in for the game server and its gateways: speaks the game's TCP framing (4-byte TCP info,
// 12-byte command header mainId u16, subId u16, nTime u32, nIndex u32, then the body).
// On the game port each connection's replies are numbered from nIndex 0: a user heartbeat is
// answered, a profile edit (10001, 9) gets its success reply, any other message is echoed.
// On the gateway port a connection is bound at once, its register and heartbeats are answered,
// and its game messages are handled as on the game port; Stop tells each gateway client that the
// server closed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ProtobufLogin;

public class GameServer
{
    // Ids of the client-gateway protocol, as the game's C2G_Setting numbers them.
    const int SCMID_GATEWAY = 1, CSSID_GW_C_HEARTGATEWAY2 = 1, SCSID_GW_S_HEARTGATEWAY2 = 2, SCSID_GW_S_RESULTBIND3 = 4,
        CSSID_GW_C_REGISTER3 = 7, SCSID_GW_S_RESULTREGISTER3 = 8, SCSID_GW_S_CLOSECONNECT3 = 10;
    const int SCMID_USERSOCKE = 2, CSSID_US_HEARTUSER = 1, SCSID_US_HEARTUSER2 = 2;
    const int MDM_LOBBY = 10001, SUB_MODIFY_PERSONAL = 9;

    readonly TcpListener game, gateway;
    readonly Action<string> log;
    readonly List<Client> gatewayClients = new List<Client>();
    int nextSocketId = 1000;
    /// <summary>The keys handed out in binds (gateway socket id, client socket id); a register must name one.</summary>
    readonly HashSet<(uint, uint)> keys = new HashSet<(uint, uint)>();

    class Client
    {
        public TcpClient tcp;
        public NetworkStream stream;
        public uint replyIndex;
        public readonly object sendLock = new object();
    }

    public GameServer(IPAddress ip, int port, int gatewayPort, Action<string> log)
    {
        game = new TcpListener(ip, port);
        gateway = new TcpListener(ip, gatewayPort);
        this.log = log;
    }

    public void Start()
    {
        game.Start();
        gateway.Start();
        new Thread(() => Accept(game, false)) { IsBackground = true }.Start();
        new Thread(() => Accept(gateway, true)) { IsBackground = true }.Start();
    }

    /// <summary>Gateway clients are told the server closed; then every listener stops.</summary>
    public void Stop()
    {
        lock (gatewayClients)
            foreach (var c in gatewayClients)
            {
                try { Send(c, SCMID_GATEWAY, SCSID_GW_S_CLOSECONNECT3, 0, Int(0)); } catch (IOException) { } catch (ObjectDisposedException) { }
            }
        game.Stop();
        gateway.Stop();
    }

    void Accept(TcpListener listener, bool isGateway)
    {
        try
        {
            while (true)
            {
                var tcp = listener.AcceptTcpClient();
                var c = new Client { tcp = tcp, stream = tcp.GetStream() };
                new Thread(() => Serve(c, isGateway)) { IsBackground = true }.Start();
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    void Serve(Client c, bool isGateway)
    {
        try
        {
            if (isGateway)
            {
                lock (gatewayClients) gatewayClients.Add(c);
                uint id = (uint)Interlocked.Increment(ref nextSocketId);
                lock (keys) keys.Add((id, id + 1));
                var bind = new MemoryStream();
                var w = new BinaryWriter(bind);
                w.Write(0); w.Write(id); w.Write(id + 1);
                Send(c, SCMID_GATEWAY, SCSID_GW_S_RESULTBIND3, 0, bind.ToArray());
            }
            byte[] info = new byte[4];
            while (ReadAll(c.stream, info))
            {
                int size = BitConverter.ToUInt16(info, 2) - 4;
                byte[] frame = new byte[size];
                if (!ReadAll(c.stream, frame)) break;
                int main = BitConverter.ToUInt16(frame, 0), sub = BitConverter.ToUInt16(frame, 2);
                byte[] body = new byte[size - 12];
                Array.Copy(frame, 12, body, 0, body.Length);
                Handle(c, isGateway, main, sub, body);
            }
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
        finally
        {
            lock (gatewayClients) gatewayClients.Remove(c);
            c.tcp.Close();
        }
    }

    void Handle(Client c, bool isGateway, int main, int sub, byte[] body)
    {
        if (isGateway && main == SCMID_GATEWAY)
        {
            if (sub == CSSID_GW_C_REGISTER3)
            {
                bool known;
                lock (keys) known = body.Length >= 8 && keys.Contains((BitConverter.ToUInt32(body, 0), BitConverter.ToUInt32(body, 4)));
                Send(c, SCMID_GATEWAY, SCSID_GW_S_RESULTREGISTER3, 0, Int(known ? 0 : 1));
            }
            else if (sub == CSSID_GW_C_HEARTGATEWAY2) Send(c, SCMID_GATEWAY, SCSID_GW_S_HEARTGATEWAY2, 0, new byte[0]);
            return;
        }
        log($"game: ({main},{sub}) {body.Length} bytes");
        if (main == SCMID_USERSOCKE && sub == CSSID_US_HEARTUSER)
        {
            Reply(c, SCMID_USERSOCKE, SCSID_US_HEARTUSER2, new byte[0]);
        }
        else if (main == MDM_LOBBY && sub == SUB_MODIFY_PERSONAL)
        {
            var req = PBF_GP_ModifyPersonalInfo.Parser.ParseFrom(body);
            var ok = new PBF_GP_ModifyPersonalInfoSuccess { Type = req.Type, SzChangedvalue = Changed(req) };
            log($"game: modify {ok.Type} = {ok.SzChangedvalue}");
            Reply(c, main, sub, Google.Protobuf.MessageExtensions.ToByteArray(ok));
        }
        else
        {
            Reply(c, main, sub, body);
        }
    }

    static string Changed(PBF_GP_ModifyPersonalInfo r)
    {
        switch (r.Type)
        {
            case ModifyPersonalType.StrNickName: return r.StrNickName;
            case ModifyPersonalType.StrPassPortId: return r.StrPassPortID;
            case ModifyPersonalType.StrCity: return r.StrCity;
            case ModifyPersonalType.DwGender: return r.DwGender.ToString();
            default: return r.StrBirthday;
        }
    }

    static byte[] Int(int v) => BitConverter.GetBytes(v);

    void Reply(Client c, int main, int sub, byte[] body) => Send(c, main, sub, c.replyIndex++, body);

    static void Send(Client c, int main, int sub, uint index, byte[] body)
    {
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        w.Write((byte)0); w.Write((byte)0); w.Write((ushort)(4 + 12 + body.Length));
        w.Write((ushort)main); w.Write((ushort)sub); w.Write((uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds()); w.Write(index);
        w.Write(body);
        lock (c.sendLock) c.stream.Write(ms.ToArray());
    }

    static bool ReadAll(Stream s, byte[] buf)
    {
        int got = 0;
        while (got < buf.Length)
        {
            int n = s.Read(buf, got, buf.Length - got);
            if (n <= 0) return false;
            got += n;
        }
        return true;
    }
}
