/*
 * Base for network channels: each channel gets an Id from IdGenerater when it is built and keeps
 * its owning service. Subclasses implement Start, Send and Close, and report through OnRead,
 * OnError and OnConnect, which invoke the handlers added through the public events.
 */
using System;
using System.IO;
using System.Net;

namespace PrireLor.Net
{
    public enum ChannelType
    {
        Accept,
        Connect,
    }

    public abstract class AChannel: IDisposable
    {
        public abstract bool IsConnect { get; }

        /// <summary>
        /// Backing delegates for the events below; each is null until a handler is added, which is
        /// why the On methods use ?.Invoke.
        /// </summary>
        protected Action<AChannel, int> errorCallback;

        protected Action<MemoryStream> readCallback;

        protected Action<AChannel> connectCallback;

        public abstract MemoryStream Stream { get; }

        public ChannelType ChannelType { get; protected set; }

        public long Id { get; }

        public AService Service { get; private set; }

        public abstract void Start();

        public abstract void Send(MemoryStream stream);

        public abstract void Close();

        public AChannel(AService service)
        {
            // The Id comes from the shared static generator and is taken when the channel is
            // built.
            this.Id = IdGenerater.GenerateId();
            this.Service = service;
        }

        public int Error { get; set; }

        public event Action<AChannel, int> ErrorCallback
        {
            add
            {
                this.errorCallback += value;
            }
            remove
            {
                this.errorCallback -= value;
            }
        }

        public event Action<MemoryStream> ReadCallback
        {
            add
            {
                this.readCallback += value;
            }
            remove
            {
                this.readCallback -= value;
            }
        }

        public event Action<AChannel> ConnectCallback
        {
            add
            {
                this.connectCallback += value;
            }
            remove
            {
                this.connectCallback -= value;
            }
        }

        public IPEndPoint RemoteAddress { get; protected set; }

        public bool IsDisposed { get; private set; }

        protected virtual void OnRead(MemoryStream memoryStream)
        {
            this.readCallback?.Invoke(memoryStream);
        }

        protected virtual void OnError(int e)
        {
            // Error is stored before the handlers run, so a handler can also read the code from
            // the channel.
            this.Error = e;
            this.errorCallback?.Invoke(this, e);
        }

        protected virtual void OnConnect()
        {
            this.connectCallback?.Invoke(this);
        }

        public virtual void Dispose()
        {
            // Only the first call logs and sets IsDisposed; later calls return at once.
            if (this.IsDisposed)
            {
                return;
            }
            XDebug.Log("AChannel Dispose", 1u);
            this.IsDisposed = true;
        }
    }
}
