/*
 * Holds match and shop tuning values as a ScriptableObject asset, which BallGameManage.ballData
 * loads once and caches. Other classes read its fields directly. BallPlayerPrefsManage uses the
 * shop arrays to seed owned skins and to rank them. The map property picks which child of
 * BallGameScene.sceneObjs becomes the active level. map is recomputed and re-randomised on every
 * read, so a caller that needs one stable index must store it, as BallGameScene.InitChangjing does
 * in mapSub.
 */
using System.Collections.Generic;
using UnityEngine;
using Pelvevan.Main;
namespace Pelvevan.BallColliderBall
{
    [CreateAssetMenu]
    public class BallData : ScriptableObject
    {
        [Header("玩家数")]
        public int chairsNumber;

        [Header("游戏时间")]
        public int gameTime;

        [Header("是否锁定Map地图，如果不锁定就随机")]
        [SerializeField]
        private bool isLockMap;
        [SerializeField]
        private int _map;
        [Header("复活币")]
        public int resurgenceNum;

        [Header("最大的scale,杀多少人也不会超过这个值")]
        public float ballMaxScale = 1.63f;

        [Header("每次杀人增长的Scale")]
        public float killRiseScale = 0.06f;
        /// <summary>
        ///  广告时间
        /// </summary>
        [Header("广告冷却时间---分钟")]
        public float adLatencyTime = 1;

        [Header("移动速度")]
        public float moveSpeed = 17.5f;

        [Header("主角额外给对方的力")]
        public float player_Force = 10;

        [Header("不同角度反弹对手的力")]
        public float angle_0_10_Force = 20;
        public float angle_10_30_Force = 18;
        public float angle_30_60_Force = 16;
        public float angle_60_90_Force = 14;
        public float angle_90_140_Force = 12;
        public float angle_140_180_Force = 10;

        [Header("撞到屁股后额外受到的力")]
        public float angle_Excess_Force = 15;
        [Header("不同等级撞击力的大小")]
        public float[] disparityForce;
        [Header("重力大小")]
        public float gravity = 30;
        [Header("人物商店配置")]
        public ShopInfoLevel[] PersonShopInfos;
        [Header("车商店配置")]
        public ShopInfoLevel[] CarShopInfos;
        [Header("拖尾商店配置")]
        public ShopInfoLevel[] TailShopInfos;

        [Header("杀死一个人获得金币数")]
        public int killGold;

        [Header("排名金币")]
        public List<int> rankingGold;
        public int map
        {
            get
            {
                // The scene lookup runs even when the map is locked, so a BallGameScene must be
                // findable in the loaded scene whenever map is read.
                BallGameManage ballGameManage = FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage;
                int number = ballGameManage.gameScene.sceneObjs.Length;
                if (isLockMap)
                {
                    return _map;
                }
                else
                {
                    // Early games draw from fixed lists: games 0 to 3 pick among indices 2, 5 and
                    // 6, and game 4 picks among 3, 4 and 7.
                    if (ballGameManage.playerPrefsManage.gamesNumber <= 3)
                    {
                        int[] array = new int[] { 2, 5, 6 };
                        return array[Random.Range(0, array.Length)];
                    }
                    else if (ballGameManage.playerPrefsManage.gamesNumber == 4)
                    {
                        int[] array = new int[] { 3, 4, 7 };
                        return array[Random.Range(0, array.Length)];
                    }
                    else
                    {
                        // Integer Random.Range excludes its upper bound, so with 10 scene objects
                        // this returns 2 to 9; indices 0 and 1 are never chosen on this path.
                        return Random.Range(2, number);
                    }
                }
            }
        }
    
    }
    /// <summary>
    /// Groups shop items under a level; BallPlayerPrefsManage walks every tier and every item when
    /// it seeds free items and looks for the highest owned level.
    /// </summary>
    [System.Serializable]
    public class ShopInfoLevel
    {
        public int level;
        public List<ShopInfo> shopInfos;
    }
    [System.Serializable]
    public class ShopInfo
    {
        public BuyEnum buyEnum;
        public enum BuyEnum
        {
            Free,
            Gold,
            Video,
        }
        /// <summary>
        /// sprite.name serves as the item's identifier: it is the text BallPlayerPrefsManage stores
        /// in the current-selection and owned-skin strings.
        /// </summary>
        public Sprite sprite;
        public GameObject obj;
        public int gold;
        public int videoNumber;
        /// <summary>
        /// GetOwnSupremeLevel compares this per-item level, not ShopInfoLevel.level.
        /// </summary>
        public int level;



    }
}
