/*
 * Sets up the ball game when its module starts and tears it down when the module's data is
 * cleared. OnInit caps the frame rate at 60 and opens the hall UI. It also creates the
 * BallGameManage object that BallInput reaches through this class. OnClearData unloads both ad
 * videos before the base cleanup, then closes every UI.
 */
using Pelvevan.Core;
using Pelvevan.Main;
using UnityEngine;
using PrireLor.UI;
using XAsset;
namespace Pelvevan.BallColliderBall
{
    public class GameMainBall : GameMainC
    {
        [HideInInspector]
        public Assets Assets;
        public UIMgr WinMgr;
        public override string Key
        {
            get { return BallConst.key; }
        }

        [HideInInspector]
        public BallGameManage ballGameManage;

        protected override void OnInit()
        {
            Application.targetFrameRate = 60;
            base.OnInit();
            Assets = FenraTra.Instance.GameCenter.Assets;
            WinMgr = new UIMgr(Assets);
            WinMgr.CreateUIByPath(BallConst.UIBallHall, true);

            var managerObj = new GameObject("BallGameManage");
            ballGameManage = managerObj.AddComponent<BallGameManage>();
            ballGameManage.Init(this);
            ballGameManage.playerPrefsManage.Init();
        }

        protected override void OnClearData()
        {
            ballGameManage.aDInterstitialVideo.Unload();
            ballGameManage.aDRewardedVideo.Unload();

            base.OnClearData();
            WinMgr.CloseAll(true);
        }
    }
}
