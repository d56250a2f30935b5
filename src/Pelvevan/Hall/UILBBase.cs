/*
 * Base for hall panels that slide in when enabled and slide out before closing. Awake wires the
 * optional close button to the close animation, gets the hall object from the data center and
 * looks up the optional Down, Mid and Up children. OnEnable plays the open tween, and the close
 * tween calls Close only when it completes. The tween times and easing are read from the hall's
 * setting data, so mainHall must be set by Awake before any animation runs.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using PrireLor.UI;

namespace Pelvevan.Hall
{
    public class UILBBase : UIBase
    {

        public Button closeButton;
        protected GameMainHall mainHall;
        public override UIType UIType { get { return UIType.SceneUI; } }

        public override int CloseType { get { return 1; } }

        private RectTransform midRect;
        private RectTransform downRect;
        private RectTransform upRect;
        private RectTransform thisRect;

        /// <summary>
        /// These getters read the hall settings on every call rather than caching them, so they
        /// depend on mainHall having been fetched in Awake.
        /// </summary>
        private float openTime { get { return mainHall.HallSettingData.openTime;} }
        private Ease openEase { get { return mainHall.HallSettingData.openEase; } }
        private float closeTime { get { return mainHall.HallSettingData.closeTime; } }
        private Ease closeEase { get { return mainHall.HallSettingData.closeEase; } }
        protected virtual void Awake()
        {
            if (closeButton)
            {
                closeButton.onClick.AddListener(OnCloseBtnClick);
            }
            mainHall = Pelvevan.Main.FenraTra.Instance.DataCenter.Get<GameMainHall>("Hall");
            thisRect = GetComponent<RectTransform>();
            // The null-conditional leaves downRect null when there is no child named "Down", and
            // the WindowUI branches then skip their animation.
            downRect = transform.Find("Down")?.GetComponent<RectTransform>();
            midRect = transform.Find("Mid")?.GetComponent<RectTransform>();
            upRect = transform.Find("Up")?.GetComponent<RectTransform>();
        }

        protected virtual void OnEnable()
        {
            DoOpenUIAnimation();
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnCloseBtnClick()
        {
            DoCloseUIAnimation();
        }

        private void OnAnimationPlayFinished()
        {
            Close();
        }

        private void DoOpenUIAnimation()
        {
            switch (UIType)
            {
                case UIType.SceneUI:
                    // The zero-duration tween snaps the panel to x = 300 first, so the slide
                    // always runs from 300 to 0, even after a close left it at -1000.
                    thisRect.DOAnchorPosX(300, 0);
                    thisRect.DOAnchorPosX(0, openTime).SetEase(openEase);
                    break;
                case UIType.WindowUI:
                    if(downRect != null)
                    {
                        // The bottom part snaps 100 units down and then rises back to 0.
                        downRect.DOAnchorPosY(-100, 0);
                        downRect.DOAnchorPosY(0, openTime).SetEase(openEase);
                    }
                    break;
            }
        }

        public void DoCloseUIAnimation()
        {
            switch (UIType)
            {
                case UIType.SceneUI:
                    // The panel slides left to x = -1000, and Close runs only from OnComplete, so
                    // it stays visible until the slide finishes.
                    thisRect.DOAnchorPosX(-1000, closeTime).SetEase(closeEase).OnComplete(OnAnimationPlayFinished);
                    break;
                case UIType.WindowUI:
                    if (downRect != null)
                    {
                        downRect.DOAnchorPosY(-100, closeTime).SetEase(closeEase).OnComplete(OnAnimationPlayFinished);
                    }
                    break;
            }
        }

    }
}
