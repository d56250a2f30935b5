/*
 * Stores the player's persistent state in PlayerPrefs: selected person, car and tail skins, owned
 * skins, settings toggles, counters, balancing force and gold. Each selection is a single name
 * with a default. Ownership is kept per category as one string of names, each followed by '|'.
 * AddOwnObj appends to these strings, GetExist searches all three, and GetOwnSupremeLevel maps the
 * names back to shop levels through ShopInfo.sprite.name. Init seeds first-run data once. Some
 * setters have side effects: GameStartNum can reset trial skins, and the win and loss streak
 * setters rewrite the balancing force.
 */
using System;
using UnityEngine;
using Pelvevan.Main;

namespace Pelvevan.BallColliderBall
{
    /// <summary>
    /// 玩家持久化管理
    /// </summary>
    public class BallPlayerPrefsManage : MonoBehaviour
    {
        /// <summary>
        /// Current selections fall back to fixed default names when the key is absent; Init
        /// overwrites them with the first shop item's sprite name on first run.
        /// </summary>
        private string nowPerson
        {
            get { return PlayerPrefs.GetString("nowPerson", "xiongMao"); }
            set { PlayerPrefs.SetString("nowPerson", value); }
        }

        private string nowCar
        {
            get { return PlayerPrefs.GetString("nowCar", "CarLevel1"); }
            set { PlayerPrefs.SetString("nowCar", value); }
        }

        private string nowTail
        {
            get { return PlayerPrefs.GetString("nowTail", "TwLevel1"); }
            set { PlayerPrefs.SetString("nowTail", value); }
        }

        /// <summary>
        /// Owned lists read as an empty string until something is added.
        /// </summary>
        private string ownPerson
        {
            get { return PlayerPrefs.GetString("ownPerson"); }
            set
            {
                PlayerPrefs.SetString("ownPerson", value);
            }
        }
        private string ownCar
        {
            get { return PlayerPrefs.GetString("ownCar"); }
            set
            {
                PlayerPrefs.SetString("ownCar", value);
            }
        }
        private string ownTail
        {
            get { return PlayerPrefs.GetString("ownTail"); }
            set
            {
                PlayerPrefs.SetString("ownTail", value);
            }
        }

        /// <summary>
        /// Stores the name without checking ownership; the GameStartNum setter is what later
        /// reverts a selection that is not owned.
        /// </summary>
        public void SetNowObj(SkinSelectEnum skinSelectEnum, string nowName)
        {
            switch (skinSelectEnum)
            {
                case SkinSelectEnum.Person:
                    nowPerson = nowName;
                    break;
                case SkinSelectEnum.Car:
                    nowCar = nowName;
                    break;
                case SkinSelectEnum.Tail:
                    nowTail = nowName;
                    break;
            }
        }

        /// <summary>
        /// Returns an empty string for a value not matched by the switch.
        /// </summary>
        public string GetNowObj(SkinSelectEnum skinSelectEnum)
        {
            string result = string.Empty;
            switch (skinSelectEnum)
            {
                case SkinSelectEnum.Person:
                    result = nowPerson;
                    break;
                case SkinSelectEnum.Car:
                    result = nowCar;
                    break;
                case SkinSelectEnum.Tail:
                    result = nowTail;
                    break;
            }
            return result;
        }

        public string GetOwnObj(SkinSelectEnum skinSelectEnum)
        {
            string result = string.Empty;
            switch (skinSelectEnum)
            {
                case SkinSelectEnum.Person:
                    result = ownPerson;
                    break;
                case SkinSelectEnum.Car:
                    result = ownCar;
                    break;
                case SkinSelectEnum.Tail:
                    result = ownTail;
                    break;
            }
            return result;
        }


        /// <summary>
        /// Appends the name plus '|', so "" becomes "a|" and then "a|b|"; a name that is already
        /// present is appended again.
        /// </summary>
        public void AddOwnObj(SkinSelectEnum skinSelectEnum, string newName)
        {
            switch (skinSelectEnum)
            {
                case SkinSelectEnum.Person:
                    ownPerson = ownPerson + newName + "|";
                    break;
                case SkinSelectEnum.Car:
                    ownCar = ownCar + newName + "|";
                    break;
                case SkinSelectEnum.Tail:
                    ownTail = ownTail + newName + "|";
                    break;

            }
        }

