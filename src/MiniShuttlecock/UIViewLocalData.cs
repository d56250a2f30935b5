/*
 * Saves the on-screen button positions and the music, sound and vibration switches in PlayerPrefs.
 * Positions are stored as "x/y" strings under fixed keys and fall back to built-in defaults when
 * nothing is saved; the switches are stored as 1 or 0 and default to on.
 */
using UnityEngine;
using PrireLor;

namespace MiniShuttlecock
{
    public class UIViewLocalData
    {
        //按钮的默认坐标
        const string AttackDefine = "-74/-75";
        const string AddAttackDefine = "74/-75";
        const string SkillDefine = "74/75";
        const string MoveTouchDefine = "-385/-188";
        //按钮的存储的字段
        const string AttackConst = "SHUTTLE_ATTACKBT";
        const string SkillConst = "SHUTTLE_SKILLBT";
        const string AggravateAttackConst = "SHUTTLE_ADDATTACKBT";
        const string MoveTouchConst = "SHUTTLE_MOVEBT";
        //音量
        const string MUSICSetConst = "SHUTTLE_SET_MUSIC";
        const string SOUNDSetConst = "SHUTTLE_SOUND";
        const string SHAKESetConst = "SHUTTLE_SHAKE";

        //获取攻击按钮的坐标
        public static Vector2 GetAttackBTPos
        {
            // Each position getter parses the saved string on every read; each setter overwrites
            // it at once.
            get { return StrToV2(PlayerPrefs.GetString(AttackConst, AttackDefine)); }
            set { PlayerPrefs.SetString(AttackConst, V2ToStr(value)); }
        }
        //获取技能按钮的坐标
        public static Vector2 GetSkillBTPos
        {
            get { return StrToV2(PlayerPrefs.GetString(SkillConst, SkillDefine)); }
            set { PlayerPrefs.SetString(SkillConst, V2ToStr(value)); }
        }
        //获取强化攻击按钮的坐标
        public static Vector2 GetAggravateAttackBTPos
        {
            get { return StrToV2(PlayerPrefs.GetString(AggravateAttackConst, AddAttackDefine)); }
            set { PlayerPrefs.SetString(AggravateAttackConst, V2ToStr(value)); }
        }
        //获取移动按钮的坐标
        public static Vector2 GetMoveTouchPos
        {
            get { return StrToV2(PlayerPrefs.GetString(MoveTouchConst, MoveTouchDefine)); }
            set { PlayerPrefs.SetString(MoveTouchConst, V2ToStr(value)); }
        }

        //把string转换为vector2
        public static Vector2 StrToV2(string str)
        {
            // Splits on '/' and parses both halves with float.Parse, so a string without '/' or
            // with a non-number throws. This and V2ToStr both use the current culture, so a round
            // trip agrees within one culture: (12.5, -75) is saved as "12.5/-75" where the decimal
            // mark is a point.
            string[] strs = str.Split('/');
            return new Vector2(float.Parse(strs[0]), float.Parse(strs[1]));
        }

        //把vector2转换为string
        public static string V2ToStr(Vector2 v2)
        {
            return string.Format("{0}/{1}", v2.x, v2.y);
        }

        //重置按钮坐标
        public static void ResetData()
        {
            // Writes the defaults back through the setters, so the keys end up holding the default
            // strings rather than being deleted.
            GetAttackBTPos = StrToV2(AttackDefine);
            GetAggravateAttackBTPos = StrToV2(AddAttackDefine);
            GetSkillBTPos = StrToV2(SkillDefine);
            GetMoveTouchPos = StrToV2(MoveTouchDefine);
        }

        //保存UI按钮的坐标
        public static void SaveData(Vector2 attack, Vector2 addAttack, Vector2 skill, Vector2 moveTouch)
        {
            GetAttackBTPos = attack;
            GetAggravateAttackBTPos = addAttack;
            GetSkillBTPos = skill;
            GetMoveTouchPos = moveTouch;
        }

        //音量

        public static bool GetSetMusic
        {
            // Any stored value other than 1 reads as off; a missing key reads as on.
            get { return PlayerPrefs.GetInt(MUSICSetConst, 1) == 1; }
            set
            {
                int i = value ? 1 : 0;

                PlayerPrefs.SetInt(MUSICSetConst, i);
            }
        }
        public static bool GetSetSound
        {
            get { return PlayerPrefs.GetInt(SOUNDSetConst, 1) == 1; }
            set
            {
                int i = value ? 1 : 0;
                PlayerPrefs.SetInt(SOUNDSetConst, i);
            }
        }
        public static bool GetSetShake
        {
            get { return PlayerPrefs.GetInt(SHAKESetConst, 1) == 1; }
            set
            {
                int i = value ? 1 : 0;
                PlayerPrefs.SetInt(SHAKESetConst, i);

            }
        }
    }
}
