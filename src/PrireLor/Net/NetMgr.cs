/*
 * Keeps one Session per enSocketType, a TService and a message dispatch center, and routes
 * outgoing packets to the session chosen by socket type. Session errors reach it through
 * OnErrorCallback and are passed on, with the session's socket type, to the callbacks added by
 * AddSocketErrorCallBack. OnUpdate pumps the service, the optional stats WebChannel and each
 * session. ClearAll closes and drops the sessions, the error callbacks and the dispatch
 * registrations, and disposes the service.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO.Compression;
using Google.Protobuf;
using Pelvevan.DataNet;
using PrireLor.Common;
using PrireLor.Net;

namespace PrireLor.Net
{
    public class NetMgr
    {
        public AService m_service;
        System.Action<enSocketType, int> m_socketErrorCall;
        public IMessageDispatch m_messageDispatch;
        /// <summary>
        /// One entry per socket type; AddSession overwrites an existing entry without closing the
        /// old session or removing its error handler.
        /// </summary>
        Dictionary<enSocketType, Session> m_sessions = new Dictionary<enSocketType, Session>();

        public NetMgr()
        {
            m_service = new TService();
            m_messageDispatch = new MessageDispatchCenter();
        }

        string m_dataUrl;
        WebChannel m_webChannel;

        /// <summary>
        /// A manager that also posts stats messages to url; the STATS_URL setting replaces it.
        /// </summary>
        public NetMgr(string url) : this()
        {
            m_dataUrl = Environment.GetEnvironmentVariable("STATS_URL") ?? url;
            m_webChannel = new WebChannel();
        }

        /// <summary>
        /// Posts the message's bytes to the stats url without waiting for a reply.
        /// </summary>
        public void Send(DataBase message)
        {
            byte[] data;
            // ToData fills data through the out parameter; its return value is ignored here.
            message.ToData(out data);
            m_webChannel.Send(m_dataUrl, data, null);
        }

        public void AddSession(enSocketType type, Session s) {
            m_sessions[type] = s;
            // This hook is what lets session errors reach m_socketErrorCall through
            // OnErrorCallback.
            s.ErrorCallback += this.OnErrorCallback;
        }

        public Session GetSession(enSocketType type) {
            if (m_sessions.ContainsKey(type))
                return m_sessions[type];
            return null;
        }

        public void SetSessionAddress(enSocketType socketType, object data)
        {
            Session session = null;
            if (!m_sessions.TryGetValue(socketType, out session))
                return;
            session.SetAddress(data);
        }

        private void OnErrorCallback(Session s, int e) {
            // With no callbacks registered, the error is dropped.
            if (m_socketErrorCall != null)
                m_socketErrorCall(s.SocketType, e);
        }

        public bool IsSocketConnect(enSocketType socketType)
        {
            if (!m_sessions.ContainsKey(socketType)) return false;
            return m_sessions[socketType].IsConnect;
        }

        /// <summary>
        /// Closes the session but keeps its entry, so GetSession and IsSocketConnect still see the
        /// closed session afterwards.
        /// </summary>
        public void CloseSocket(enSocketType SocketType)
        {
            if (m_sessions.ContainsKey(SocketType))
            {
                m_sessions[SocketType].Close();
            }
        }

        public void AddSocketErrorCallBack(System.Action<enSocketType ,int> call)
        {
            m_socketErrorCall += call;
        }

        public void RemoveSocketErrorCallBack(System.Action<enSocketType, int> call)
        {
            m_socketErrorCall -= call;
        }

        public void SendPacket(Packet packet, int mainId, int subId, enSocketType eSocketType)
        {
            long size = 0;
            // ByteArray(out size) returns the whole SOCKET_TCP_PACKET-sized buffer, so size, not
            // bytes.Length, carries the number of bytes actually written.
            byte[] bytes = packet.ByteArray(out size);
            this.SendPacketInner(bytes, size, mainId, subId, eSocketType);
        }

        public void SendPacket(byte[] data, int mainId, int subId, enSocketType eSocketType)
        {
            // Here the whole array is the payload, so its length is the size.
            this.SendPacketInner(data, data.Length, mainId, subId, eSocketType);
        }

        private void SendPacketInner(byte[] data, long size, int mainId, int subId, enSocketType eSocketType)
        {
            // An unknown socket type drops the packet and only logs.
            if (m_sessions.ContainsKey(eSocketType))
            {
                Session session = m_sessions[eSocketType];
                MPInfo mpi = new MPInfo(data, size, mainId, subId, 0, 0, 0);
                // Checking Active first means the format call only runs when NetworkManager
                // logging is on.
                if (XDebug.Active(LogType.NetworkManager))
                    XDebug.LogFormat(LogType.NetworkManager, "SendPacket: {0}: mainID: {1} | subId:{2}", eSocketType, mpi.mainId, mpi.subId);
                session.Send(mpi);
            }
            else
            {
                if (XDebug.Active(LogType.NetworkManager))
                    XDebug.LogFormat(LogType.NetworkManager, "No Conncting:{0}", eSocketType);
            }
        }

        public void RegisterRequest(int mainId, int subId, enSocketType socketType, System.Action<byte[]> callBack)
        {
            m_messageDispatch.RegisterRequest(mainId, subId, socketType, callBack);
        }

        public void UnRegisterRequest(int mainId, int subId, enSocketType socketType, System.Action<byte[]> callBack)
        {
            m_messageDispatch.UnRegisterRequest(mainId, subId, socketType, callBack);
        }

        public void OnUpdate() {
            if (m_service != null) {
                m_service.Update();
            }
            if (m_webChannel != null)
                m_webChannel.OnUpdate();
            // m_sessions must not be added to or removed from inside a session's OnUpdate, or this
            // foreach throws InvalidOperationException.
            foreach (var item in m_sessions) {
                if (item.Value != null)
                    item.Value.OnUpdate();
            }
        }

        public void ClearAll() {
            foreach (var item in m_sessions) {
                // Sessions are closed before the dictionary is cleared; the service is then
                // disposed and not replaced.
                item.Value.Close();
            }
            m_sessions.Clear();
            m_socketErrorCall = null;
            this.m_service.Dispose();
            m_messageDispatch.Clear();
        }
    }
}
