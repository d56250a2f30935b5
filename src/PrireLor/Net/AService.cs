/*
 * Base for services that create, look up, remove and update channels by id. Subclasses fire the
 * AcceptCallback event through OnAccept when they accept a channel, and Dispose only sets
 * IsDisposed once.
 */
using System;
using System.Net;

namespace PrireLor.Net
{
    public abstract class AService
    {
        private Action<AChannel> acceptCallback;

        public abstract AChannel GetChannel(long id);

        public abstract AChannel ConnectChannel(IPEndPoint ipEndPoint);

        public abstract AChannel ConnectChannel(string address);

        public abstract void Remove(long channelId);

        public abstract void Update();

        protected AService()
        {
        }

        public event Action<AChannel> AcceptCallback
        {
            add {
                this.acceptCallback += value;
            }
            remove {
                this.acceptCallback -= value;
            }
        }

        protected void OnAccept(AChannel channel)
        {
            // Unlike the channel events, this invokes with no null check, so OnAccept throws
            // NullReferenceException unless an AcceptCallback handler is attached.
            this.acceptCallback.Invoke(channel);
        }

        public bool IsDisposed { get; private set; }

        public virtual void Dispose()
        {
            if (this.IsDisposed)
            {
                return;
            }
            this.IsDisposed = true;
        }
    }
}
