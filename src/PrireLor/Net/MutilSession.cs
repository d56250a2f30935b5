/*
 * Keeps one logical session over several gateway links at once, sending each outgoing message on
 * up to a set number of them and merging replies back into one ordered stream. Send drives a
 * session state machine. From Disconnect it opens a channel per link and queues messages until the
 * first link finishes its bind and register handshake. It then flushes them through SendInfoEx,
 * which stamps a sequence index and hands each message to links in ranked order. Each Connect
 * keeps its own timers, heartbeat, and speed and loss figures that rank the links, and
 * Connect.OnUpdate, ticked by the session, reopens, times out or heartbeats each link. Game data
 * from any link is deduplicated and reordered by index in OnGameData before dispatch.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using UnityEngine;
using PrireLor.Protocol;


namespace PrireLor.Net
{
    public class MutilSession : Session
    {
        /// <summary>
        /// Session-wide state. Connecting waits for the first link to register and Connect follows
        /// once one has. RemoteShut follows a gateway close request, and Send drops messages while
        /// in it. Disconnect is entered again whenever the last open link closes.
        /// </summary>
        public enum CState
        {
            Connect,
            Disconnect,
            Connecting,
            RemoteShut,
        }

        /// <summary>
        /// Input to SetAddress: one gateway per list entry, while sendCount caps how many links
        /// carry each message, further capped by the list length.
        /// </summary>
        public class AddressInfo
        {
            public List<GatewayAddress> address;
            public int sendCount = 0;
        }

        /// <summary>
        /// Times in seconds against realtimeSinceStartup: the wait before reopening a closed link,
        /// the time a new channel has to register, the idle time after a send before a link is
        /// dropped, and the grace time for registered links after a remote shutdown.
        /// </summary>
        private const float C_ReconnectTime = 3;
        private const float C_RegisterTime = 3;
        private const float C_ConnectTimeOut = 8;
        private const float C_ShutWaitTime = 1;

        /// <summary>
        /// Gateway socket ids shared by every link; only the first successful bind fills them,
        /// ResetData clears them, and every later bind registers with the same key.
        /// </summary>
        private readonly ClientConnectKey m_nKeyRegister = new ClientConnectKey(0, 0, 0);

        /// <summary>
        /// Rolling mean of the last 10 round trips, measured from Record to End with
        /// TimeHelper.Now(TimeHelper.MS2T).
        /// </summary>
        public class NetSpeed
        {
            //连接速度
            public long delay = long.MaxValue;
            private long[] delayArr = new long[10];
            private int curCount = 0;
            private int curIndex = 0;
            private long start = 0;
            public NetSpeed() { }
            /// <summary>
            /// Starts a timing that End closes; a Connect starts one when its channel opens (closed
            /// by OnRegister) and one per heartbeat sent (closed by the heartbeat reply).
            /// </summary>
            public void Record()
            {
                start = TimeHelper.Now(TimeHelper.MS2T);
            }

            public void End()
            {
                long dTime = TimeHelper.Now(TimeHelper.MS2T) - start;
                // Example: samples 30, 40 and 50 give curCount 3 and delay 40; from the eleventh
                // sample curIndex wraps and overwrites the oldest slot while curCount stays at 10.
                delayArr[curIndex] = dTime;
                curIndex++;
                curCount++;
                curCount = Mathf.Min(curCount, delayArr.Length);
                curIndex = curIndex % delayArr.Length;
                long all = 0;
                for (int i = 0; i < curCount; i++)
                {
                    all += delayArr[i];
                }
                delay = all / curCount;
            }

            public void Reset()
            {
                // delay goes back to long.MaxValue so an unmeasured link ranks last by speed in
                // SortFun.
                delay = long.MaxValue;
                start = 0;
                curCount = 0;
                curIndex = 0;
                for (int i = 0; i < delayArr.Length; i++)
                {
                    delayArr[i] = 0;
                }
            }
        }

        /// <summary>
        /// Share of a link's sends that ended in a counted close, used as the last tie-breaker in
        /// SortFun.
        /// </summary>
        public class NetLost
        {
            //最近的数据包
            private long allCloseCount = 0;
            /// <summary>
            /// The send count starts at 10, so a fresh link has rate 0 and one early loss gives
            /// 1/10 = 0.1 rather than a full 1.
            /// </summary>
            private long allSendCount = 10;
            public NetLost() { }
            public float Rate { get { return (float)allCloseCount / allSendCount; } }

            public void AddSend()
            {
                allSendCount++;
            }

            public void AddLost()
            {
                allCloseCount++;
            }

            public void Reset()
            {
                allSendCount = 10;
                allCloseCount = 0;
            }
        }

        /// <summary>
        /// One gateway link: its channel, registration flag and timers, plus a queue of messages
        /// held until the link registers. Sends and the register notice go back to the session
        /// through OnSendCall and OnRegisterCall, which SetAddress assigns.
        /// </summary>
        public class Connect
        {
            public MutilSession ms;
            public ushort id;
            /// <summary>
            /// heart is the time of the next heartbeat, connectTimer the deadline after which an
            /// unregistered or idle link is closed, heartTimer_rc the deadline for a heartbeat
            /// reply (float.MaxValue when none is awaited), reconnectTimer the earliest reopen
            /// time.
            /// </summary>
            public float heart = 0.0f;
            public float connectTimer = 0;
            public float reconnectTimer = 0;
            public float heartTimer_rc = float.MaxValue;
            public AChannel channel;
            public IPEndPoint address;
            /// <summary>
            /// Set only by a successful bind; until then Send queues instead of writing.
            /// </summary>
            public bool registered;
            public long ChannelId { get { return channel.Id; } }

            public NetLost netLost = new NetLost();
            public NetSpeed netSpeed = new NetSpeed();

            public Queue<MPInfo> infoQueue = new Queue<MPInfo>(10);


            public Action<Connect, MPInfo> OnSendCall;
            public Action<Connect> OnRegisterCall;

            /// <summary>
            /// Drops the channel and schedules a reopen C_ReconnectTime seconds later; the default
            /// e of -1 and the two connect timeouts are not counted as losses, every other error
            /// code is.
            /// </summary>
            public void Close(int e = -1)
            {
                if (channel != null)
                {
                    channel.Close();
                    channel = null;
                }
                this.registered = false;
                // A heartbeat reply still awaited on the old link is not awaited on the next one.
                heartTimer_rc = float.MaxValue;
                // Messages queued while unregistered are discarded with the link, not handed to
                // another link.
                infoQueue.Clear();
                if (e != -1 && e != (int)MessageError.ConnectTimeOut_long && e != (int)MessageError.ConnectTimeOut_short)
                {
                    //所有关闭错误，都称之为连接错误
                    netLost.AddLost();
                }
                this.reconnectTimer = UnityEngine.Time.realtimeSinceStartup + C_ReconnectTime;
            }

            public void ClearNetData()
            {
                netLost.Reset();
                netSpeed.Reset();
            }

            public bool IsConnect
            {
                get
                {
                    return this.channel != null;
                }
            }

            /// <summary>
            /// An unregistered link holds the message in infoQueue; it goes out through
            /// SendMessageFun once OnRegister runs, and only if the per-index send cap is still not
            /// reached then.
            /// </summary>
            public void Send(MPInfo info)
            {
                if (registered)
                {
                    SendEx(info);
                }
                else
                {
                    infoQueue.Enqueue(info);
                }
            }

            /// <summary>
            /// Called after a successful bind. It closes the timing started in OnCreatChannel and
            /// lets the session leave Connecting before flushing this link's own queue.
            /// </summary>
            public void OnRegister()
            {
                netSpeed.End();
                registered = true;
                OnRegisterCall(this);
                while (infoQueue.Count > 0)
                {
                    MPInfo pI = infoQueue.Dequeue();
                    SendEx(pI);
                }
            }

            private void SendEx(MPInfo info)
            {
                    OnSendCall(this, info);
            }

            /// <summary>
            /// Every heartbeat counts as a send for the loss rate and starts a round-trip timing
            /// that OnReciveHeart closes.
            /// </summary>
            public void SendHeart(MemoryStream ms)
            {
                if (registered)
                {
                    channel.Send(ms);
                    this.netLost.AddSend();
                    this.netSpeed.Record();
                }
            }

            public void OnReciveHeart()
            {
                netSpeed.End();
                heartTimer_rc = float.MaxValue;
            }

            /// <summary>
            /// A new channel gets C_RegisterTime seconds to register, and its first heartbeat falls
            /// one HeartTime later.
            /// </summary>
            public void OnCreatChannel()
            {
                this.netSpeed.Record();
                heart = UnityEngine.Time.realtimeSinceStartup + ms.HeartTime;
                connectTimer = UnityEngine.Time.realtimeSinceStartup + C_RegisterTime;
            }

            /// <summary>
            /// Pushes the idle deadline to C_ConnectTimeOut seconds after the latest write; short
            /// links are closed when it passes.
            /// </summary>
            public void OnSendSucces()
            {
                this.netLost.AddSend();
                connectTimer = UnityEngine.Time.realtimeSinceStartup + C_ConnectTimeOut;
            }

            /// <summary>
            /// A closed link is reopened only in a long session that is in Connect, once
            /// reconnectTimer passes. A registered long link closes on a missed heartbeat reply and
            /// otherwise heartbeats every HeartTime. Any other open link, including every
            /// registered one after the session leaves Connect, closes once connectTimer passes.
            /// </summary>
            public void OnUpdate()
            {
                if (!IsConnect)
                {
                    if (ms.LongConnect && ms.IsConnect)
                    {
                       if ((UnityEngine.Time.realtimeSinceStartup > reconnectTimer))
                       {
                          ms.CreatChannel(this);
                       }
                    }
                    return;
                }
                if (ms.LongConnect)
                {
                    if (registered && ms.IsConnect)
                    {
                        if (UnityEngine.Time.realtimeSinceStartup > heartTimer_rc)
                        {
                            ms.CloseConnect(this, (int)MessageError.HeartTimeOut);
                            heartTimer_rc = float.MaxValue;
                        }
                        else if (UnityEngine.Time.realtimeSinceStartup > heart)
                        {
                            // Example with HeartTime 5: a heartbeat at t=10 sets the next one and
                            // the reply deadline both to 15; without a reply by then the next tick
                            // closes the link with HeartTimeOut.
                            SendHeart(ms.GetHeartStream());
                            heart = UnityEngine.Time.realtimeSinceStartup + ms.HeartTime;
                            heartTimer_rc = UnityEngine.Time.realtimeSinceStartup + ms.HeartTime;
                        }
                    }
                    else if (UnityEngine.Time.realtimeSinceStartup > connectTimer)
                    {
                        ms.CloseConnect(this, (int)MessageError.ConnectTimeOut_long);
                    }
                }
                else if (UnityEngine.Time.realtimeSinceStartup > connectTimer)
                {
                    ms.CloseConnect(this, (int)MessageError.ConnectTimeOut_long);
                }
            }
        }
        /// <summary>
        /// Seconds between heartbeats; above zero makes this a long session (LongConnect) that
        /// heartbeats, reconnects closed links and reports errors through OnError.
        /// </summary>
        private readonly float HeartTime;

        private IMessageDispatch messageDispatch;


        /// <summary>
        /// How many links each message index has been written to, checked against curMaxCount;
        /// cleared only by ResetData.
        /// </summary>
        private Dictionary<uint, uint> indexCount = new Dictionary<uint, uint>();
        private float heartTimer = 0;
        private CState mState = CState.Disconnect;
        private float connectingTimer = 0;
        private int curMaxCount = 0;
        /// <summary>
        /// Messages sent while the session is Connecting, flushed in order by SendInfoQueue when
        /// the first link registers.
        /// </summary>
        private Queue<MPInfo> infoQueue;

        /// <summary>
        /// connects holds every link in ranked order; connectDic maps channel ids to links whose
        /// channel is open, and its emptying is what marks the whole session closed.
        /// </summary>
        private List<Connect> connects = null;
        private Dictionary<long, Connect> connectDic = null;

        /// <summary>
        /// Links that wrote any message since the last ranking; they rank ahead of other registered
        /// links, and ConnectsSort empties the list after use.
        /// </summary>
        private List<Connect> sendRecordList = new List<Connect>();

        /// <summary>
        /// m_nIndexSend numbers outgoing messages from 1; m_nIndexReceive is the next incoming
        /// index to dispatch, and mpInfoCache holds those that came early.
        /// </summary>
        private uint m_nIndexSend = 1;
        private uint m_nIndexReceive = 0;

        private Dictionary<uint, MPInfo> mpInfoCache = new Dictionary<uint, MPInfo>();

        public MutilSession(enSocketType type, AService service, IMessageDispatch messageDispatch, float heartTime = -1) : base(type, service)
        {
            this.HeartTime = heartTime;
            this.messageDispatch = messageDispatch;
            connectDic = new Dictionary<long, Connect>();
            connects = new List<Connect>();
            this.messagePacker = new MessagePacker();
            infoQueue = new Queue<MPInfo>();
            m_nIndexSend = 1;
            mState = CState.Disconnect;
        }

        public bool LongConnect { get { return HeartTime > 0; } }

        /// <summary>
        /// True only after a link has registered, not merely when a channel is open.
        /// </summary>
        public override bool IsConnect { get { return mState == CState.Connect; } }

        /// <summary>
        /// Closes every link without reporting an error and returns the session to Disconnect, so
        /// the next Send reconnects with reset counters.
        /// </summary>
        public override void Close()
        {
            for (int i = 0; i < connects.Count; i++)
            {
                connects[i].Close();
            }
            connectDic.Clear();
            OnAllClose();
        }

        /// <summary>
        /// Runs only when Send starts a new connection from Disconnect, so sequence numbering, send
        /// counts, the early-arrival cache and the register key all restart together.
        /// </summary>
        private void ResetData()
        {
            mpInfoCache.Clear();
            m_nIndexReceive = 0;
            m_nIndexSend = 1;
            m_nKeyRegister.Reset();
            indexCount.Clear();
            this.infoQueue.Clear();
        }

        /// <summary>
        /// From Disconnect the call first starts connecting, which sets Connecting, so that first
        /// message is queued too.
        /// </summary>
        public override void Send(MPInfo info)
        {
            if (mState == CState.RemoteShut)
            {
                return;
            }
            if (mState == CState.Disconnect)
            {
                ResetData();
                GoConnect();
            }
            if (mState == CState.Connecting)
            {
                infoQueue.Enqueue(info);
                return;
            }
            SendInfoEx(info);
        }

        /// <summary>
        /// Opens a channel for each link that lacks one; links register on their own, and the first
        /// to do so moves the session to Connect.
        /// </summary>
        private void GoConnect()
        {
            mState = CState.Connecting;
            connectingTimer = UnityEngine.Time.realtimeSinceStartup + C_RegisterTime;
            for (int i = 0; i < connects.Count; i++)
            {
                var c = connects[i];
                if (c.channel == null)
                {
                    CreatChannel(c);
                }
            }
        }

        public List<Connect> GetConnects()
        {
            return connects;
        }

        /// <summary>
        /// Stamps the next index and the current time, then walks links in ranked order until the
        /// index has been written curMaxCount times. Example with four links and a cap of 2: if
        /// links 1 and 2 are registered, both write it and the check before link 3 returns. If link
        /// 1 is unregistered, it queues the message without counting, and links 2 and 3 carry it.
        /// </summary>
        private void SendInfoEx(MPInfo info)
        {
            heartTimer = UnityEngine.Time.realtimeSinceStartup + HeartTime;
            info.nIndex = m_nIndexSend;
            info.nTime = (uint)TimeHelper.Now();
            m_nIndexSend++;
            ConnectsSort();
            for (int i = 0; i < connects.Count; i++)
            {
                uint curC = 0;
                if (indexCount.TryGetValue(info.nIndex, out curC) &&
                    curC >= curMaxCount)
                {
                    return;
                }
                var c = connects[i];
                // A link whose channel is closed is reopened here, so sending can revive a link
                // before its reconnect timer expires.
                if (c.channel == null)
                {
                    CreatChannel(c);
                }
                c.Send(info);
            }
        }

        private float __sortTimer = 0;

        /// <summary>
        /// Ranks at most once every 60 seconds unless forced, as CloseConnect does when a recent
        /// sender closes.
        /// </summary>
        private void ConnectsSort(bool force=false)
        {
            if (UnityEngine.Time.realtimeSinceStartup < __sortTimer && !force) { return; }
            __sortTimer = UnityEngine.Time.realtimeSinceStartup + 60;
            // Drops all but the two best recent senders.
            sendRecordList.Sort(SortFun);
            for (int i = sendRecordList.Count - 1; i >= 2; i--)
            {
                sendRecordList.Remove(sendRecordList[i]);
            }
            // Links are ranked with the at most two kept senders ahead of other registered links;
            // the list is then emptied so the next window starts fresh.
            connects.Sort(SortFun);
            sendRecordList.Clear();
        }

        private void SendInfoQueue()
        {
            while (infoQueue.Count > 0)
            {
                var pI = infoQueue.Dequeue();
                SendInfoEx(pI);
            }
        }

        /// <summary>
        /// Puts registered links first, then recent senders, then lower mean delay, then lower loss
        /// rate; each step returns a negative result when x is the preferred link.
        /// </summary>
        private int SortFun(Connect x, Connect y)
        {
            int result = y.registered.CompareTo(x.registered);
            if (result != 0)
            {
                return result;
            }
            result = sendRecordList.Contains(y).CompareTo(sendRecordList.Contains(x));
            if (result != 0)
            {
                return result;
            }
            result = x.netSpeed.delay.CompareTo(y.netSpeed.delay);
            if (result != 0)
            {
                return result;
            }
            return x.netLost.Rate.CompareTo(y.netLost.Rate);
        }

        /// <summary>
        /// Reuses existing links by position, closing any open channel and clearing statistics
        /// before assigning the new gateway; adds links for extra addresses and closes and removes
        /// surplus ones. connectDic is cleared first, so late callbacks from old channels find no
        /// link and are ignored.
        /// </summary>
        public override void SetAddress(object address)
        {
            connectDic.Clear();
            AddressInfo add = address as AddressInfo;
            // Example: five addresses with sendCount 2 give a cap of 2; three addresses with
            // sendCount 5 give 3.
            curMaxCount = Mathf.Min(add.address.Count, add.sendCount);
            for (int i = 0; i < add.address.Count; i++)
            {
                Connect c = null;
                if (connects.Count > i)
                {
                    c = connects[i];
                    if (c.IsConnect)
                    {
                        c.Close();
                    }
                }
                else
                {
                    c = new Connect();
                    c.OnSendCall = SendMessageFun;
                    c.OnRegisterCall = OnRegisterFun;
                    c.ms = this;
                    connects.Add(c);
                }
                var addr = add.address[i];
                c.id = addr.nID;
                c.address = NetworkHelper.ToIPEndPoint(addr.strAddress, (int)addr.nPort);
                c.ClearNetData();
            }
            while (connects.Count > add.address.Count)
            {
                var c = connects[add.address.Count];
                if (c.IsConnect)
                {
                    c.Close();
                }
                connects.RemoveAt(add.address.Count);
            }
        }

        /// <summary>
        /// Links are not ticked while the session is Disconnect, so they neither heartbeat,
        /// reconnect nor time out until Send starts a connection.
        /// </summary>
        public override void OnUpdate()
        {
            if (mState == CState.Disconnect)
            {
                return;
            }
            if (connects != null)
            {
                for (int i = 0; i < connects.Count; i++)
                {
                    connects[i].OnUpdate();
                }
            }
        }


        /// <summary>
        /// The read handler reads c.channel when it runs, so replies are matched through connectDic
        /// by the channel the link holds at that moment.
        /// </summary>
        private void CreatChannel(Connect c)
        {
            c.channel = Service.ConnectChannel(c.address);
            c.channel.ErrorCallback += OnErrorCallback;
            c.channel.ReadCallback += (ms) =>
            {
                this.OnReadCallback(c.channel, ms);
            };
            c.channel.Start();
            // Entries are keyed by channel id, so each new channel for the same link gets its own
            // key.
            connectDic[c.ChannelId] = c;
            c.OnCreatChannel();
        }

        /// <summary>
        /// Errors from channels no longer in connectDic, for example ones already closed, are
        /// ignored.
        /// </summary>
        private void OnErrorCallback(AChannel c, int e)
        {
            Connect co = null;
            if (!connectDic.TryGetValue(c.Id, out co))
            {
                return;
            }
            CloseConnect(co, e);
        }

        /// <summary>
        /// Routes gateway control replies and kernel socket probes to their handlers by mainId and
        /// subId and ignores other gateway subIds. Everything else goes to OnGameData for ordering.
        /// </summary>
        private void OnReadCallback(AChannel c, MemoryStream m)
        {
            Connect co = null;
            if (!connectDic.TryGetValue(c.Id, out co))
            {
                XDebug.LogError("OnReadCallback No Connect:" + c.Id);
                return;
            }
            MPInfo info = messagePacker.DeserializeFrom(m);
            if (info.mainId == C2G_Setting.SCMID_GATEWAY)
            {
                if (info.subId == C2G_Setting.SCSID_GW_S_RESULTBIND3)
                {
                    OnSUB_GW_S_ResultBind3(info.data, co);
                }
                else if (info.subId == C2G_Setting.SCSID_GW_S_RESULTBIND2)
                {
                    OnSUB_GW_S_ResultBind2(info.data, co);
                }
                else if (info.subId == C2G_Setting.SCSID_GW_S_RESULTREGISTER3)
                {
                    OnSUB_GW_S_ResultRegister3(info.data, co);
                }
                else if (info.subId == C2G_Setting.SCSID_GW_S_RESULTREGISTER2)
                {
                    OnSUB_GW_S_ResultRegister2(info.data, co);
                }
                else if (info.subId == C2G_Setting.SCSID_GW_S_CLOSECONNECT3)
                {
                    OnSUB_GW_S_CloseConnect3(info.data, co);
                }
                else if (info.subId == C2G_Setting.SCSID_GW_S_CLOSECONNECT2)
                {
                    OnSUB_GW_S_CloseConnect2(info.data, co);
                }
                else if (info.subId == C2G_Setting.SCSID_GW_S_HEARTGATEWAY2)
                {
                    OnSUB_GW_S_HeartGateway2(info.data, co);
                }
            }
            else if (info.mainId == C2G_Setting.SCMID_KERNEL)
            {
                if (info.subId == C2G_Setting.SCSID_KN_DETECT_SOCKET)
                {
                    OnSUB_KN_DETECT_SOCKET(info.data, co);
                }
            }
            else
            {
                OnGameData(info, co);
            }
        }

        /// <summary>
        /// Closing the last open link sends the session to Disconnect and, in a long session,
        /// reports e through OnError. Otherwise, if the link was a recent sender, links are
        /// re-ranked at once so the next message ranks it lower.
        /// </summary>
        private void CloseConnect(Connect c, int e)
        {
            connectDic.Remove(c.ChannelId);
            if (XDebug.Active(XDebug.Net_All))
            {
                XDebug.Log(string.Format("MutilSessionCloseConnect:{0},{1},{2},{3}", c.id, c.netSpeed.delay, c.netLost.Rate, e), XDebug.Net_All);
            }
            c.Close(e);
            //不影响对战流程
            if (this.connectDic.Count == 0)
            {
                OnAllClose();
                if (LongConnect)
                {
                    OnError(e);
                }
            }
            else if (sendRecordList.Contains(c))
            {
                sendRecordList.Remove(c);
                ConnectsSort(true);
            }
        }

        /// <summary>
        /// Used for handshake failures that end the whole session rather than one link.
        /// </summary>
        private void CloseAll(int e)
        {
            Close();
            if (LongConnect)
            {
                OnError(e);
            }
        }

        private void OnAllClose()
        {
            mState = CState.Disconnect;
            sendRecordList.Clear();
        }

        /// <summary>
        /// A successful bind registers the link with the shared key and its own gateway id, then
        /// marks it registered; a failed bind closes only this link.
        /// </summary>
        private void OnSUB_GW_S_ResultBind3(byte[] data, Connect c)
        {
            CMD_GW_S_ResultBind3 cmd = Packet.Deserialize<CMD_GW_S_ResultBind3>(data);
            if (cmd.eError == GatewayErrorType.GatewayErrorType_Success)
            {  //注册
                if (m_nKeyRegister.nIDSocketGateway3 == 0)
                {
                    m_nKeyRegister.nIDSocketGateway3 = cmd.nIDSocketGateway3;
                    m_nKeyRegister.nIDSocketClient = cmd.nIDSocketClient;


                    if (XDebug.Active(XDebug.Net_All))
                    {
                        XDebug.Log(string.Format("m_nKeyRegister:{0},{1},{2}",
                            m_nKeyRegister.nIDSocketGateway3, m_nKeyRegister.nIDSocketClient, m_nKeyRegister.nIDGateway3), XDebug.Net_All);
                    }
                }

                CMD_GW_C_Register2 cmdBind = new CMD_GW_C_Register2();
                cmdBind.nKey = m_nKeyRegister;
                cmdBind.nKey.nIDGateway3 = c.id;
                SendData(c.channel, C2G_Setting.SCMID_GATEWAY, C2G_Setting.CSSID_GW_C_REGISTER3, cmdBind,
                    (uint)TimeHelper.Now(), C2G_Setting.CSSID_GW_C_REGISTER3);

                // Runs after the register request is written, so queued messages it flushes follow
                // that request on this channel.
                c.OnRegister();
            }
            else
            {
                XDebug.LogError(string.Format("OnSUB_GW_S_ResultBind3:{0},{1},{2}", SocketType, c.id, cmd.eError));
                CloseConnect(c, (int)MessageError.GatewayBind3Faild);
            }
        }

        /// <summary>
        /// Only failure is acted on, and it closes every link.
        /// </summary>
        private void OnSUB_GW_S_ResultBind2(byte[] data, Connect c)
        {
            CMD_GW_S_ResultBind2 cmd = Packet.Deserialize<CMD_GW_S_ResultBind2>(data);
            if (cmd.eError == GatewayErrorType.GatewayErrorType_Success)
            {  //注册成功
            }
            else
            {
                XDebug.LogError(string.Format("OnSUB_GW_S_ResultBind2:{0},{1},{2}", SocketType, c.id, cmd.eError));
                CloseAll((int)MessageError.GatewayBind2Faild);
            }
        }

        /// <summary>
        /// Failure here ends just this link, unlike Register2 failure, which closes all.
        /// </summary>
        private void OnSUB_GW_S_ResultRegister3(byte[] data, Connect c)
        {
            CMD_GW_S_ResultRegister3 cmd = Packet.Deserialize<CMD_GW_S_ResultRegister3>(data);
            if (cmd.eResult != GatewayErrorType.GatewayErrorType_Success)
            {
                XDebug.LogError(string.Format("OnSUB_GW_S_ResultRegister3:{0},{1},{2}", SocketType, c.id, cmd.eResult));
                CloseConnect(c, (int)MessageError.GatewayRegister3Faild);
            }
        }

        private void OnSUB_GW_S_ResultRegister2(byte[] data, Connect c)
        {
            CMD_GW_S_ResultRegister2 cmd = Packet.Deserialize<CMD_GW_S_ResultRegister2>(data);
            if (cmd.eResult != GatewayErrorType.GatewayErrorType_Success)
            {
                CloseAll((int)MessageError.GatewayRegister2Faild); // 登陆错误
                if (cmd.eResult == GatewayErrorType.GatewayErrorType_IPUnsame)
                {
                    XDebug.LogError("串流到其他玩家的通信通道上了!");
                }
            }
        }

        /// <summary>
        /// Maps the gateway's reason to a MessageError and closes only this link; unknown reasons
        /// become GatewayClose_OtherException.
        /// </summary>
        private void OnSUB_GW_S_CloseConnect3(byte[] data, Connect c)
        {
            CMD_GW_S_CloseConnect3 cmd = Packet.Deserialize<CMD_GW_S_CloseConnect3>(data);
            MessageError e;
            switch (cmd.eReason)
            {
                case CloseConnectReason.CloseConnectReason_ServerClose:
                    e = MessageError.GatewayClose_ServerClose3;
                    break;
                case CloseConnectReason.CloseConnectReason_ServerDisconnect:
                    e = MessageError.GatewayClose_ServerDisconnect3;
                    break;
                case CloseConnectReason.CloseConnectReason_ClientClose:
                    e = MessageError.GatewayClose_ClientClose3;
                    break;
                default:
                    e = MessageError.GatewayClose_OtherException;
                    break;
            }
            XDebug.LogError(string.Format("OnSUB_GW_S_CloseConnect3:{0},{1},{2}", SocketType, c.id, (int)e));
            CloseConnect(c, (int)e);
        }

        /// <summary>
        /// Starts a session-wide shutdown rather than closing a single link.
        /// </summary>
        private void OnSUB_GW_S_CloseConnect2(byte[] data, Connect c)
        {
            CMD_GW_S_CloseConnect2 cmd = Packet.Deserialize<CMD_GW_S_CloseConnect2>(data);
            MessageError e;
            switch (cmd.eReason)
            {
                case CloseConnectReason.CloseConnectReason_ServerClose:
                    e = MessageError.GatewayClose_ServerClose3;
                    break;
                case CloseConnectReason.CloseConnectReason_ServerDisconnect:
                    e = MessageError.GatewayClose_ServerDisconnect3;
                    break;
                case CloseConnectReason.CloseConnectReason_ClientClose:
                    e = MessageError.GatewayClose_ClientClose3;
                    break;
                default:
                    e = MessageError.GatewayClose_OtherException;
                    break;
            }
            GoRemoteShut(c, (int)e);
        }


        private void OnSUB_GW_S_HeartGateway2(byte[] data, Connect c)
        {
            c.OnReciveHeart();
        }

        /// <summary>
        /// Echoes a reflect message only on an open, registered link.
        /// </summary>
        private void OnSUB_KN_DETECT_SOCKET(byte[] data, Connect c)
        {
            if (c.IsConnect && c.registered)
            {
                c.channel.Send(GetCheckHeartStream());
            }
        }

        /// <summary>
        /// The same index can arrive on several links; copies below m_nIndexReceive or already
        /// cached are dropped. Example: expecting 0, index 2 is cached; 0 is dispatched and the
        /// walk stops at the missing 1. When 1 arrives it is dispatched, then 2 from the cache,
        /// leaving 3 expected.
        /// </summary>
        private void OnGameData(MPInfo mi, Connect c)
        {
            if (mi.nIndex < m_nIndexReceive) //拒绝过期数据包
            {
                return;
            }
            if (!mpInfoCache.ContainsKey(mi.nIndex))
            {
                if (m_nIndexReceive == mi.nIndex)
                {
                    MPInfo ml = mi;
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
                    mpInfoCache[mi.nIndex] = mi;
                }
            }
        }

        /// <summary>
        /// Runs once per shutdown. Open unregistered links close at once; registered ones get
        /// C_ShutWaitTime seconds, after which Connect.OnUpdate closes them because the session is
        /// no longer Connect. Closing the last link moves the state on to Disconnect.
        /// </summary>
        private void GoRemoteShut(Connect c, int reason)
        {
            if (mState == CState.RemoteShut) { return; }
            mState = CState.RemoteShut;
            for (int i = 0; i < connects.Count; i++)
            {
                var cc = connects[i];
                if (cc.IsConnect)
                {
                    if (!cc.registered)
                    {
                        CloseConnect(cc, reason);
                    }
                    else
                    {
                        cc.connectTimer = UnityEngine.Time.realtimeSinceStartup + C_ShutWaitTime;
                    }
                }

            }
            // An unregistered c was already closed by the loop.
            if (c.IsConnect)
            {
                CloseConnect(c, reason);
            }
        }

        /// <summary>
        /// Rechecks the cap because a queued message may be flushed after other links already
        /// carried it; each write counts toward indexCount and marks the link as a recent sender.
        /// </summary>
        private void SendMessageFun(Connect c, MPInfo info)
        {
            uint index = info.nIndex;
            uint curC = 0;
            indexCount.TryGetValue(index, out curC);
            if (curC >= curMaxCount)
            {
                return;
            }
            if (!sendRecordList.Contains(c))
            {
                sendRecordList.Add(c);
            }
            MemoryStream ms = messagePacker.SerializeTo(info);
            c.channel.Send(ms);
            indexCount[index] = curC + 1;
            c.OnSendSucces();
        }

        /// <summary>
        /// Only the first link to register in a connection moves the session to Connect and flushes
        /// the session queue; later registrations change nothing here.
        /// </summary>
        private void OnRegisterFun(Connect c)
        {
            if (mState == CState.Connecting)
            {
                mState = CState.Connect;
                SendInfoQueue();
            }
        }

        /// <summary>
        /// Writes a control packet straight to a channel, outside the index numbering and send cap
        /// used for game messages.
        /// </summary>
        private void SendData(AChannel c, int mId, int sID, Packet vPacket, uint nTime = 0, uint nIndex = 0)
        {
            long nBytes = 0;
            byte[] pData = vPacket.ByteArray(out nBytes);
            MPInfo mi = new MPInfo(pData, nBytes, mId, sID, nTime, nIndex);
            c.Send(messagePacker.SerializeTo(mi));
        }

        private MPInfo _gatewayHeartInfo = null;
        private MPInfo _checkHeartInfo = null;

        /// <summary>
        /// One MPInfo is built once and reused; only its time is refreshed before each
        /// serialization.
        /// </summary>
        private MemoryStream GetHeartStream()
        {
            if (_gatewayHeartInfo == null)
            {
                _gatewayHeartInfo = new MPInfo(null, 0, C2G_Setting.SCMID_GATEWAY, C2G_Setting.CSSID_GW_C_HEARTGATEWAY2, 0, C2G_Setting.CSSID_GW_C_HEARTGATEWAY2);
            }
            _gatewayHeartInfo.nTime = (uint)TimeHelper.Now();
            return messagePacker.SerializeTo(_gatewayHeartInfo);
        }

        private MemoryStream GetCheckHeartStream()
        {
            if (_checkHeartInfo == null)
            {
                _checkHeartInfo = new MPInfo(null, 0, C2G_Setting.CMID_KN_REFLECT_SYS, C2G_Setting.CSSID_KN_REALLY_SOCKET);
            }
            return messagePacker.SerializeTo(_checkHeartInfo);
        }
    }
}
