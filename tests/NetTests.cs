/*
 * Tests the network layer without the Player's own loop. Pump stands in for that loop every 20 ms,
 * running the synchronization context, the given NetMgr or Session objects and an engine step
 * until a check holds or ten seconds pass. OutOfOrderPeer is a raw TCP peer that replies out of
 * order. It shows that a SingleSession hands replies to handlers in index order and keeps going
 * after a failing handler. Other tests cover a refused connection, a MutilSession through a real
 * GameServer's gateway, and packing of fixed-size packet fields.
 */
extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Google.Protobuf;
using Pelvevan.Main;
using PrireLor.Net;
using PrireLor.Protocol;
using ProtobufLogin;
using Xunit;

public class NetTests
{
    static void Pump(Func<bool> done, params object[] pumped)
    {
        var until = DateTime.UtcNow.AddSeconds(10);
        while (!done() && DateTime.UtcNow < until)
        {
            OneThreadSynchronizationContext.Instance.Update();
            // Each passed object is updated by its type, NetMgr ones before Session ones, and any
            // other object is skipped.
            foreach (var p in pumped) (p as NetMgr)?.OnUpdate();
            foreach (var p in pumped) (p as Session)?.OnUpdate();
            UnityEngine.Engine.Step();
            // The sleep lets the socket threads run between updates.
            Thread.Sleep(20);
        }
        Assert.True(done());
    }

    static server::GameServer StartServer()
    {
        var s = new server::GameServer(IPAddress.Loopback, Player.GamePort, Player.GatewayPort, _ => { });
        s.Start();
        return s;
    }