        /// <summary>
        /// The three strings can be joined directly because each stored name already ends with '|',
        /// which keeps names from running together across categories.
        /// </summary>
        public bool GetExist(string name)
        {
            string total = ownPerson + ownCar + ownTail;
            string[] array = total.Split('|');
            foreach (string x in array)
            {
                if (x == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks every owned name against every item in the category's shop tiers and keeps the
        /// highest matching ShopInfo.level. With owned "a|b|", where a is level 1 and b is level 3,
        /// it returns 3. It returns -1 when nothing matches.
        /// </summary>
        public int GetOwnSupremeLevel(SkinSelectEnum skinSelectEnum)
        {
            int maxLevel = -1;
            string[] array=null;
            ShopInfoLevel[] shopInfoLevels = null;
            switch (skinSelectEnum)
            {
                case SkinSelectEnum.Person:
                    array = ownPerson.Split('|');
                    shopInfoLevels = ballGameManage.ballData.PersonShopInfos;
                    break;
                case SkinSelectEnum.Car:
                    array = ownCar.Split('|');
                    shopInfoLevels = ballGameManage.ballData.CarShopInfos;
                    break;
                case SkinSelectEnum.Tail:
                    array = ownTail.Split('|');
                    shopInfoLevels = ballGameManage.ballData.TailShopInfos;
                    break;
            }
            foreach (var one in array)
            {
                foreach (var sl in shopInfoLevels)
                {
                    foreach (var shopInfo in sl.shopInfos)
                    {
                        if (shopInfo.sprite.name==one && shopInfo.level >= maxLevel)
                        {
                            maxLevel = shopInfo.level;
                        }
                    }
                }
            }
            return maxLevel;
        }

        public int GameStartNum
        {
            get { return PlayerPrefs.GetInt("GameStartNum"); }
            set
            {
                PlayerPrefs.SetInt("GameStartNum", value);
                // Each trial counter resets its selection only when GameStartNum is set to exactly
                // that counter's value and the selected item is not owned. For example, with
                // TryCarNum at 5, setting 5 while nowCar is unowned reverts it to the first car in
                // the shop.
                if (value==TryPersonNum && !GetExist(nowPerson))
                {
                    nowPerson = ballGameManage.ballData.PersonShopInfos[0].shopInfos[0].sprite.name;
                }
                if (value == TryCarNum && !GetExist(nowCar))
                {
                    nowCar = ballGameManage.ballData.CarShopInfos[0].shopInfos[0].sprite.name;
                }
                if (value == TryTailNum && !GetExist(nowTail))
                {
                    nowTail = ballGameManage.ballData.TailShopInfos[0].shopInfos[0].sprite.name;
                }
            }
        }
        /// <summary>
        /// Trial counters read 0 until written.
        /// </summary>
        public int TryPersonNum
        {
            get
            {
                return PlayerPrefs.GetInt("TryPersonNum");
            }
            set { PlayerPrefs.SetInt("TryPersonNum", value); }
        }

        public int TryCarNum
        {
            get
            {
                return PlayerPrefs.GetInt("TryCarNum");
            }
            set { PlayerPrefs.SetInt("TryCarNum", value); }
        }
        public int TryTailNum
        {
            get
            {
                return PlayerPrefs.GetInt("TryTailNum");
            }
            set { PlayerPrefs.SetInt("TryTailNum", value); }
        }
        /// <summary>
        /// Keeps one counter per key, stored under "videoClick" plus the key; keys never written
        /// read 0.
        /// </summary>
        public int GetVideoClickNum(string key)
        {
            return PlayerPrefs.GetInt("videoClick" + key);
        }
        public void SetVideoClickNum(string key,int num)
        {
             PlayerPrefs.SetInt("videoClick" + key,num);
        }



        /// <summary>
        /// Toggles are stored as bool.ToString text and read back by comparing with "True"; shake,
        /// sound and bgm default to on, and isStartOver defaults to off.
        /// </summary>
        public bool isOnShake
        {
            get { return PlayerPrefs.GetString("isOnShake", "True") == "True"; }
            set { PlayerPrefs.SetString("isOnShake", value.ToString()); }
        }
        public bool isOnSound
        {
            get { return PlayerPrefs.GetString("isOnSound", "True") == "True"; }
            set { PlayerPrefs.SetString("isOnSound", value.ToString()); }
        }

        public bool isOnBgm
        {
            get { return PlayerPrefs.GetString("isOnBgm", "True") == "True"; }
            set { PlayerPrefs.SetString("isOnBgm", value.ToString()); }
        }
       
        public bool isStartOver
        {
            get { return PlayerPrefs.GetString("isStartOver") == "True"; }
            set { PlayerPrefs.SetString("isStartOver", value.ToString()); }
        }

        public int gamesNumber
        {
            get { return PlayerPrefs.GetInt("GamesNumber"); }
            set { PlayerPrefs.SetInt("GamesNumber", value); }
        }

        /// <summary>
        /// 平衡力
        /// </summary>
        public int playerAdditionalForce
        {
            get { return PlayerPrefs.GetInt("PlayerAdditionalForce"); }
            set
            {
                // Clamped from above only: 14 is saved as 10, while negative values pass through
                // unchanged.
                value = value <= 10 ? value : 10;
                PlayerPrefs.SetInt("PlayerAdditionalForce",value);
            }
        }
        /// <summary>
        /// 连胜次数
        /// </summary>
        public int continuousWin
        {
            get { return PlayerPrefs.GetInt("ContinuousWin"); }
            set
            {
                // Only the exact values matter: reaching a 5-win streak sets the force to 0, and a
                // 3-loss streak (below) sets it to 5; any other value leaves the force alone.
                if (value == 5)
                    playerAdditionalForce = 0;

                PlayerPrefs.SetInt("ContinuousWin", value);
            }
        }
        /// <summary>
        /// 连输次数
        /// </summary>
        public int continuousLose
        {
            get { return PlayerPrefs.GetInt("ContinuousLose"); }
            set
            {
                if (value == 3)
                    playerAdditionalForce = 5;

                PlayerPrefs.SetInt("ContinuousLose", value);
            }
        }

        #region 金币相关
        public int Gold
        {
            get { return PlayerPrefs.GetInt("ballGold"); }
            set { PlayerPrefs.SetInt("ballGold",value); }
        }

        public BallGameManage ballGameManage
        {
            get
            {
                return FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage;
            }
        }

        #endregion
        public void Init()
        {
            // First-run setup is skipped once the isStartOver key exists, and this block writes
            // that key, so it runs once for a given set of prefs.
            if (!PlayerPrefs.HasKey("isStartOver"))
            {
                // player_Force is truncated to int and then clamped to at most 10 by the setter;
                // for example, 10.7 becomes 10.
                playerAdditionalForce =(int)ballGameManage.ballData.player_Force;
                PlayerPrefs.SetInt("width", Screen.width);
                PlayerPrefs.SetInt("height", Screen.height);
                isStartOver = true;
                ShopInfoLevel[] persons = ballGameManage.ballData.PersonShopInfos;
                ShopInfoLevel[] cars = ballGameManage.ballData.CarShopInfos;
                ShopInfoLevel[] tails = ballGameManage.ballData.TailShopInfos;
                // Each shop array needs at least one tier with at least one item, or these index
                // reads throw.
                nowPerson = persons[0].shopInfos[0].sprite.name;
                nowCar =cars[0].shopInfos[0].sprite.name;
                nowTail =tails[0].shopInfos[0].sprite.name;
                // Grants every item marked Free in every tier of a category. The owned strings are
                // empty on first run, so each free item appears once unless the asset lists it
                // twice.
                Action<ShopInfoLevel[], SkinSelectEnum> setFreeObj = (ShopInfoLevel[] shopInfoLevelArray,SkinSelectEnum skinSelectEnum) => {
                    foreach (var shopInfoLevel in shopInfoLevelArray)
                    {
                        foreach (var shopInfo in shopInfoLevel.shopInfos)
                        {
                            if (shopInfo.buyEnum == ShopInfo.BuyEnum.Free)
                            {
                                AddOwnObj(skinSelectEnum,shopInfo.sprite.name);
                            }
                        }
                    }
                };
                setFreeObj(persons,SkinSelectEnum.Person);
                setFreeObj(cars, SkinSelectEnum.Car);
                setFreeObj(tails, SkinSelectEnum.Tail);

                // Gold starts at 0 only on this first run; later calls leave the stored amount
                // untouched.
                Gold = 0;
            }
        }
    }
}
