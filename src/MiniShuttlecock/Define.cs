/*
 * String constants shared by the game: collider keys, hit-area keys, skill names, animator state
 * names and animation event names. The four skill keys and the matching animator states hold
 * identical text, so either constant compares equal to the other.
 */
namespace MiniShuttlecock
{
    //打击点
    public class Define
    {
        /// <summary>
        /// MiniShuttlecockData.AddShuttleCollider compares each collider's Key with this value and
        /// keeps the first match as the net collider.
        /// </summary>
        public const string BallNet = "BallNet";
        public const string LeftPlane = "LeftPlane";
        public const string RightPlane = "RightPlane";

        public const string KEY_HarmArea_BosomFoot = "HarmArea_BosomFoot";
        public const string KEY_HarmArea_FrontFoot = "HarmArea_FrontFoot";
        public const string KEY_HarmArea_BackFoot = "HarmArea_BackFoot";
        public const string KEY_HarmArea_HangUpsideDown = "HarmArea_HangUpsideDown";

        public const string KEY_Skill_BosomFoot = "BosomFoot";
        public const string KEY_Skill_FrontFoot = "FrontFoot";
        public const string KEY_Skill_BackFoot = "BackFoot";
        public const string KEY_Skill_HangUpsideDown = "HangUpsideDown";

        public const string AnimState_Standby = "Standby";
        public const string AnimState_BosomFoot = "BosomFoot";
        public const string AnimState_FrontFoot = "FrontFoot";
        public const string AnimState_BackFoot = "BackFoot";
        public const string AnimState_HangUpsideDown = "HangUpsideDown";
        public const string AnimState_Move = "Move";

        //动作帧事件
        public const string KEY_ANIM_EVENT_ENTER = "Skill_Enter";
        /// <summary>
        /// Events come in enter/over pairs: one plain pair and one pair with the _Collider suffix.
        /// </summary>
        public const string KEY_ANIM_EVENT_OVER = "Skill_Over";
        public const string KEY_ANIM_EVENT_ENTER_C = "Skill_Enter_Collider";
        public const string KEY_ANIM_EVENT_OVER_C = "Skill_Over_Collider";

    }

}
