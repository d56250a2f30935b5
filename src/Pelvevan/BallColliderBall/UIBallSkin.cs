/*
 * Skin shop popup that shows the current gold and, on close, refreshes the lobby preview through
 * uiBallHall when the lobby has set it.
 */
using Pelvevan.Main;
using UnityEngine;
using UnityEngine.UI;
using PrireLor.UI;

namespace Pelvevan.BallColliderBall
{
    public class UIBallSkin : UIBase
    {
        [SerializeField]
        private Button closeBtn;
        [SerializeField]
        private Text goldText;

        public UIBallHall uiBallHall;

        public override UIType UIType { get { return UIType.TopUI; } }

        BallGameManage ballGameManage { get { return FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage; } }

        void Start()
        {
            InitBtn();
            UpdateGoldText();
        }

        void InitBtn()
        {
            closeBtn.onClick.AddListener(OnCloseBtn);
        }

        public void UpdateGoldText()
        {
            // Gold is read fresh each call, so callers must call this again after a purchase to
            // keep the text current.
            var gold = ballGameManage.playerPrefsManage.Gold;
            goldText.text = gold.ToString();
        }

        void OnCloseBtn()
        {
            if (uiBallHall != null)
            {
                uiBallHall.UpdateModel();
            }
            Close();
        }
    }
}
