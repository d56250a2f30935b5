using Pelvevan.Core;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pelvevan.Hall  {
    /// <summary>
    /// 大厅游戏设置
    /// </summary>
    [CreateAssetMenu(fileName = "HallSetting", menuName = "Pelvevan/Hall/HallSetting")]
    public class HallSettingData : ScriptableObject {
        /// <summary>
        /// 开始动画时间
        /// </summary>
        [Header("界面开始时间")]
        public float openTime;
        /// <summary>
        /// 关闭动画时间
        /// </summary>
        [Header("界面关闭时间")]
        public float closeTime;

        /// <summary>
        /// 游戏黑名单
        /// </summary>
        [Header("小游戏")]
        public List<string> BlackPaths;
        /// <summary>
        /// 开启动画线性函数
        /// </summary>
        [Header("界面线性函数")]
        public DG.Tweening.Ease openEase = DG.Tweening.Ease.Linear;
        /// <summary>
        /// 关闭动画线性函数
        /// </summary>
        [Header("界面关闭函数")]
        public DG.Tweening.Ease closeEase = DG.Tweening.Ease.Linear;

        /// <summary>
        /// 游戏项列表信息
        /// </summary>
        public List<GameItemSetting> gameItemSettings = new();

        /// <summary>
        /// 自动添加游戏设置
        /// </summary>
        public void AutoGameItemSetting(GameSetting gameSetting, string gameName) {
            // A blacklisted game is skipped entirely, so an entry it already has is neither
            // updated nor removed. Find returns the matched string, so a null gameName never
            // counts as blacklisted.
            if (BlackPaths != null && BlackPaths.Find(x => x == gameName) != null) {
                return;
            }
            // Entries are keyed by folderName; the gameName argument is compared as a folder name,
            // and only the first match is updated.
            var item = gameItemSettings.Find(x => x.folderName == gameName);
            if (item != null) {
                // Only the orientation is refreshed, so a hand-set name, picture and hot flag
                // survive re-runs.
                item.screenOrientation = gameSetting.ScreenOrientation;
            } else {
                // The new entry starts with no display name or picture and is not hot.
                item = new GameItemSetting(gameName, gameSetting.ScreenOrientation);
                gameItemSettings.Add(item);
            }
        }
    }

    /// <summary>
    /// 游戏设置项
    /// </summary>
    [Serializable]
    public class GameItemSetting {
        /// <summary>
        /// 文件夹名称
        /// </summary>
        public string folderName;
        /// <summary>
        /// 游戏名称， 由于hardgame 的文件夹名称是不可变的
        /// </summary>
        public string gameName;
        /// <summary>
        /// 屏幕方向
        /// </summary>
        public GameSetting.ScreenOrientationEx screenOrientation;
        /// <summary>
        /// 游戏图片地址
        /// </summary>
        public string spritePath;

        /// <summary>
        /// 是否是热游
        /// </summary>
        public bool isHotGame;

        public GameItemSetting(string folderName, GameSetting.ScreenOrientationEx screenOrientation) {
            this.folderName = folderName;
            this.screenOrientation = screenOrientation;
        }
    }
}
