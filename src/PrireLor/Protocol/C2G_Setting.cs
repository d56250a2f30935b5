namespace PrireLor.Protocol
{
    /// <summary>
    /// Main and sub ids of the client-gateway protocol: SC are the server's messages, CS the client's.
    /// </summary>
    public static class C2G_Setting
    {
        public const int SCMID_KERNEL = 0;
        public const int CMID_KN_REFLECT_SYS = 0;
        public const int SCSID_KN_DETECT_SOCKET = 1;
        public const int CSSID_KN_REALLY_SOCKET = 2;

        public const int SCMID_GATEWAY = 1;
        public const int CSSID_GW_C_HEARTGATEWAY2 = 1;
        public const int SCSID_GW_S_HEARTGATEWAY2 = 2;
        public const int SCSID_GW_S_RESULTBIND2 = 3;
        public const int SCSID_GW_S_RESULTBIND3 = 4;
        public const int SCSID_GW_S_RESULTREGISTER2 = 6;
        public const int CSSID_GW_C_REGISTER3 = 7;
        public const int SCSID_GW_S_RESULTREGISTER3 = 8;
        public const int SCSID_GW_S_CLOSECONNECT2 = 9;
        public const int SCSID_GW_S_CLOSECONNECT3 = 10;

        public const int SCMID_USERSOCKE = 2;
        public const int CSSID_US_HEARTUSER = 1;
        public const int SCSID_US_HEARTUSER2 = 2;
    }

    /// <summary>
    /// Session errors reported to the socket error listeners, apart from the socket's own codes.
    /// </summary>
    public enum MessageError
    {
        HeartTimeOut = 100001,
        ConnectTimeOut_short,
        ConnectTimeOut_long,
        GatewayBind2Faild,
        GatewayBind3Faild,
        GatewayRegister2Faild,
        GatewayRegister3Faild,
        GatewayClose_ClientClose3,
        GatewayClose_ServerClose3,
        GatewayClose_ServerDisconnect3,
        GatewayClose_OtherException,
    }
}
