/*
 * Shared sizes, device-type flags and key names for the login data; the lengths fix the arrays in
 * the login packets.
 */
using PrireLor.Net;

namespace Pelvevan.Login {
        public class Define {
                // 数据定义
                public const int LEN_ACCOUNTS = 32;              //账号长度
                /// <summary>
                /// These lengths, together with LEN_ACCOUNTS above, size the fixed arrays in
                /// CMD_MB_LogonSuccess, so changing one shifts the packet layout for both ToData
                /// and FromData.
                /// </summary>
                public const int LEN_NICKNAME = 32;              //昵称长度
                public const int LEN_UNDER_WRITE = 32;           //个性签名
                public const int MaxLenght_HeadImageURL = 256;//头像地址长度
                public const int MaxLenght_UserDataCustom = 1024 * 10;  //自定义长度
                public const int MaxLenght_ErrorDescirbe = 128; //错误信息

                // 设备类型
                public const int DEVICE_TYPE_PC = 0x00; //平台类型
                /// <summary>
                /// Apart from PC at 0, each device value is a single bit: 0x01, 0x10, 0x20, 0x40
                /// and 0x80.
                /// </summary>
                public const int DEVICE_TYPE_PCMobile = 0x01;//手机浏览器版本
                public const int DEVICE_TYPE_ANDROID = 0x10;//Android
                public const int DEVICE_TYPE_ITOUCH = 0x20;//ITouch
                public const int DEVICE_TYPE_IPHONE = 0x40;//IPHone
                public const int DEVICE_TYPE_IPAD = 0x80;//IPad    

                /// <summary>
                /// The string values, not the constant names, are what must match: StrUserName is
                /// "UserName" and LongEPGold is "lUserEPScore". The hall panels use literals such
                /// as "UserName" and "StrPassPortID" for their events.
                /// </summary>
                public class UserDefineKey {
                        public const string StrAccounts = "StrAccounts";
                        public const string StrPassword = "StrPassword";
                        public const string UintUserID = "UserID";
                        public const string UintGameID = "GameID";
                        public const string StrUserName = "UserName";
                        public const string StrHeadImageUrl = "HeadImageUrl";
                        public const string StrCity = "StrCity";
                        public const string DwGender = "DwGender";
                        public const string StrBirthday = "StrBirthday";
                        public const string StrRealName = "StrRealName";
                        public const string StrPassPortID = "StrPassPortID";
                        public const string LongEPGold = "lUserEPScore";
                        public const string LongGold = "nScore";
                }
        }
}
