/*
 * Base for client sessions: holds the socket type and service used to open channels, a default
 * message packer and an error event raised through OnError, while subclasses supply connection
 * state, sending, closing and address handling.
 */
using System;
using UnityEngine;
using PrireLor.Protocol;

namespace PrireLor.Net
{
    public abstract class Session
    {
        public enSocketType SocketType { get; }
        public AService Service { get; }

        private Action<Session, int> errorCallback;

        public abstract bool IsConnect { get; }

        public event Action<Session, int> ErrorCallback
        {
            add
            {
                errorCallback += value;
            }
            remove
            {
                errorCallback -= value;
            }
        }

        protected IMessagePacker<MPInfo> messagePacker = new MessagePacker();

        public Session(enSocketType type, AService service)
        {
            SocketType = type;
            this.Service = service;
        }

        public virtual void OnUpdate() { }

        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        protected void OnError(int e)
        {
            if (errorCallback != null) errorCallback(this, e);
        }

        public abstract void Send(MPInfo info);

        public abstract void Close();

        public abstract void SetAddress(object address);
    }
}
