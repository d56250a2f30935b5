/*
 * Command codes for the login exchange; a message is named by its main code 100 plus one of these
 * sub codes.
 */
namespace Pelvevan.Login {
        public class NetMessages {
                public const int MDM_MB_LOGON = 100; //登录命令码

                public const int SUB_MB_LOGON_SUCCESS = 100; //登录成功
                public const int SUB_MB_LOGON_FAILURE = 101; //登录失败

                public const int SUB_GP_LOGON_ACCOUNTS = 2;
                public const int SUB_MB_LOGON_VISTOR = 9;
        }
}
