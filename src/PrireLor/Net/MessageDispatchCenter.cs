/*
 * Routes received packets to registered handlers. Handlers are stored per socket type under one
 * combined opcode, mainId * MAIN_ID_MULT + subId, with one delegate slot per opcode.
 * MessageDispatch computes the same opcode from an MPInfo, records the packet's receive time, and
 * calls the handler with the body, or only logs when no handler is registered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrireLor.Net
{
    public class MessageDispatchCenter : IMessageDispatch
    {
        /// <summary>
        /// mainId 3 and subId 17 give opcode 300017; pairs stay distinct while subId is between 0
        /// and 99999.
        /// </summary>
        public const int MAIN_ID_MULT = 100000;

        /// <summary>
        /// Updated for every non-null packet, whether or not a handler is registered for it.
        /// </summary>
        private long _lastPacketTimestamp; //刚收到包的时间戳

        private Dictionary<enSocketType, Dictionary<int, Action<byte[]>>> m_dirRequest_PacketBase =
            new Dictionary<enSocketType, Dictionary<int, Action<byte[]>>>();

        public void RegisterRequest(int mainId, int subId, enSocketType socketType, System.Action<byte[]> callBack)
        {
            Dictionary<int, Action<byte[]>> m_OpRespond = null;
            // The inner table for a socket type is created on its first registration.
            if (!m_dirRequest_PacketBase.ContainsKey(socketType))
            {
                m_OpRespond = new Dictionary<int, Action<byte[]>>();
                m_dirRequest_PacketBase.Add(socketType, m_OpRespond);
            }
            else
            {
                m_OpRespond = m_dirRequest_PacketBase[socketType];
            }

            int nOpcode = mainId * MAIN_ID_MULT + subId;
            // Registering again replaces the earlier handler rather than adding to it; the
            // replacement is logged only when the old handler is non-null and the channel is
            // active.
            if (m_OpRespond.ContainsKey(nOpcode))
            {
                if (m_OpRespond[nOpcode] != null && XDebug.Active(LogType.NetworkManager))
                {
                    XDebug.LogError(
                        string.Format("消息注册了多次回调:{0},{1},{2}", mainId, subId, callBack.Method),LogType.NetworkManager);
                }
            }


            m_OpRespond[nOpcode] = callBack;
        }

        public void UnRegisterRequest(int mainId, int subId, enSocketType socketType, System.Action<byte[]> callBack)
        {
            int nOpcode = mainId * MAIN_ID_MULT + subId;
            if (m_dirRequest_PacketBase.ContainsKey(socketType) && m_dirRequest_PacketBase[socketType].ContainsKey(nOpcode))
            {
                // Removes callBack only if it is part of the stored delegate; removing the last
                // one leaves a null slot, which dispatch treats as unregistered.
                m_dirRequest_PacketBase[socketType][nOpcode] -= callBack;
            }
        }

        public long LastPacketTimestamp
        {
            get { return _lastPacketTimestamp; }
        }

        public void MessageDispatch(MPInfo info, enSocketType socketType)
        {
            //分配包
            if (info == null)
            {
                if (XDebug.Active(LogType.NetworkManager))
                {
                    XDebug.LogError("MessageDispatch:"+socketType, LogType.NetworkManager);
                }
                return;
            }
         
            _lastPacketTimestamp = (long)info.nTimeReceive;

            int nOpcode = info.mainId * MAIN_ID_MULT + info.subId;
            // The null check skips slots emptied by UnRegisterRequest.
            if (m_dirRequest_PacketBase.ContainsKey(socketType) && m_dirRequest_PacketBase[socketType].ContainsKey(nOpcode)
                && m_dirRequest_PacketBase[socketType][nOpcode] != null)
            {
                // 推包
                if (XDebug.Active(LogType.NetworkManager))
                {
                    XDebug.LogFormat(LogType.NetworkManager,"MessageDispatch(Register): {0}: mainID: {1} | subId:{2} | index:{3}", socketType, info.mainId, info.subId, info.nIndex);
                }

                // The handler receives only the body bytes, not the ids, index or timestamps.
                m_dirRequest_PacketBase[socketType][nOpcode](info.data);
            }
            else
            {
                if (XDebug.Active(LogType.NetworkManager))
                {
                    XDebug.LogFormat(LogType.NetworkManager,"MessageDispatch(NoRegister): {0}: mainID: {1} | subId:{2} | index:{3}", socketType, info.mainId, info.subId, info.nIndex);
                }
            }
        }

        /// <summary>
        /// Drops every registration for every socket type.
        /// </summary>
        public void Clear()
        {
            m_dirRequest_PacketBase.Clear();
        }
    }
}
