/*
 * Static layout and gameplay tuning values: half-screen sizes, ratios of a 768 by 1366 reference
 * layout to the real screen, and fixed combat numbers. The static fields are computed once, when
 * the class is first used.
 */
using UnityEngine;

namespace Pelvevan.GouFei
{
    public class GF_Config
    {
        //---------------------------------------------------
        /** 屏幕宽度一半  */
        public static float screen_width_half   = Screen.width / 2;

        /** 屏幕高度一半  */
        public static float screen_height_half  = Screen.height / 2;

        /** 宽度影响比例  */
        public static float screen_width_ratio  = GF_Config.UI_Width / Screen.width;

        /** 高度影响比例  */
        public static float screen_height_ratio = GF_Config.UI_Height / Screen.height;

        //---------------------------------------------------
        /** 标准宽度     */
        public const float UI_Width  = 768;

        /** 标准高度     */
        public const float UI_Height = 1366;

        /* 角色HP       */
        public const int HP = 100;

        /* 伤害         */
        public const int Hurt = 20;

        //移动速度
        public const float Speed_Move = 8;
        //转向速度
        public const float Speed_Rotate = 10;
        //攻击速度
        public const float Speed_Attack = 15;
        //子弹数量 
        public const int Attack_Number_Now = 30;
        //最大子弹数量
        public const int Attack_Number_Max = 40;
    }
}
