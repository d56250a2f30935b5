namespace Pelvevan.Core
{
    using Pelvevan.Main;
    using MiniShuttlecock;
    using UnityEngine;
    /// <summary>
    /// 羽毛球小游戏入口
    /// 避免影响其他游戏模块
    /// </summary>
    public class GameMainShuttlecock: GameMainC
    {
        public override string Key => "Shuttlecock";
        public XAsset.Assets Assets ;
       
        public PrireLor.UI.UIMgr WinMgr { get; set; }
        MiniShuttleGameMgr mgr;
        /// <summary>
        /// The shared asset loader is reused when FenraTra exists. Otherwise this game creates its
        /// own and can run alone.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            if (FenraTra.Instance)
            {
                Assets = FenraTra.Instance.GameCenter.Assets;
            }else
            {
                Assets = new XAsset.Assets();
            }
            // WinMgr is built after Assets is chosen, so it loads through the same loader.
            WinMgr = new PrireLor.UI.UIMgr(Assets);
            mgr = MiniShuttleGameMgr.Instance;
            // The manager gets its GameMain before the config loads.
            mgr.GameMain = this;
            ShuttleConfigMgr.LoadConfig();
        }

        protected override void OnClearData()
        {
            base.OnClearData();
            // Closes every open window when the game's data is cleared.
            WinMgr.CloseAll(true);
        }
    }
}
