/*
 * Login reply packets built on VPacketBase. CMD_MB_LogonSuccess carries the user's IDs, names,
 * head address, custom data and balances; CMD_MB_LogonFailure carries an error code and text. Each
 * ToData writes its fields into a byte buffer and each FromData reads them back in the same order.
 * Reset points the helpers at the buffer, and Offset gives the bytes used. The custom data is sent
 * with its length in front, and only that many bytes follow.
 */
using PrireLor.Net;

namespace Pelvevan.Login {
        public class CMD_MB_LogonSuccess : VPacketBase {
                /// <summary>
                /// 用户I D 
                /// </summary>
                public uint nIDUser;

                /// <summary>
                /// 游戏I D
                /// </summary>
                public uint nIDGame;

                /// <summary>
                /// 用户性别
                /// </summary>
                public byte nGender;

                /// <summary>
                /// 公会I D
                /// </summary>
                public ushort nIDGuild;

                /// <summary>
                /// 用户账号
                /// </summary>
                public readonly char[] arrcAccounts = new char[Define.LEN_ACCOUNTS];

                /// <summary>
                /// 用户昵称
                /// </summary>
                public readonly char[] arrcNickName = new char[Define.LEN_NICKNAME];

                /// <summary>
                /// 个性签名
                /// </summary>
                public readonly char[] arrcUnderWrite = new char[Define.LEN_UNDER_WRITE];

                /// <summary>
                /// 头像地址
                /// </summary>
                public readonly byte[] arrcHeadImage = new byte[Define.MaxLenght_HeadImageURL];

                /// <summary>
                /// 自定义信息大小
                /// </summary>
                public ushort nSizeDataCustom;

                /// <summary>
                /// 用户自定义信息
                /// </summary>
                public readonly byte[] arrnDataCustom = new byte[Define.MaxLenght_UserDataCustom];  //自定义长度10240

                /// <summary>
                /// These three values follow the variable-length custom data, so their position in
                /// the buffer depends on nSizeDataCustom.
                /// </summary>
                public long nScore;

                public long nRoomCard;

                public long lUserEPScore;

                //构造函数
                public CMD_MB_LogonSuccess() {

                }

                public override long ToData(byte[] arrcData, out long nSize) {
                        // A size over the 10240-byte array returns 0 and sets nSize to 0 before
                        // anything is written.
                        if (nSizeDataCustom > arrnDataCustom.Length) return nSize = 0L;
                        Reset(arrcData, 0L);
                        DataPacket(nIDUser);
                        DataPacket(nIDGame);
                        DataPacket(nGender);
                        DataPacket(nIDGuild);
                        StringPacket(arrcAccounts);
                        StringPacket(arrcNickName);
                        StringPacket(arrcUnderWrite);
                        // The head address is a byte array, so it uses AStringPacket rather than
                        // the char-array StringPacket.
                        AStringPacket(arrcHeadImage);
                        DataPacket(nSizeDataCustom);
                        // Only nSizeDataCustom bytes go out: with 20, 20 bytes are written and
                        // nScore comes right after.
                        ArrayPacket(arrnDataCustom, nSizeDataCustom);
                        DataPacket(nScore);
                        DataPacket(nRoomCard);
                        DataPacket(lUserEPScore);
                        return nSize = Offset;
                }

                /// <summary>
                /// The field order must match ToData exactly, because nothing in the buffer marks
                /// which field is which.
                /// </summary>
                public override long FromData(byte[] arrcData, long nSize) {
                        Reset(arrcData, nSize);
                        DataPacketed(ref nIDUser);
                        DataPacketed(ref nIDGame);
                        DataPacketed(ref nGender);
                        DataPacketed(ref nIDGuild);
                        StringPacketed(arrcAccounts);
                        StringPacketed(arrcNickName);
                        StringPacketed(arrcUnderWrite);
                        AStringPacketed(arrcHeadImage);
                        DataPacketed(ref nSizeDataCustom);
                        // The size comes from the buffer, so it is checked before copying. A value
                        // over 10240 returns 0, with the earlier fields already filled and the
                        // balances left unchanged.
                        if (nSizeDataCustom > arrnDataCustom.Length) return 0;
                        ArrayPacketed(arrnDataCustom, nSizeDataCustom);
                        DataPacketed(ref nScore);
                        DataPacketed(ref nRoomCard);
                        DataPacketed(ref lUserEPScore);
                        // Returns the number of bytes consumed.
                        return Offset;
                }
        }

        public class CMD_MB_LogonFailure : VPacketBase {
                //错误代码
                public int lResultCode;
                //描述信息
                public readonly char[] szDescribeString = new char[Define.MaxLenght_ErrorDescirbe];
                //构造函数
                public CMD_MB_LogonFailure() {

                }

                public override long ToData(byte[] arrcData, out long nSize) {
                        Reset(arrcData, 0L);
                        DataPacket(lResultCode);
                        StringPacket(szDescribeString);
                        return nSize = Offset;
                }

                /// <summary>
                /// Reads the code and then the fixed-length description, mirroring ToData.
                /// </summary>
                public override long FromData(byte[] arrcData, long nSize) {
                        Reset(arrcData, nSize);
                        DataPacketed(ref lResultCode);
                        StringPacketed(szDescribeString);
                        return Offset;
                }
        }
}
