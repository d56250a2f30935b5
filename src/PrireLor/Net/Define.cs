/*
 * Holds shared constants for the TCP packet layer: header and buffer sizes, data flag bits, and
 * the platform main and sub command ids.
 */
namespace PrireLor.Net
{
    public class Define
    {
        public const int PACKET_TCP_INFO = 4;                                           //数据包头
        public const int PACKET_TCP_COMMAND = 12;                                       //包通用
        public const int PACKET_TCP_HEAD = 16;                                          //数据包头
        public const int SOCKET_TCP_BUFFER = (16 * 1024);                               //数据缓冲区
        public const int SOCKET_TCP_PACKET = 16364;                                     //数据长度
        /// <summary>
        /// The three flags are separate bits, so they can be combined with | and tested with &amp;;
        /// for example, DK_ENCRYPT | DK_COMPRESS is 0x0006.
        /// </summary>
        public const int DK_MAPPED = 0x0001;                                            //映射标识
        public const int DK_ENCRYPT = 0x0002;                                           //加密标识
        public const int DK_COMPRESS = 0x0004;                                          //压缩标识


        /// <summary>
        /// 平台注册和消息
        /// </summary>
        public const int MDM_CS_Platform = 400;
        public const int SUB_CS_C_HeartLogic = 1;
        public const int SUB_CS_S_HeartLogic = 1;


        public Define()
        {
        }
    }
}
