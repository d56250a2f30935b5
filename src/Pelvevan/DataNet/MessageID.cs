/*
 * Main and sub message IDs; sub IDs restart at 1 under each main ID, so they repeat across groups.
 */
namespace Pelvevan.DataNet
{
    public static class MessageID
    {
        public const uint MainID_User = 1u;
        public const uint MainID_Game = 2u;
        public const uint SubID_User_LoginUser = 1u;
        public const uint SubID_Game_ButtonClick = 1u;
        public const uint SubID_Game_StaticGameTime = 2u;
        public const uint SubID_Game_GameDraw = 3u;
    }
}
