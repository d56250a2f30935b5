/*
 * Shows the end-of-round result for the local player, read in Start from selfBallInput.dataSystem.
 * The screen shows a trophy for ranks 1 to 3 or digit sprites for other ranks, plus the death
 * message, kills and gold earned. Continue credits the earned gold, may show an interstitial ad,
 * tears down the game scene and opens the hall, then may offer a free trial skin. The video button
 * plays a rewarded ad and, on success, triples the gold and runs the same continue path. Both ad
 * callbacks stamp adCoolingTime, which spaces out the interstitials.
 */
using Pelvevan.DataNet;
using Pelvevan.Main;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PrireLor.AD;
using PrireLor.UI;

namespace Pelvevan.BallColliderBall
{
    public class UIBallFinish : UIBase
    {
        public override UIType UIType => UIType.TopUI;

        [SerializeField]
        private Image noImage;
        [SerializeField]
        private GameObject rankingNumImage;
        [SerializeField]
        private Image trophyImage;
        //本局获得的金币数
        [SerializeField]
        private Text goldNumText;
        [SerializeField]
        private Text killNumText;
        //恭喜获胜或者被击杀
        [SerializeField]
        private Text text;
        [SerializeField]
        private Button continueButton;
        [SerializeField]
        private Button videoButton;
        //奖杯图片
        [SerializeField]
        private List<Sprite> trophySprites;
        [SerializeField]
        private List<Sprite> numSprites;
        [SerializeField]
        private GameObject lineObj;

        /// <summary>
        /// Result data of the local player. It is set in Start and read by every Init method and by
        /// the continue path.
        /// </summary>
        private BallDataSystem ballDataSystem;

        private BallGameManage ballGameManage
        {
            get
            {
                return FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage;
            }
        }

        private void Start()
        {
            ballDataSystem = ballGameManage.selfBallInput.dataSystem;
            InitTrophyImage();
            InitText();
            InitkillNumText();
            InitBackButton();
            InitGoldNumText();
        }

        private void InitTrophyImage()
        {
            Sprite sprite = null;

            // Ranks 1, 2 and 3 map to trophySprites 0, 1 and 2. Any other rank, including 0, falls
            // through to the digit display.
            switch (ballDataSystem.ranking)
            {
                case 1:
                    sprite = trophySprites[0];
                    break;
                case 2:
                    sprite = trophySprites[1];
                    break;
                case 3:
                    sprite = trophySprites[2];
                    break;
                default:
                    break;
            }
            if (sprite != null)
            {
                trophyImage.sprite = sprite;
                trophyImage.gameObject.SetActive(true);
            }
            else
            {
                InitRankingNumImage();
                lineObj.SetActive(true);
            }
        }

        private void InitText()
        {
            // A loser with a null killer died on its own; a winner shows nothing.
            if (ballDataSystem.murdererName == null && ballDataSystem.ranking != 1)
            {
                text.text = "Suicide";
            }
            else
            {
                if (ballDataSystem.ranking == 1)
                {
                    text.text = string.Empty;
                }
                else
                {
                    text.text = string.Format("Killed by {0}", ballDataSystem.murdererName);
                }

            }
        }

        private void InitGoldNumText()
        {
            goldNumText.text = string.Format("X{0}", ballDataSystem.addGoldNum);
        }

        private void InitkillNumText()
        {
            killNumText.text = ballDataSystem.killNum.ToString();
        }

        private void InitRankingNumImage()
        {
            // Passing true includes inactive children, so digit images hidden in the prefab are
            // found. The first two in hierarchy order serve as tens and units.
            Image[] images = rankingNumImage.GetComponentsInChildren<Image>(true);
            // Ranks under 10 use one digit image, so rank 7 shows numSprites[7]. Rank 12 gives num
            // 1 and num2 2 and shows both images.
            int num = ballDataSystem.ranking / 10;
            if (num < 1)
            {
                images[0].sprite = numSprites[ballDataSystem.ranking];
                images[0].gameObject.SetActive(true);
            }
            else
            {
                int num2 = ballDataSystem.ranking % 10;
                images[0].sprite = numSprites[num];
                images[1].sprite = numSprites[num2];
                images[0].gameObject.SetActive(true);
                images[1].gameObject.SetActive(true);
            }
            rankingNumImage.gameObject.SetActive(true);
            noImage.gameObject.SetActive(true);
        }

