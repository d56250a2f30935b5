/*
 * Packet shapes and codes for gateway exchanges: result and close-reason enums, a gateway's id,
 * address and port, and VPacketBase packets with public fields only. ClientConnectKey holds three
 * ids and CMD_GW_C_Register2 carries one key. CMD_GW_S_ResultBind3 returns two socket ids with its
 * error, and the close packets carry a CloseConnectReason.
 */
using PrireLor.Net;

namespace PrireLor.Protocol
{
    public enum GatewayErrorType
    {
        GatewayErrorType_Success = 0,
        GatewayErrorType_IPUnsame = 2,
    }

    public enum CloseConnectReason
    {
        CloseConnectReason_ServerClose = 0,
        CloseConnectReason_ServerDisconnect = 1,
        CloseConnectReason_ClientClose = 2,
    }

    /// <summary>
    /// One gateway a MutilSession connects to.
    /// </summary>
    public class GatewayAddress
    {
        public ushort nID;
        public string strAddress;
        public uint nPort;
    }

    /// <summary>
    /// The ids a client registers with on every gateway; the first bind fills the socket ids.
    /// </summary>
    public class ClientConnectKey : VPacketBase
    {
        public uint nIDSocketGateway3;
        public uint nIDSocketClient;
        public ushort nIDGateway3;

        public ClientConnectKey()
        {
        }

        public ClientConnectKey(uint idSocketGateway3, uint idSocketClient, ushort idGateway3)
        {
            nIDSocketGateway3 = idSocketGateway3;
            nIDSocketClient = idSocketClient;
            nIDGateway3 = idGateway3;
        }

        /// <summary>
        /// Zeroes all three ids, matching a key built with the parameterless constructor.
        /// </summary>
        public void Reset()
        {
            nIDSocketGateway3 = 0;
            nIDSocketClient = 0;
            nIDGateway3 = 0;
        }
    }

    public class CMD_GW_S_ResultBind3 : VPacketBase
    {
        public GatewayErrorType eError;
        public uint nIDSocketGateway3;
        public uint nIDSocketClient;
    }

    public class CMD_GW_S_ResultBind2 : VPacketBase
    {
        public GatewayErrorType eError;
    }

    public class CMD_GW_C_Register2 : VPacketBase
    {
        /// <summary>
        /// Created together with the packet, so nKey is not null on a new packet.
        /// </summary>
        public ClientConnectKey nKey = new ClientConnectKey();
    }

    public class CMD_GW_S_ResultRegister3 : VPacketBase
    {
        public GatewayErrorType eResult;
    }

    public class CMD_GW_S_ResultRegister2 : VPacketBase
    {
        public GatewayErrorType eResult;
    }

    public class CMD_GW_S_CloseConnect3 : VPacketBase
    {
        public CloseConnectReason eReason;
    }

    public class CMD_GW_S_CloseConnect2 : VPacketBase
    {
        public CloseConnectReason eReason;
    }
}
