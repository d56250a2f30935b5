/*
 * Plain data records filled from the XML configuration. GetRoleConfig builds each RoleConfigData
 * from one role entry plus the skill, hurt-area, animation-area and clip entries whose kinds fall
 * in that role's range. GradingData, SkinData and MusicData each hold one child of the Level, Skin
 * or Music section.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MiniShuttlecock
{
    public class RoleConfigData
    {
        public ShuttleConfigMgr.RoleXml role = new ShuttleConfigMgr.RoleXml();                                  //角色数据
        public List<ShuttleConfigMgr.SkillAttribute> skillDataList = new List<ShuttleConfigMgr.SkillAttribute>();         //角色技能数据
        public List<ShuttleConfigMgr.AreaToolXml> hurtDataList = new List<ShuttleConfigMgr.AreaToolXml>();           //角色攻击范围数据
        public List<ShuttleConfigMgr.AreaToolXml> AnimationDataList = new List<ShuttleConfigMgr.AreaToolXml>();           //角色范围数据
        public List<ShuttleConfigMgr.AnimationClipData> AnimationClipDataList = new List<ShuttleConfigMgr.AnimationClipData>();           //角色范围数据
    }

    /// <summary>
    /// LoadConfig adds GradingCount multiplied by StarsCount of each entry to
    /// GameConfigData.allLevel.
    /// </summary>
    public class GradingData
    {
        public int kind;
        public string Level_Name;
        public int GradingCount;
        public int StarsCount;
    }

    public class SkinData
    {
        public int kind;
        public string name;
        public int type;                                //0角色皮肤， 1羽毛球皮肤， 2场地
        public int cost;
    }

    public class MusicData
    {
        public int kind;            //编号
        public string name;         //名称
        public string path;         //存储路径
        public bool loop;           //是否循环播放
    }
}
