/*
 * Main and sub codes for protobuf messages; the hall panels send ModifyPersonal under
 * C_MDM_MB_LOBBY.
 */
namespace Pelvevan.Login {
        public class NetMessagesPBF {
                public const int C_MDM_MB_LOGON = 100;
                public const int C_SUB_MB_LOGON_VISTOR = 9;

                public const int C_MDM_MB_LOBBY = 10001;
                public const int C_SUB_MB_LOBBY_ModifyPersonal = 9;
        }
}
