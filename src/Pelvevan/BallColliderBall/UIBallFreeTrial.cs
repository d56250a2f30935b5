/*
 * A popup that grants a temporary skin trial in exchange for watching a rewarded video ad. Start
 * places a copy of the shadow prefab behind the popup and wires the close and trial buttons. The
 * trial button logs a click, points the shared ad object's result callback at CanRecive and plays
 * the ad. Only a successful result grants the trial, records the ad time, stores the selected
 * sprite name as the current item, refreshes the lobby preview and closes the popup together with
 * its shadow.
 */
using Pelvevan.DataNet;
using Pelvevan.Main;
using UnityEngine;
using UnityEngine.UI;
using PrireLor.AD;
using PrireLor.UI;

namespace Pelvevan.BallColliderBall
{
    public class UiBallFreeTrial : UIBase
    {
        [SerializeField]
        Button freeTrialButton, closeButton;
        /// <summary>
        /// 遮挡的图片的prefab体
        /// </summary>
        [SerializeField]
        GameObject shadowimgObj;
        public Image image;
        public SkinSelectEnum skinSelectEnum;
        public override UIType UIType { get { return UIType.TopUI; } }

        public BallGameManage ballGameManage { get { return FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage; } }

        private void Start()
        {
            GameObject obj = GetComponentInParent<Canvas>().gameObject;
            // The field is overwritten with the spawned instance, so later Destroy calls remove
            // the copy rather than the prefab asset.
            shadowimgObj = Instantiate(shadowimgObj, obj.transform);
            // Sibling index 0 is drawn first, so the shadow sits behind every other child of the
            // canvas, including this popup.
            shadowimgObj.transform.SetSiblingIndex(0);

            closeButton.onClick.AddListener(() =>
            {
                Close();
                Destroy(shadowimgObj);
            });
            freeTrialButton.onClick.AddListener(OnFreeTrial);
        }

        void OnFreeTrial()
        {
            SendMessage();
            // Assignment replaces any callback left on the shared ad object by another screen, so
            // only this popup reacts to the result.
            ballGameManage.aDRewardedVideo.OnResult = CanRecive;
            ballGameManage.aDRewardedVideo.Play();
        }

        void SendMessage()
        {
            FenraTra.Instance.DataNetMgr.Send(new ButtonClick() { ButtonID = BallConst.ButtonID_220001 });
        }

        void CanRecive(ADBase.Result result)
        {
            // Any other result leaves the popup and its shadow open so the player can retry or
            // close.
            if (result == ADBase.Result.Success)
            {
                var mgr = ballGameManage.playerPrefsManage;
                ballGameManage.adCoolingTime = System.DateTime.Now;
                switch (skinSelectEnum)
                {
                    case SkinSelectEnum.Person:
                        // The trial counter is set relative to the games played so far, e.g.
                        // GameStartNum 5 gives TryPersonNum 8.
                        mgr.TryPersonNum = mgr.GameStartNum + 3;
                        break;
                    case SkinSelectEnum.Car:
                        mgr.TryCarNum = mgr.GameStartNum + 3;
                        break;
                    case SkinSelectEnum.Tail:
                        mgr.TryTailNum = mgr.GameStartNum + 3;
                        break;
                    default:
                        break;
                }
                // The sprite name is the key that UIBallHall.SelectObj later matches against shop
                // items to rebuild the preview.
                mgr.SetNowObj(skinSelectEnum, image.sprite.name);
                var ui = FindObjectOfType<UIBallHall>();
                ui.UpdateModel();
                Close();
                Destroy(shadowimgObj);
            }
        }
    }
}
