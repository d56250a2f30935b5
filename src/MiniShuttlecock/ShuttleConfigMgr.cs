/*
 * Reads the game's XML configuration into static state and hands out per-role views of it.
 * LoadConfig replaces AllRoleData and GameData, empties the role cache, then walks the Config
 * root: RoleConfig children fill flat lists of roles, skills, hurt areas, animation areas and
 * animation clips, and GameConfig children fill field size, rewards, levels, skins, music and
 * other settings. GetRoleConfig returns null until LoadConfig has run; after that it picks one
 * role by kind, gathers list entries whose kind lies in a 10000-wide range starting there, and
 * caches the result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace MiniShuttlecock
{
    public class ShuttleConfigMgr : MonoBehaviour
    {
        /// <summary>
        /// Flat store of every parsed entry for all roles; LoadConfig appends in document order and
        /// GetRoleConfig filters these lists by kind.
        /// </summary>
        public class AllRoleConfigData
        {
            public List<RoleXml> role = new List<RoleXml>();
            public List<SkillAttribute> skillDataList = new List<SkillAttribute>();
            public List<AreaToolXml> hurtDataList = new List<AreaToolXml>();
            public List<AreaToolXml> AnimationDataList = new List<AreaToolXml>();
            public List<AnimationClipData> AnimationClipDataList = new List<AnimationClipData>();
        }
        /// <summary>
        /// Null until the first LoadConfig call, which is what GetRoleConfig tests before returning
        /// null; each LoadConfig swaps in a fresh instance instead of clearing the old one.
        /// </summary>
        private static AllRoleConfigData AllRoleData;
        /// <summary>
        /// Per-kind cache filled lazily by GetRoleConfig and cleared by LoadConfig, so a reload is
        /// not hidden by entries built from the old data.
        /// </summary>
        private static Dictionary<int, RoleConfigData> RoleDataDic = new Dictionary<int, RoleConfigData>();
        /// <summary>
        /// Returns the cached view for a role kind, building it on first request. For kind 10000
        /// the range runs from 10000 to 19999, so a skill of kind 10003 or a hurt area of kind
        /// 10100 is included and one of kind 20000 is not. Repeated calls return the same object,
        /// so changes one caller makes are seen by later callers until the next LoadConfig.
        /// </summary>
        public static RoleConfigData GetRoleConfig(int kind)
        {
            if(AllRoleData == null)
            {
                return null;
            }

            if (RoleDataDic.ContainsKey(kind))
                return RoleDataDic[kind];

            RoleConfigData Roledata = new RoleConfigData();
            // If no RoleData has this kind, role[0] throws IndexOutOfRangeException and nothing is
            // cached; if several share it, the first in document order is used.
            var role = AllRoleData.role.Where(a => a.kind == kind).ToArray();
            Roledata.role = role[0];
            // Membership is purely numeric: any entry whose kind lies in [kind, kind + 10000) goes
            // with this role, including entries that also fall in another role's range when two
            // role kinds are less than 10000 apart. If kind + 10000 overflows int, maxKind wraps
            // negative and every list comes back empty.
            int maxKind = kind + 10000;
            var skills = AllRoleData.skillDataList.Where(a => a.kind >= kind && a.kind < maxKind);
            // The lists are new, but their elements are the same objects held in AllRoleData, so
            // editing a SkillAttribute through one role's view also changes the loaded data.
            Roledata.skillDataList = new List<SkillAttribute>(skills.ToArray());
            var Harm = AllRoleData.hurtDataList.Where(a => a.kind >= kind && a.kind < maxKind);
            Roledata.hurtDataList = new List<AreaToolXml>(Harm.ToArray());
            var Anime = AllRoleData.AnimationDataList.Where(a => a.kind >= kind && a.kind < maxKind);
            Roledata.AnimationDataList = new List<AreaToolXml>(Anime.ToArray());
            var AnimeClip = AllRoleData.AnimationClipDataList.Where(a => a.kind >= kind && a.kind < maxKind);
            Roledata.AnimationClipDataList = new List<AnimationClipData>(AnimeClip.ToArray());

            RoleDataDic.Add(kind, Roledata);
            return Roledata;
        }
        public class RoleXml
        {
            public int kind;                                        //角色Kind
            public string name;                                     //角色名称
            public float width;                                     //宽度
            public float speed;                                     //移动速度
            public float power;                                     //初始体力
            public float powerConsume;                              //消耗体力
            public float powerRecovery;                             //体力恢复速度
            public powerBuff attenuation0 = new powerBuff();        //体力在100到75之间属性衰减（体力， 移动速度， 技能力量）
            public powerBuff attenuation1 = new powerBuff();        //体力在75到50之间属性衰减
            public powerBuff attenuation2 = new powerBuff();        //体力在50到25之间属性衰减
            public Vector2 ServeBallPos;                            //发球位置
        }
        /// <summary>
        /// Filled from a slash-separated attribute "maxPower/moveBuff/skillBuff"; for "75/0.9/0.8"
        /// LoadConfig sets maxPower 75, moveBuff 0.9 and skillBuff 0.8.
        /// </summary>
        public class powerBuff
        {
            public int maxPower;
            public float moveBuff;
            public float skillBuff;
        }

        /// <summary>
        /// MinForce and MaxForce are read from "x/y" attributes; every parsed SkillData overwrites
        /// timeScale from its shuttlecockScale attribute, so the default of 1 only remains on
        /// instances not built by LoadConfig.
        /// </summary>
        public class SkillAttribute
        {
            public int kind;
            public string SkillKey;                 //技能标识
            public string HarmAreaKey;              //攻击范围定义key
            public Vector2 MinForce;                //最小力度
            public Vector2 MaxForce;                //最大力度
            public Vector2 PerfectPoint;            //完美球落地点
            public float PerfectDistance;           //完美球判定范围
            public string mountPointPath;           //羽毛球挂载点
            public float reducePower;               //技能消耗体力
            public float timeScale = 1f;            //技能动画速度
        }

        /// <summary>
        /// Assigned to a role the same numeric way as skills, by whether Kind falls in the role's
        /// 10000-wide range.
        /// </summary>
        public class AnimationClipData
        {
            public int kind;
            public string name;
            public float animTimeScale;
        }

        public class HurtXml        //攻击范围
        {
            public int kind;                    //技能Kind
            public string name;                 //名称
            public float outsideRadius;         //外圆半径
            public float insideRadius;          //内圆半径
            public float startAngle;            //开始角度
            public float endAngle;              //结束角度
            public Vector2 offset;              //偏移
        }

        /// <summary>
        /// Used for both the Hurt and Animation sections; LoadConfig reads offset from an "x/y"
        /// attribute.
        /// </summary>
        public class AreaToolXml        //攻击范围
        {
            public int kind;                    //技能Kind
            public string name;                 //名称
            public float outsideRadius;         //外圆半径
            public float insideRadius;          //内圆半径
            public float startAngle;            //开始角度
            public float endAngle;              //结束角度
            public Vector2 offset;              //偏移
        }

        /// <summary>
        /// One instance per LoadConfig; scalar fields keep their zero defaults when the matching
        /// GameConfig child is absent, and the lists and dictionaries start empty.
        /// </summary>
        public class GameConfigData
        {
            public float length;                                                            //场地长度
            public float width;                                                             //场地宽度
            public float height;                                                            //场地高度

            public float netWidth;                                                          //网子宽度
            public float netHeight;                                                         //网子高度

            public int winMinReward;                                                        //最小随机奖励
            public int winMaxReward;                                                        //最大随机奖励
            public int winReward;                                                           //胜利固定奖励
            public int scoreReward;                                                         //分数奖励

            public int minGameCount;                                                        //最小局数
            public int maxGameCount;                                                        //最大局数
            public int allLevel;                                                            //总共级别数量

            public int gameTime;                                                            //游戏倒计时时间

            public List<GradingData> LevelDataList = new List<GradingData>();               //等级
            public List<SkinData> SkinDataList = new List<SkinData>();                      //皮肤
            public Dictionary<int, MusicData> musicConfig = new Dictionary<int, MusicData>();//游戏当中的音乐或者是声音配置

            //项目当中的配置
            public Dictionary<int, OtherConfig> otherConfig = new Dictionary<int, OtherConfig>();
        }

        /// <summary>
        /// Replaced, not cleared, by LoadConfig, so a reference kept from before a reload keeps the
        /// old values.
        /// </summary>
        public static GameConfigData GameData;                                              //游戏配置信息

        /// <summary>
        /// Generic kind/name/content record kept in GameConfigData.otherConfig, keyed by kind.
        /// </summary>
        public class OtherConfig
        {
            public int kind;
            public string name;
            public string content;
        }

        /// <summary>
        /// 读取配置XML文件
        /// </summary>
        public static void LoadConfig()
        {
            // These resets happen before any parsing, so if parsing throws partway, AllRoleData
            // and GameData hold only what was read before the failure and the role cache is empty.
            AllRoleData = new AllRoleConfigData();
            GameData = new GameConfigData();
            RoleDataDic.Clear();
            System.Xml.XmlDocument _document = new System.Xml.XmlDocument();
            // With no resolver on either the document or the reader, a DTD inside the file is
            // parsed but no external DTD or entity is fetched.
            _document.XmlResolver = null;
            string path = "Assets/Games/Shuttlecock/GameConfig/KungFuShuttlecock.xml";
            // Loaded by this fixed path through the game manager's asset system, and the XML text
            // is taken from the loaded object's ToString(), so MiniShuttleGameMgr.Instance and its
            // GameMain must exist before LoadConfig is called.
            XAsset.Asset asset = MiniShuttleGameMgr.Instance.GameMain.Assets.Load(path, typeof(object));
            // Comments are dropped while reading, so one between sections or entries is skipped.
            _document.Load(System.Xml.XmlReader.Create(new System.IO.StringReader(asset.asset.ToString()),
                new System.Xml.XmlReaderSettings { IgnoreComments = true, DtdProcessing = System.Xml.DtdProcessing.Parse, XmlResolver = null }));
            // SelectSingleNode returns null if the document element is not named Config, and
            // reading ChildNodes then throws NullReferenceException.
            System.Xml.XmlNodeList root = _document.SelectSingleNode("Config").ChildNodes;

            // Casting each child to XmlElement means a text node directly under a section throws
            // InvalidCastException.
            foreach (System.Xml.XmlElement element in root)
            {
                // Only RoleConfig and GameConfig sections are read; any other top-level element is
                // passed over.
                if (element.Name == "RoleConfig")
                {
                    foreach (System.Xml.XmlElement item in element)
                    {
                        // Each RoleConfig child is a group, and within a group only children with
                        // the expected tag are parsed, so elements with other names are ignored.
                        if (item.Name == "Role")
                        {
                            var FatherTags = item;                                                                        //父标签
                            foreach (System.Xml.XmlElement Tags in FatherTags)
                            {
                                if (Tags.Name == "RoleData")
                                {
                                    RoleXml role = new RoleXml();
                                    // Every attribute parsed below is required: a missing or
                                    // malformed one makes int.Parse or float.Parse throw
                                    // FormatException and aborts the load. Floats use the
                                    // invariant culture so "0.5" reads the same whatever the
                                    // device locale.
                                    role.kind = int.Parse(Tags.GetAttribute("Kind"));
                                    role.name = Tags.GetAttribute("name");
                                    role.width = float.Parse(Tags.GetAttribute("width"), CultureInfo.InvariantCulture);
                                    role.speed = float.Parse(Tags.GetAttribute("speed"), CultureInfo.InvariantCulture);
                                    role.power = float.Parse(Tags.GetAttribute("power"), CultureInfo.InvariantCulture);
                                    role.powerConsume = float.Parse(Tags.GetAttribute("powerConsume"), CultureInfo.InvariantCulture);
                                    role.powerRecovery = float.Parse(Tags.GetAttribute("powerRecovery"), CultureInfo.InvariantCulture);
                                    // Each attenuation attribute needs at least three
                                    // slash-separated parts; fewer throws
                                    // IndexOutOfRangeException, and any extra parts are ignored.
                                    string[] P = Tags.GetAttribute("attenuation0").Split('/');
                                    role.attenuation0.maxPower = int.Parse(P[0]);
                                    role.attenuation0.moveBuff = float.Parse(P[1], CultureInfo.InvariantCulture);
                                    role.attenuation0.skillBuff = float.Parse(P[2], CultureInfo.InvariantCulture);

                                    P = Tags.GetAttribute("attenuation1").Split('/');
                                    role.attenuation1.maxPower = int.Parse(P[0]);
                                    role.attenuation1.moveBuff = float.Parse(P[1], CultureInfo.InvariantCulture);
                                    role.attenuation1.skillBuff = float.Parse(P[2], CultureInfo.InvariantCulture);

                                    P = Tags.GetAttribute("attenuation2").Split('/');
                                    role.attenuation2.maxPower = int.Parse(P[0]);
                                    role.attenuation2.moveBuff = float.Parse(P[1], CultureInfo.InvariantCulture);
                                    role.attenuation2.skillBuff = float.Parse(P[2], CultureInfo.InvariantCulture);

                                    P = Tags.GetAttribute("ServeBallPos").Split('/');
                                    // ServeBallPos is "x/y", so "-3.5/0.2" gives Vector2(-3.5,
                                    // 0.2).
                                    role.ServeBallPos = new Vector2(float.Parse(P[0], CultureInfo.InvariantCulture), float.Parse(P[1], CultureInfo.InvariantCulture));

                                    // Roles are appended in document order, which is the order
                                    // GetRoleConfig searches when it takes the first match.
                                    AllRoleData.role.Add(role);
                                }
                            }
                        }
                        else if (item.Name == "Skill")
                        {
                            var FatherTags = item;                                                                        //父标签
                            foreach (System.Xml.XmlElement Tags in FatherTags)
                            {
                                if (Tags.Name == "SkillData")
                                {
                                    SkillAttribute skill = new SkillAttribute();
                                    // This kind decides which role receives the skill in
                                    // GetRoleConfig, so it must fall inside its role's 10000-wide
                                    // range.
                                    skill.kind = int.Parse(Tags.GetAttribute("Kind"));
                                    skill.SkillKey = Tags.GetAttribute("name");
                                    // The hurtID text is stored as-is; nothing here checks that a
                                    // HurtData entry with that name exists.
                                    skill.HarmAreaKey = Tags.GetAttribute("hurtID");
                                    string[] S = Tags.GetAttribute("minPower").Split('/');
                                    skill.MinForce = new Vector2(float.Parse(S[0], CultureInfo.InvariantCulture), float.Parse(S[1], CultureInfo.InvariantCulture));
                                    S = Tags.GetAttribute("maxPower").Split('/');
                                    skill.MaxForce = new Vector2(float.Parse(S[0], CultureInfo.InvariantCulture), float.Parse(S[1], CultureInfo.InvariantCulture));
                                    skill.timeScale = float.Parse(Tags.GetAttribute("shuttlecockScale"), CultureInfo.InvariantCulture);
                                    skill.mountPointPath = Tags.GetAttribute("shuttlecockPoint");
                                    skill.reducePower = float.Parse(Tags.GetAttribute("reducePower"), CultureInfo.InvariantCulture);
                                    AllRoleData.skillDataList.Add(skill);
                                }
                            }
                        }
                        else if (item.Name == "Hurt")
                        {
                            var FatherTags = item;                                                                        //父标签
                            foreach (System.Xml.XmlElement Tags in FatherTags)
                            {
                                if (Tags.Name == "HurtData")
                                {
                                    // Hurt and Animation entries share AreaToolXml and are parsed
                                    // identically; only the list they land in differs.
                                    AreaToolXml skill = new AreaToolXml();
                                    skill.kind = int.Parse(Tags.GetAttribute("Kind"));
                                    skill.name = Tags.GetAttribute("name");
                                    skill.outsideRadius = float.Parse(Tags.GetAttribute("outsideRadius"), CultureInfo.InvariantCulture);
                                    skill.insideRadius = float.Parse(Tags.GetAttribute("insideRadius"), CultureInfo.InvariantCulture);
                                    skill.startAngle = float.Parse(Tags.GetAttribute("startAngle"), CultureInfo.InvariantCulture);
                                    skill.endAngle = float.Parse(Tags.GetAttribute("endAngle"), CultureInfo.InvariantCulture);
                                    // offset is "x/y", so "0.5/1" gives Vector2(0.5, 1).
                                    string[] S = Tags.GetAttribute("offset").Split('/');
                                    skill.offset = new Vector2(float.Parse(S[0], CultureInfo.InvariantCulture), float.Parse(S[1], CultureInfo.InvariantCulture));
                                    AllRoleData.hurtDataList.Add(skill);
                                }
                            }
                        }
                        else if (item.Name == "Animation")
                        {
                            var FatherTags = item;                                                                        //父标签
                            foreach (System.Xml.XmlElement Tags in FatherTags)
                            {
                                if (Tags.Name == "AnimationData")
                                {
                                    AreaToolXml skill = new AreaToolXml();
                                    skill.kind = int.Parse(Tags.GetAttribute("Kind"));
                                    skill.name = Tags.GetAttribute("name");
                                    skill.outsideRadius = float.Parse(Tags.GetAttribute("outsideRadius"), CultureInfo.InvariantCulture);
                                    skill.insideRadius = float.Parse(Tags.GetAttribute("insideRadius"), CultureInfo.InvariantCulture);
                                    skill.startAngle = float.Parse(Tags.GetAttribute("startAngle"), CultureInfo.InvariantCulture);
                                    skill.endAngle = float.Parse(Tags.GetAttribute("endAngle"), CultureInfo.InvariantCulture);
                                    string[] S = Tags.GetAttribute("offset").Split('/');
                                    skill.offset = new Vector2(float.Parse(S[0], CultureInfo.InvariantCulture), float.Parse(S[1], CultureInfo.InvariantCulture));
                                    // Kept apart from hurtDataList so GetRoleConfig can hand each
                                    // role its hurt areas and animation areas separately.
                                    AllRoleData.AnimationDataList.Add(skill);
                                }
                            }
                        }
                        else if (item.Name == "AnimationClip")
                        {
                            var FatherTags = item;                                                                        //父标签
                            foreach (System.Xml.XmlElement Tags in FatherTags)
                            {
                                if (Tags.Name == "AnimationClipData")
                                {
                                    AnimationClipData clip = new AnimationClipData();
                                    clip.kind = int.Parse(Tags.GetAttribute("Kind"));
                                    clip.name = Tags.GetAttribute("name");
                                    // Clip entries need Kind, name and animTimeScale; the clip is
                                    // matched to a role by Kind alone.
                                    clip.animTimeScale = float.Parse(Tags.GetAttribute("animTimeScale"), CultureInfo.InvariantCulture);
                                    AllRoleData.AnimationClipDataList.Add(clip);
                                }
                            }
                        }
                    }
                    // Moves on to the next section without testing the GameConfig name.
                    continue;
                }

                if (element.Name == "GameConfig")
                {
                    foreach (System.Xml.XmlElement item in element)
                    {
                        // The children are tested with separate ifs, but each tests a different
                        // name, so at most one branch runs per child. A repeated Area or Coin
                        // child overwrites the earlier values.
                        if (item.Name == "Area")
                        {
                            GameData.length = float.Parse(item.GetAttribute("length"), CultureInfo.InvariantCulture);
                            GameData.width = float.Parse(item.GetAttribute("width"), CultureInfo.InvariantCulture);
                            GameData.netWidth = float.Parse(item.GetAttribute("netWidth"), CultureInfo.InvariantCulture);
                            GameData.netHeight = float.Parse(item.GetAttribute("netHeight"), CultureInfo.InvariantCulture);
                        }

                        if (item.Name == "Coin")
                        {
                            // Coin carries the rewards together with the round limits and
                            // countdown time, all parsed as integers.
                            GameData.winMinReward = int.Parse(item.GetAttribute("winMinReward"));

                            GameData.winMaxReward = int.Parse(item.GetAttribute("winMaxReward"));

                            GameData.winReward = int.Parse(item.GetAttribute("winReward"));

                            GameData.scoreReward = int.Parse(item.GetAttribute("scoreReward"));
                            
                            GameData.minGameCount = int.Parse(item.GetAttribute("minGameCount"));

                            GameData.maxGameCount = int.Parse(item.GetAttribute("maxGameCount"));

                            GameData.gameTime = int.Parse(item.GetAttribute("gameTime"));
                        }

                        if (item.Name == "Level")
                        {
                            var FatherTags = item;                                  //父标签
                            int allLevel = 0;
                            // Every child element of Level is read, whatever its tag.
                            foreach (System.Xml.XmlElement Tags in FatherTags)
                            {
                                GradingData data = new GradingData();
                                data.kind = int.Parse(Tags.GetAttribute("kind"));
                                data.Level_Name = Tags.GetAttribute("name");
                                data.GradingCount = int.Parse(Tags.GetAttribute("grade"));
                                data.StarsCount = int.Parse(Tags.GetAttribute("starNum"));
                                // allLevel totals grade × starNum over the group's entries:
                                // entries with grade 3, starNum 5 and grade 4, starNum 5 give 15 +
                                // 20 = 35.
                                allLevel += data.GradingCount * data.StarsCount;
                                GameData.LevelDataList.Add(data);
                            }

                            // Written once per Level group, so a second Level group replaces this
                            // total with its own sum while LevelDataList keeps entries from both.
                            GameData.allLevel = allLevel;
                        }

                        if (item.Name == "Skin")
                        {
                            var FatherTags = item;
                            foreach (System.Xml.XmlElement Tags in FatherTags)
                            {
                                SkinData data = new SkinData();
                                data.kind = int.Parse(Tags.GetAttribute("kind"));
                                data.name = Tags.GetAttribute("name");
                                // Skin entries are appended even when kinds repeat, unlike the
                                // Music and OtherConfig dictionaries below.
                                data.type = int.Parse(Tags.GetAttribute("type"));

                                GameData.SkinDataList.Add(data);
                            }
                        }

                        //音乐配置读取
                        if (item.Name == "Music")
                        {
                            var FatherTags = item;
                            foreach (System.Xml.XmlElement Tags in FatherTags)
                            {
                                MusicData data = new MusicData();
                                data.kind = int.Parse(Tags.GetAttribute("kind"));
                                data.name = Tags.GetAttribute("name");
                                data.path = Tags.GetAttribute("path");
                                // loop is true only for the exact text "true"; "True" or "1" gives
                                // false.
                                data.loop = Tags.GetAttribute("loop") == "true";
                                // A repeated kind keeps the first entry and drops later ones
                                // without any message.
                                if (!GameData.musicConfig.ContainsKey(data.kind))
                                {
                                    GameData.musicConfig.Add(data.kind, data);
                                }
                            }
                        }

                        //其余配置读取（基本上项目当中都是建议全部放入该处进行）
                        if (item.Name == "OtherConfig")
                        {
                            var FatherTags = item;
                            foreach (System.Xml.XmlElement Tags in FatherTags)
                            {
                                OtherConfig data = new OtherConfig();
                                data.kind = int.Parse(Tags.GetAttribute("kind"));
                                data.name = Tags.GetAttribute("name");
                                data.content = Tags.GetAttribute("content");
                                // Same first-wins rule as musicConfig for duplicate kinds.
                                if (!GameData.otherConfig.ContainsKey(data.kind))
                                {
                                    GameData.otherConfig.Add(data.kind, data);
                                }
                            }
                        }
                    }
                }

            }
            Debug.Log(1);
        }
    }
}