    /// <summary>
    /// A peer that answers the first message with replies numbered 1 then 0, and each user
    /// heartbeat with a reply numbered 0, as a server echoing the heartbeat's index does.
    /// </summary>
    static int OutOfOrderPeer()
    {
        // Port 0 lets the system pick a free port, which is read once the listener has started.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        new Thread(() =>
        {
            using var c = l.AcceptTcpClient();
            var s = c.GetStream();
            var head = new byte[16];
            try
            {
                while (true)
                {
                    s.ReadExactly(head);
                    // Each packet starts with a 16-byte head whose ushort at offset 2 is the whole
                    // length, so length minus 16 bytes are read and dropped. For example, 17
                    // leaves one byte. The ushort at offset 4 marks a heartbeat.
                    s.ReadExactly(new byte[BitConverter.ToUInt16(head, 2) - 16]);
                    bool heart = BitConverter.ToUInt16(head, 4) == C2G_Setting.SCMID_USERSOCKE;
                    foreach (uint index in heart ? new uint[] { 0 } : new uint[] { 1, 0 })
                    {
                        var ms = new MemoryStream();
                        var w = new BinaryWriter(ms);
                        // Each reply is 1+1+2+2+2+4+4+1 = 17 bytes. It holds two zero bytes, the
                        // length 17, the pair 2, 2 for a heartbeat or 600, 1 otherwise, a zero
                        // uint, the index, and one body byte equal to the index.
                        w.Write((byte)0); w.Write((byte)0); w.Write((ushort)17);
                        w.Write((ushort)(heart ? 2 : 600)); w.Write((ushort)(heart ? 2 : 1)); w.Write(0u); w.Write(index); w.Write((byte)index);
                        s.Write(ms.ToArray());
                        // The 100 ms gap makes index 1 arrive well ahead of index 0.
                        Thread.Sleep(100);
                    }
                }
            }
            catch (Exception) { }
            l.Stop();
        }) { IsBackground = true }.Start();
        return ((IPEndPoint)l.LocalEndpoint).Port;
    }

    [Fact]
    public void SingleSessionHoldsAnEarlyReplyUntilTheGapFills()
    {
        using var player = new Player();
        var net = new NetMgr();
        net.AddSession(enSocketType.Login, new SingleSession(enSocketType.Login, net.m_service, net.m_messageDispatch));
        net.SetSessionAddress(enSocketType.Login, new IPEndPoint(IPAddress.Loopback, OutOfOrderPeer()));
        var got = new List<byte>();
        // The handler records the body byte, which the peer sets to the reply index.
        net.RegisterRequest(600, 1, enSocketType.Login, d => got.Add(d[0]));
        net.SendPacket(new byte[] { 9 }, 600, 1, enSocketType.Login);
        Pump(() => got.Count == 2, net);
        // Reply 1 arrives first but is delivered after reply 0.
        Assert.Equal(new byte[] { 0, 1 }, got);
        net.ClearAll();
    }

    [Fact]
    public void ALongSessionDeliversPastAFailingHandlerAndTakesHeartbeatRepliesOfAnyIndex()
    {
        using var player = new Player();
        var net = new NetMgr();
        var errors = new List<(enSocketType, int)>();
        net.AddSocketErrorCallBack((t, e) => errors.Add((t, e)));
        // This session takes a fourth argument of 0.5f, and the pump runs past 2.5 s so heartbeat
        // replies with index 0 come in while it is open.
        net.AddSession(enSocketType.Login, new SingleSession(enSocketType.Login, net.m_service, net.m_messageDispatch, 0.5f));
        net.SetSessionAddress(enSocketType.Login, new IPEndPoint(IPAddress.Loopback, OutOfOrderPeer()));
        var got = new List<byte>();
        // The handler throws on index 0, yet index 1 still follows and no socket error is
        // reported.
        net.RegisterRequest(600, 1, enSocketType.Login, d => { got.Add(d[0]); if (d[0] == 0) throw new InvalidOperationException("handler"); });
        net.SendPacket(new byte[] { 9 }, 600, 1, enSocketType.Login);
        Pump(() => got.Count == 2 && UnityEngine.Time.realtimeSinceStartup > 2.5f, net);
        Assert.Equal(new byte[] { 0, 1 }, got);
        Assert.Empty(errors);
        net.ClearAll();
    }

    [Fact]
    public void ALongSessionWithNoServerReportsTheSocketError()
    {
        using var player = new Player();
        var net = new NetMgr();
        var errors = new List<(enSocketType, int)>();
        net.AddSocketErrorCallBack((t, e) => errors.Add((t, e)));
        net.AddSession(enSocketType.Login, new SingleSession(enSocketType.Login, net.m_service, net.m_messageDispatch, 5f));
        net.SetSessionAddress(enSocketType.Login, new IPEndPoint(IPAddress.Loopback, Player.FreePort()));
        net.SendPacket(new byte[] { 1 }, 1, 1, enSocketType.Login);
        Pump(() => errors.Count > 0, net);
        // Nothing listens on the chosen port, so the error callback gets Login with the
        // ConnectionRefused code.
        Assert.Equal((enSocketType.Login, (int)SocketError.ConnectionRefused), errors[0]);
        net.ClearAll();
    }

    [Fact]
    public void MutilSessionRegistersOnTheGatewayKeepsItsHeartbeatAndReportsTheGatewayClosing()
    {
        using var player = new Player();
        var srv = StartServer();
        var service = new TService();
        var dispatch = new MessageDispatchCenter();
        var session = new MutilSession(enSocketType.Login, service, dispatch, 1f);
        var errors = new List<int>();
        session.ErrorCallback += (s, e) => errors.Add(e);
        // A single gateway entry with nID 3 points at the local server's gateway port.
        session.SetAddress(new MutilSession.AddressInfo
        {
            address = new List<GatewayAddress> { new GatewayAddress { nID = 3, strAddress = "127.0.0.1", nPort = (uint)Player.GatewayPort } },
            sendCount = 2,
        });
        var got = new List<byte[]>();
        dispatch.RegisterRequest(700, 1, enSocketType.Login, d => got.Add(d));
        session.Send(new MPInfo(new byte[] { 4, 5 }, 2, 700, 1));
        session.Send(new MPInfo(new byte[] { 6 }, 1, 700, 1));
        Pump(() => got.Count == 2, session);
        Assert.True(session.IsConnect);
        // Both packets to 700, 1 come back, the second carrying body 6.
        Assert.Equal(new byte[] { 6 }, got[1]);

        var link = session.GetConnects()[0];
        // Waits for a measured delay on the first link and for run time past 2.5 s, then expects
        // no errors and a registered link.
        Pump(() => link.netSpeed.delay != long.MaxValue && UnityEngine.Time.realtimeSinceStartup > 2.5f, session);
        Assert.Empty(errors);
        Assert.True(link.registered);

        // Stopping the server is reported as GatewayClose_ServerClose3 and leaves the session
        // disconnected.
        srv.Stop();
        Pump(() => errors.Count > 0, session);
        Assert.Equal((int)MessageError.GatewayClose_ServerClose3, errors[0]);
        Assert.False(session.IsConnect);
        service.Dispose();
        Assert.True(service.IsDisposed);
    }

    /// <summary>
    /// Packed sizes are int 4, float 4, double 8, bool 1, three ushorts 6 and ClientConnectKey 10
    /// (uint, uint, ushort), which makes 33 bytes.
    /// </summary>
    class Sample : VPacketBase
    {
        public int count;
        public float speed;
        public double rate;
        public bool on;
        public ushort[] slots = new ushort[3];
        public ClientConnectKey key = new ClientConnectKey();
    }

    [Fact]
    public void PacketFieldsPackAndUnpackToTheSameValues()
    {
        var p = new Sample { count = -7, speed = 1.5f, rate = Math.PI, on = true, slots = new ushort[] { 1, 2, 65535 }, key = new ClientConnectKey(8, 9, 10) };
        byte[] bytes = p.ByteArray();
        Assert.Equal(4 + 4 + 8 + 1 + 6 + 10, bytes.Length);
        var q = Packet.Deserialize<Sample>(bytes);
        Assert.Equal((-7, 1.5f, Math.PI, true), (q.count, q.speed, q.rate, q.on));
        Assert.Equal(p.slots, q.slots);
        Assert.Equal((8u, 9u, (ushort)10), (q.key.nIDSocketGateway3, q.key.nIDSocketClient, q.key.nIDGateway3));
        // Enum and uint fields of a gateway packet round-trip as well.
        var bind = Packet.Deserialize<CMD_GW_S_ResultBind3>(new CMD_GW_S_ResultBind3 { eError = GatewayErrorType.GatewayErrorType_IPUnsame, nIDSocketClient = 5 }.ByteArray());
        Assert.Equal((GatewayErrorType.GatewayErrorType_IPUnsame, 5u), (bind.eError, bind.nIDSocketClient));
        // An empty protobuf packet packs to no bytes, and a null array field makes ByteArray
        // return null.
        Assert.Empty(new PBPacket<PBF_GP_ModifyPersonalInfo>().ByteArray());
        Assert.Null(new Sample { slots = null }.ByteArray());
    }
}