        private void InitBackButton()
        {
            continueButton.onClick.AddListener(OnContinueButton);
            videoButton.onClick.AddListener(OnVideoButton);
            // The video button appears only if a rewarded ad is ready when the screen starts.
            videoButton.gameObject.SetActive(ballGameManage.aDRewardedVideo.CanPlay);
        }

        private void OnTryAgainButton()
        {
            GameObject gameObject = ballGameManage.gameMainBall.WinMgr.CreateUIByPath(BallConst.UIBallSkin, true);
            UIBallSkin UiBallSkin = gameObject.GetComponent<UIBallSkin>();
        }

        /// <summary>
        /// An interstitial plays only when it is ready and at least adLatencyTime minutes have
        /// passed since the last ad. With adLatencyTime 3, an ad stamped 2 minutes ago means no
        /// interstitial. The steps after Play do not use the ad's result, so the gold credit, the
        /// scene teardown and the hall happen either way.
        /// </summary>
        private void OnContinueButton()
        {
            //继续游戏，返回主界面
            if ((DateTime.Now - ballGameManage.adCoolingTime).TotalMinutes >= ballGameManage.ballData.adLatencyTime && ballGameManage.aDInterstitialVideo.CanPlay)
            {
                ballGameManage.aDInterstitialVideo.OnResult = VideoRecive;
                ballGameManage.aDInterstitialVideo.Play();
            }

            FenraTra.Instance.DataNetMgr.Send(new ButtonClick() { ButtonID = BallConst.ButtonID_220000 });

            // The round's gold is credited here, once per call. RewardedRecive triples addGoldNum
            // before calling this, so 40 earned becomes 120 credited.
            ballGameManage.playerPrefsManage.Gold += ballDataSystem.addGoldNum;
            // Removes the match scene and the open windows before the hall window is created.
            Destroy(ballGameManage.gameScene.gameObject);
            ballGameManage.gameMainBall.WinMgr.CloseAll(false);
            ballGameManage.gameMainBall.WinMgr.CreateUIByPath(BallConst.UIBallHall, true);

            // Runs after the hall window is created, so any free trial window is created after it.
            InitFreeTrial();
        }

