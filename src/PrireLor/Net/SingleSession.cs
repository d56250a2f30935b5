/*
 * Runs a session over one channel that Send opens on demand, numbering outgoing messages from 1
 * and restarting that numbering and the receive order whenever a new channel opens. With a
 * positive heart time, OnUpdate sends heartbeats, and when a reply is late it closes the channel
 * and reports HeartTimeOut. Otherwise the channel closes 10 seconds after the last send. Incoming
 * messages are dispatched in index order, with early ones cached until the gap fills.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using UnityEngine;
using PrireLor.Protocol;

namespace PrireLor.Net
{
    public class SingleSession : Session
    {
        private readonly float HeartTime;
        /// <summary>
        /// heartTimer is the next heartbeat time, connectTimer the idle deadline of a short
        /// session, heartTimer_rc the reply deadline (float.MaxValue when none is awaited).
        /// </summary>
        private float heartTimer = -1;
        private float connectTimer = -1;
        private float heartTimer_rc = float.MaxValue;

        private AChannel channel;
        private IPEndPoint address;
        private IMessageDispatch messageDispatch;

        private uint m_nIndexSend = 1;
        private uint m_nIndexReceive = 0;

        private Dictionary<uint, MPInfo> mpInfoCache = new Dictionary<uint, MPInfo>();

        public SingleSession(enSocketType type, AService service, IMessageDispatch messageDispatch, float heartTime = -1) : base(type, service)
        {
            this.HeartTime = heartTime;
            this.messageDispatch = messageDispatch;
        }

        public bool LongConnect { get { return HeartTime > 0; } }

        public override bool IsConnect { get { return channel != null; } }

        public void SetAddress(string address)
        {
            SetAddress(NetworkHelper.ToIPEndPoint(address));
        }

        /// <summary>
        /// Closing the current channel makes the next Send connect to the new address; an object
        /// that is not an IPEndPoint leaves the address null.
        /// </summary>
        public override void SetAddress(object address)
        {
            this.address = address as IPEndPoint;
            if (channel != null)
            {
                channel.Close();
                channel = null;
            }
        }

        public void SetAddress(string host, string port)
        {
            SetAddress(NetworkHelper.ToIPEndPoint(host, int.Parse(port)));
        }

        /// <summary>
        /// Only long sessions report the error; either way the channel is dropped so the next Send
        /// opens a new one.
        /// </summary>
        private void OnErrorCallback(AChannel c, int e)
        {
            if (HeartTime > 0)
            {
                this.OnError(e);
            }
            channel = null;
        }

        private void OnReadCallback(MemoryStream m)
        {
            MPInfo info = messagePacker.DeserializeFrom(m);
            // Any user heartbeat reply, whatever its index, cancels the heartbeat deadline before
            // it is ordered or dispatched.
            if (info.mainId == C2G_Setting.SCMID_USERSOCKE && info.subId == C2G_Setting.SCSID_US_HEARTUSER2)
            {
                heartTimer_rc = float.MaxValue;
            }
            if (info.nIndex < m_nIndexReceive) //拒绝过期数据包
            {
                return;
            }
            // Example: expecting 0, index 1 is cached; when 0 arrives both are dispatched and 2 is
            // expected next.
            if (!mpInfoCache.ContainsKey(info.nIndex))
            {
                if (m_nIndexReceive == info.nIndex)
                {
                    MPInfo ml = info;
                    while (ml != null)
                    {
                        m_nIndexReceive++;
                        try
                        {
                            messageDispatch.MessageDispatch(ml, SocketType);
                        }
                        catch (Exception e)
                        {
                            // A failing handler is logged and the cached successors are still
                            // delivered.
                            XDebug.LogError(e);
                        }
                        if (!mpInfoCache.ContainsKey(m_nIndexReceive))
                        {
                            break;
                        }
                        ml = mpInfoCache[m_nIndexReceive];
                        mpInfoCache.Remove(m_nIndexReceive);
                    }
                }
                else
                {
                    mpInfoCache[info.nIndex] = info;
                }
            }
        }

        public override void Send(MPInfo info)
        {
            if (channel == null)
            {
                ConnectChannel();
            }
            if (channel == null)
            {
                return;
            }
            // Each send gives a short session another 10 seconds before OnUpdate closes the
            // channel.
            if (!LongConnect)
            {
                connectTimer = Time.realtimeSinceStartup + 10;
            }
            info.nIndex = m_nIndexSend;
            m_nIndexSend++;

            var ms = messagePacker.SerializeTo(info);
            channel.Send(ms);
        }

        public override void Close()
        {
            if (channel != null)
            {
                channel.Close();
                channel = null;
            }
        }

        /// <summary>
        /// Example with HeartTime 5: a heartbeat sent at t=20 sets the next one and the reply
        /// deadline both to 25; a reply clears the deadline in OnReadCallback, and without one the
        /// channel closes with HeartTimeOut.
        /// </summary>
        public override void OnUpdate()
        {
            if (channel != null)
            {
                if (LongConnect)
                {
                    if (Time.realtimeSinceStartup > heartTimer_rc)
                    {
                        // Close runs before OnError, so error handlers already see IsConnect
                        // false.
                        this.Close();
                        heartTimer_rc = float.MaxValue;
                        OnError((int)MessageError.HeartTimeOut);
                    }
                    else if (Time.realtimeSinceStartup > heartTimer)
                    {
                        heartTimer = Time.realtimeSinceStartup + HeartTime;
                        channel.Send(GetHeartStream());
                        heartTimer_rc = Time.realtimeSinceStartup + HeartTime;
                    }
                }
                else if (Time.realtimeSinceStartup > connectTimer)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// Outgoing numbering restarts at 1 and the expected incoming index at 0 on every new
        /// channel; the first heartbeat is due one HeartTime after opening.
        /// </summary>
        private void ConnectChannel()
        {
            channel = Service.ConnectChannel(address);
            channel.ErrorCallback += OnErrorCallback;
            channel.ReadCallback += OnReadCallback;
            channel.Start();
            if (LongConnect)
            {
                this.heartTimer = Time.realtimeSinceStartup + HeartTime;
            }
            mpInfoCache.Clear();
            m_nIndexReceive = 0;
            m_nIndexSend = 1;
        }

        private MPInfo _heartinfo = null;

        /// <summary>
        /// Built once and reused, with only the time refreshed for each heartbeat.
        /// </summary>
        private MemoryStream GetHeartStream()
        {
            if (_heartinfo == null)
            {
                _heartinfo = new MPInfo(null, 0, C2G_Setting.SCMID_USERSOCKE, C2G_Setting.CSSID_US_HEARTUSER, 0, 0);
            }
            _heartinfo.nTime = (uint)TimeHelper.Now();
            return messagePacker.SerializeTo(_heartinfo);
        }
    }
}
