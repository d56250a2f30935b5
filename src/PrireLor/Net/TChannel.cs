/*
 * Client side of one TCP connection. Start connects in the background; frames sent before the
 * connection is up are queued and written in order once OnConnect has run. A background thread
 * then reads whole frames and checks their size. OnConnect, OnRead and OnError are all posted to
 * OneThreadSynchronizationContext, and each posted action checks IsDisposed first, so a disposed
 * channel gets no further callbacks. Close removes the channel through its service, which disposes
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PrireLor.Net
{
    /// <summary>
    /// One TCP connection. Each frame on the wire is the 4-byte TCP info (data kind, check code,
    /// u16 total size) followed by the 12-byte command header and the body. Every whole frame is
    /// handed to ReadCallback without the TCP info, with its buffer from index 0.
    /// </summary>
    public class TChannel : AChannel
    {
        private readonly TcpClient client = new TcpClient();
        /// <summary>
        /// Frames sent before the connection is up, in send order.
        /// </summary>
        private readonly Queue<byte[]> pending = new Queue<byte[]>();
        private NetworkStream netStream;
        private bool connected;
        /// <summary>
        /// Stream of the latest frame, exposed through Stream and replaced on each read.
        /// </summary>
        private MemoryStream lastRead = new MemoryStream();

        public TChannel(IPEndPoint ipEndPoint, TService service) : base(service)
        {
            ChannelType = ChannelType.Connect;
            RemoteAddress = ipEndPoint;
        }

        public override bool IsConnect { get { return connected; } }

        public override MemoryStream Stream { get { return lastRead; } }

        public override void Start()
        {
            // Turns off Nagle's algorithm so small frames go out at once.
            client.NoDelay = true;
            // The continuation runs off the game thread, so state changes and callbacks are
            // posted.
            client.ConnectAsync(RemoteAddress.Address, RemoteAddress.Port).ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    Post(() => OnError(ErrorOf(t.Exception)));
                    return;
                }
                netStream = client.GetStream();
                Post(() =>
                {
                    // A channel disposed while connecting never sees OnConnect, and its queue is
                    // not flushed.
                    if (IsDisposed) return;
                    connected = true;
                    OnConnect();
                    while (pending.Count > 0) Write(pending.Dequeue());
                });
                new Thread(ReadLoop) { IsBackground = true }.Start();
            });
        }

        private static int ErrorOf(Exception e)
        {
            SocketException se = e?.GetBaseException() as SocketException;
            // When the innermost exception is a SocketException, its SocketErrorCode is returned;
            // anything else, including null, becomes SocketError.SocketError.
            return se != null ? (int)se.SocketErrorCode : (int)SocketError.SocketError;
        }

        private static void Post(Action a)
        {
            OneThreadSynchronizationContext.Instance.Post(_ => a(), null);
        }

        public override void Send(MemoryStream stream)
        {
            // The payload with the TCP info in front: a 20-byte stream becomes a 24-byte frame
            // with 24 in bytes 2 and 3.
            int size = (int)stream.Length + Define.PACKET_TCP_INFO;
            byte[] frame = new byte[size];
            frame[0] = 0;
            frame[1] = 0;
            BitConverter.GetBytes((ushort)size).CopyTo(frame, 2);
            // GetBuffer is read from index 0, so the stream's content must start at the beginning
            // of its buffer.
            Array.Copy(stream.GetBuffer(), 0, frame, Define.PACKET_TCP_INFO, (int)stream.Length);
            if (connected) Write(frame);
            else pending.Enqueue(frame);
        }

        private void Write(byte[] frame)
        {
            try
            {
                netStream.Write(frame, 0, frame.Length);
            }
            catch (Exception e)
            {
                // A failed write is reported through Fail, not thrown to the caller.
                Fail(e);
            }
        }

        private void ReadLoop()
        {
            byte[] info = new byte[Define.PACKET_TCP_INFO];
            try
            {
                while (true)
                {
                    if (!ReadAll(info, info.Length)) break;
                    // The size counts the TCP info, so subtracting it leaves header plus body. A
                    // frame smaller than a command header, or with a body larger than
                    // SOCKET_TCP_PACKET, ends the loop through Fail.
                    int size = BitConverter.ToUInt16(info, 2) - Define.PACKET_TCP_INFO;
                    if (size < Define.PACKET_TCP_COMMAND || size > Define.PACKET_TCP_COMMAND + Define.SOCKET_TCP_PACKET)
                        throw new IOException("bad frame size " + size);
                    // A fresh array per frame, because the posted action reads it later on another
                    // thread.
                    byte[] body = new byte[size];
                    if (!ReadAll(body, size)) break;
                    Post(() =>
                    {
                        if (IsDisposed) return;
                        // publiclyVisible is true so handlers can call GetBuffer; the buffer
                        // starts at the command header.
                        lastRead = new MemoryStream(body, 0, size, false, true);
                        OnRead(lastRead);
                    });
                }
                // A clean end of stream is reported as ConnectionReset.
                Post(() => { if (!IsDisposed) { connected = false; OnError((int)SocketError.ConnectionReset); } });
            }
            catch (Exception e)
            {
                Fail(e);
            }
        }

        /// <summary>
        /// Read may return fewer bytes than asked, hence the loop. 0 means the peer closed, and the
        /// method returns false even in mid-frame.
        /// </summary>
        private bool ReadAll(byte[] buf, int count)
        {
            int got = 0;
            while (got < count)
            {
                int n = netStream.Read(buf, got, count - got);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        private void Fail(Exception e)
        {
            Post(() =>
            {
                // Errors that arrive after Dispose are dropped.
                if (IsDisposed) return;
                connected = false;
                OnError(ErrorOf(e));
            });
        }

        public override void Close()
        {
            Service.Remove(Id);
        }

        public override void Dispose()
        {
            // A second Dispose does nothing.
            if (IsDisposed) return;
            base.Dispose();
            connected = false;
            client.Close();
        }
    }
}