        /// <summary>
        /// Offers a free trial skin only under all of these conditions: the player did not win, a
        /// rewarded ad is ready, the roll is 0, 1 or 2 out of 0 to 9 (three chances in ten), and
        /// the worn skin of each of the three categories is owned.
        /// </summary>
        private void InitFreeTrial()
        {
            if (ballDataSystem.ranking == 1) return;

            if (ballGameManage.aDRewardedVideo.CanPlay == false) return;
            int ran = UnityEngine.Random.Range(0, 10);
            if (ran >= 3) return;

            BallPlayerPrefsManage playerPrefs = ballGameManage.playerPrefsManage;

            if (playerPrefs.GetExist(playerPrefs.GetNowObj(SkinSelectEnum.Person)) == false) return;
            if (playerPrefs.GetExist(playerPrefs.GetNowObj(SkinSelectEnum.Car)) == false) return;
            if (playerPrefs.GetExist(playerPrefs.GetNowObj(SkinSelectEnum.Tail)) == false) return;

            // Candidates from all three categories are pooled and one is picked uniformly. With no
            // candidates, no window opens.
            List<SelectFreeTrialSprite> selectSprites = new List<SelectFreeTrialSprite>();

            List<SelectFreeTrialSprite> personSprites = new List<SelectFreeTrialSprite>();
            ShopInfoLevel[] personInfoLevels = ballGameManage.ballData.PersonShopInfos;
            int supremeLevel = ballGameManage.playerPrefsManage.GetOwnSupremeLevel(SkinSelectEnum.Person);
            SetFreeTrialSprites(personInfoLevels, SkinSelectEnum.Person, supremeLevel, personSprites);

            List<SelectFreeTrialSprite> carSprites = new List<SelectFreeTrialSprite>();
            ShopInfoLevel[] carInfoLevels = ballGameManage.ballData.CarShopInfos;
            int supremeLevel2 = ballGameManage.playerPrefsManage.GetOwnSupremeLevel(SkinSelectEnum.Car);
            SetFreeTrialSprites(carInfoLevels, SkinSelectEnum.Car, supremeLevel2, carSprites);

            List<SelectFreeTrialSprite> tailSprites = new List<SelectFreeTrialSprite>();
            ShopInfoLevel[] tailInfoLevels = ballGameManage.ballData.TailShopInfos;
            int supremeLevel3 = ballGameManage.playerPrefsManage.GetOwnSupremeLevel(SkinSelectEnum.Tail);
            SetFreeTrialSprites(tailInfoLevels, SkinSelectEnum.Tail, supremeLevel3, tailSprites);

            selectSprites.AddRange(personSprites);
            selectSprites.AddRange(carSprites);
            selectSprites.AddRange(tailSprites);
            if (selectSprites.Count != 0)
            {
                int ran2 = UnityEngine.Random.Range(0, selectSprites.Count);
                SelectFreeTrialSprite selectFreeTrialSprite = selectSprites[ran2];
                GameObject gameObject = ballGameManage.gameMainBall.WinMgr.CreateUIByPath(BallConst.UIFreeTrial, true);
                UiBallFreeTrial uiBallFreeTrial = gameObject.GetComponent<UiBallFreeTrial>();
                uiBallFreeTrial.image.sprite = selectFreeTrialSprite.sprite;
                uiBallFreeTrial.skinSelectEnum = selectFreeTrialSprite.skinSelectEnum;
            }
        }
        /// <summary>
        /// Adds each unowned skin of one category that may be offered. When the owned top level is
        /// 3 for person or 4 for car and tail, every unowned skin qualifies; otherwise only skins
        /// exactly one level above it qualify. For example, a car category with owned top level 1
        /// adds the unowned level 2 cars.
        /// </summary>
        private void SetFreeTrialSprites(ShopInfoLevel[] shopInfoLevels, SkinSelectEnum skinSelectEnum, int supremeLevel, List<SelectFreeTrialSprite> selectSprites)
        {
            BallPlayerPrefsManage playerPrefs = ballGameManage.playerPrefsManage;
            // Pairs each chosen shop entry with its category, so the caller knows which category
            // the picked sprite belongs to.
            Action<ShopInfo> action = (shopInfo) =>
            {
                SelectFreeTrialSprite ss = new SelectFreeTrialSprite();
                ss.skinSelectEnum = skinSelectEnum;
                ss.sprite = shopInfo.sprite;
                selectSprites.Add(ss);
            };

            foreach (ShopInfoLevel item in shopInfoLevels)
            {
                List<ShopInfo> shopInfos = item.shopInfos;
                foreach (ShopInfo shopInfo in shopInfos)
                {
                    if (playerPrefs.GetExist(shopInfo.sprite.name) == true) continue;
                    if (skinSelectEnum == SkinSelectEnum.Person)
                    {
                        if (supremeLevel == 3)
                        {
                            action.Invoke(shopInfo);
                        }
                        else if (supremeLevel + 1 == shopInfo.level)
                        {
                            action.Invoke(shopInfo);
                        }
                    }
                    else
                    {
                        if (supremeLevel == 4)
                        {
                            action.Invoke(shopInfo);
                        }
                        else if (supremeLevel + 1 == shopInfo.level)
                        {
                            action.Invoke(shopInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 通过视频模式金币数增加3倍
        /// </summary>
        private void OnVideoButton()
        {
            FenraTra.Instance.DataNetMgr.Send(new ButtonClick() { ButtonID = BallConst.ButtonID_210000 });

            ballGameManage.aDRewardedVideo.OnResult = RewardedRecive;
            ballGameManage.aDRewardedVideo.Play();
        }

        /// <summary>
        /// Result of the interstitial started from the continue path; only a success stamps the
        /// cooldown.
        /// </summary>
        private void VideoRecive(ADBase.Result result)
        {
            if (result == ADBase.Result.Success)
            {
                ballGameManage.adCoolingTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Only a successful rewarded ad triples the gold and leaves the screen; any other result
        /// keeps the screen open.
        /// </summary>
        private void RewardedRecive(ADBase.Result result)
        {
            if (result == ADBase.Result.Success)
            {
                ballGameManage.adCoolingTime = DateTime.Now;
                ballDataSystem.addGoldNum *= 3;
                OnContinueButton();
            }
        }
    }

    /// <summary>
    /// Pairs a free trial candidate sprite with its category for InitFreeTrial.
    /// </summary>
    class SelectFreeTrialSprite
    {
        public Sprite sprite;
        public SkinSelectEnum skinSelectEnum;
    }
}
