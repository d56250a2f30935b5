/*
 * Drives one skin card in the shop grid. SkinInterfaceManage clones the card and calls Init with
 * one of four states, and Init shows the tick, use, gold-price or video-progress elements that
 * state needs. A click runs OnSkinButton, which acts on the current state and then calls Init
 * again to redraw. Using a skin moves the tick from the previously worn card to this one, buying
 * with gold spends the balance and records ownership, and the video state plays a rewarded ad
 * whose result arrives later in VideoRecive. Gold, ownership, worn skins and video counts are all
 * saved through ballGameManage.playerPrefsManage, keyed by the card sprite's name, so skins
 * sharing a sprite name share those records.
 */
using Pelvevan.DataNet;
using Pelvevan.Main;
using PrireLor.AD;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvevan.BallColliderBall
{
    /// <summary>
    /// 皮肤预置体里的信息
    /// </summary>
    public class SkinInfo : MonoBehaviour
    {
        public Image image;
        public Image shadowImage;
        public Image tickImage;
        public GameObject useButton;
        public GameObject goldButton;
        public GameObject videoButton;
        public Button skinButton;
        public Button tryButton;

        /// <summary>
        /// Shop entry this card was built from. OnSkinButton and VideoRecive read its gold,
        /// videoNumber and buyEnum to redraw the card, so Init must set it before any click.
        /// </summary>
        public ShopInfo shopInfo;

        /// <summary>
        /// Current state of the card. Clicks and ad results change it, and so does another card's
        /// OnSkinButton when that card takes over as worn.
        /// </summary>
        private SkinButtonEnum skinButtonEnum;

        /// <summary>
        /// Owning screen, stored by Init. Its nowSkinSelectEnum names the category under which
        /// ownership and the worn skin are saved.
        /// </summary>
        private SkinInterfaceManage skinInterfaceManage;

        /// <summary>
        /// Looked up again through the DataCenter on every access rather than cached.
        /// </summary>
        public BallGameManage ballGameManage
        {
            get
            {
                return FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage;
            }
        }
        // Start is called before the first frame update
        void Start()
        {
            // SkinInterfaceManage calls Init right after instantiation, before Unity runs Start,
            // so the card is already drawn when this listener goes in.
            skinButton.onClick.AddListener(OnSkinButton);
        }

        /// <summary>
        ///初始化试用按钮
        /// </summary>
        private void InitTryButton()
        {
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(SkinButtonEnum skinButtonEnum, SkinInterfaceManage skinInterfaceManage, int gold = 0, int videoNumber = 0, ShopInfo shopInfo = null)
        {
            this.shopInfo = shopInfo;
            this.skinInterfaceManage = skinInterfaceManage;
            this.skinButtonEnum = skinButtonEnum;

            // The tick shows only on the worn card; otherwise Init switches on the elements each
            // state needs, and the Gold and Video cases leave the use button as it was.
            tickImage.gameObject.SetActive(false);
            switch (skinButtonEnum)
            {
                case SkinButtonEnum.Now:
                    tickImage.gameObject.SetActive(true);
                    useButton.SetActive(false);
                    goldButton.SetActive(false);
                    videoButton.SetActive(false);
                    shadowImage.gameObject.SetActive(false);
                    break;
                case SkinButtonEnum.UseButton:
                    useButton.SetActive(true);
                    goldButton.SetActive(false);
                    videoButton.SetActive(false);
                    shadowImage.gameObject.SetActive(false);
                    break;
                case SkinButtonEnum.GoldButton:
                    shadowImage.gameObject.SetActive(true);
                    goldButton.SetActive(true);
                    // Shows the price as plain digits. The GoldButton click later parses this same
                    // text back into the price.
                    goldButton.GetComponentInChildren<Text>().text = Convert.ToString(gold);
                    break;
                case SkinButtonEnum.VideoButton:
                    shadowImage.gameObject.SetActive(true);
                    videoButton.SetActive(true);
                    Text[] texts = videoButton.GetComponentsInChildren<Text>();
                    // Expects at least two Text children under the video button: the first shows
                    // the videos watched so far for this skin, keyed by its sprite's name, the
                    // second the "/total" part, e.g. "2" and "/5".
                    texts[0].text = ballGameManage.playerPrefsManage.GetVideoClickNum(image.sprite.name).ToString();
                    texts[1].text = string.Format("/{0}", videoNumber);
                    break;
            }

            // The try button is hidden in every state.
            tryButton.gameObject.SetActive(false);

        }

        /// <summary>
        /// 皮肤按钮回调
        /// </summary>
        private void OnSkinButton()
        {
            // Each case may change skinButtonEnum, and the Init at the end redraws the card from
            // it. A gold purchase the player cannot afford returns early and skips that redraw.
            switch (skinButtonEnum)
            {
                case SkinButtonEnum.Now:
                    break;
                case SkinButtonEnum.UseButton:
                    // Sibling cards are reached through the parent screen's list, so the
                    // previously worn card can be turned back into a use, gold or video card.
                    List<SkinInfo> skinInfos = GetComponentInParent<SkinInterfaceManage>().skinInfos;
                    for (int i = 0; i < skinInfos.Count; i++)
                    {
                        // Only the first card found in the Now state is reset, since the loop
                        // breaks right after it.
                        if (skinInfos[i].skinButtonEnum != SkinButtonEnum.Now) continue;

                        // A worn skin that is owned becomes usable again. One that is not owned
                        // falls back to the way its shop entry is bought.
                        if (ballGameManage.playerPrefsManage.GetExist(skinInfos[i].image.sprite.name))
                        {
                            skinInfos[i].skinButtonEnum = SkinButtonEnum.UseButton;
                        }
                        else
                        {
                            switch (skinInfos[i].shopInfo.buyEnum)
                            {
                                case ShopInfo.BuyEnum.Gold:
                                    skinInfos[i].skinButtonEnum = SkinButtonEnum.GoldButton;
                                    break;
                                case ShopInfo.BuyEnum.Video:
                                    skinInfos[i].skinButtonEnum = SkinButtonEnum.VideoButton;
                                    break;
                            }
                        }
                        // Redraws the old card here, because only this card's own Init runs at the
                        // end of the method.
                        skinInfos[i].Init(skinInfos[i].skinButtonEnum, skinInfos[i].skinInterfaceManage,
                            skinInfos[i].shopInfo.gold, skinInfos[i].shopInfo.videoNumber, skinInfos[i].shopInfo);

                        break;
                    }

                    // Marks this card as worn and saves its sprite name as the current skin for
                    // the open category.
                    skinButtonEnum = SkinButtonEnum.Now;
                    ballGameManage.playerPrefsManage.SetNowObj(skinInterfaceManage.nowSkinSelectEnum, image.sprite.name);
                    break;
                case SkinButtonEnum.GoldButton:
                    // The price is read back from the text Init wrote, so "150" becomes 150.
                    // int.Parse throws if that text is not a plain integer.
                    string goldString = goldButton.GetComponentInChildren<Text>().text;
                    int gold = int.Parse(goldString);
                    // Not enough gold leaves the balance, the state and the card unchanged.
                    if (gold > ballGameManage.playerPrefsManage.Gold)
                    {
                        return;
                    }
                    ballGameManage.playerPrefsManage.Gold -= gold;
                    skinButtonEnum = SkinButtonEnum.UseButton;
                    // Refreshes the balance shown by the enclosing UIBallSkin screen after the
                    // deduction.
                    GetComponentInParent<UIBallSkin>().UpdateGoldText();
                    ballGameManage.playerPrefsManage.AddOwnObj(skinInterfaceManage.nowSkinSelectEnum, image.sprite.name);
                    // Reports the purchase, with buyOfTry set to true.
                    SendButtonMessage(true);
                    break;
                case SkinButtonEnum.VideoButton:
                    // Only the callback is set here. The state changes, if at all, in VideoRecive
                    // once the ad reports back, and the Init below redraws the unchanged state.
                    ballGameManage.aDRewardedVideo.OnResult = VideoRecive;
                    ballGameManage.aDRewardedVideo.Play();
                    break;
                default:
                    break;
            }

            Init(skinButtonEnum, skinInterfaceManage, shopInfo.gold, shopInfo.videoNumber, shopInfo);
        }

        /// <summary>
        /// Each watched video counts for this skin; at videoNumber the skin is owned, as a bought one is.
        /// </summary>
        private void VideoRecive(ADBase.Result result)
        {
            // A failed or skipped ad changes nothing.
            if (result != ADBase.Result.Success) return;
            // Stamps the time of the last watched ad. UIBallFinish compares this time with
            // adLatencyTime before it shows an interstitial.
            ballGameManage.adCoolingTime = DateTime.Now;
            BallPlayerPrefsManage playerPrefs = ballGameManage.playerPrefsManage;
            // Example: with videoNumber 3 and two views saved, num becomes 3, so the skin is owned
            // and the card switches to the use button. With one view saved, num is 2 and the card
            // only shows "2" and "/3".
            int num = playerPrefs.GetVideoClickNum(image.sprite.name) + 1;
            playerPrefs.SetVideoClickNum(image.sprite.name, num);
            if (num >= shopInfo.videoNumber)
            {
                skinButtonEnum = SkinButtonEnum.UseButton;
                playerPrefs.AddOwnObj(skinInterfaceManage.nowSkinSelectEnum, image.sprite.name);
            }
            Init(skinButtonEnum, skinInterfaceManage, shopInfo.gold, shopInfo.videoNumber, shopInfo);
        }

        /// <summary>
        /// Finds where this card's skin sits in its category's levels and sends a ButtonClick with
        /// the matching ID. For each level, the first constant is used when buyOfTry is false and
        /// the second when it is true; the tail category's level 3 also splits on the position
        /// within the level. A combination with no case keeps buttonID at 0 and still sends it.
        /// </summary>
        private void SendButtonMessage(bool buyOfTry)
        {
            int levelID = 0;
            int sortID = 0;
            int buttonID = 0;
            switch (skinInterfaceManage.nowSkinSelectEnum)
            {
                case SkinSelectEnum.Person:
                    GetLevelIDofSortID(ballGameManage.ballData.PersonShopInfos, ref levelID, ref sortID);
                    switch (levelID)
                    {
                        case 0:
                            buttonID = !buyOfTry ? BallConst.ButtonID_111100 : BallConst.ButtonID_121100;
                            break;
                        case 1:
                            buttonID = !buyOfTry ? BallConst.ButtonID_111200 : BallConst.ButtonID_121200;
                            break;
                        case 2:
                            buttonID = !buyOfTry ? BallConst.ButtonID_111300 : BallConst.ButtonID_121300;
                            break;
                    }

                    break;
                case SkinSelectEnum.Car:
                    GetLevelIDofSortID(ballGameManage.ballData.CarShopInfos, ref levelID, ref sortID);
                    switch (levelID)
                    {
                        case 0:
                            buttonID = !buyOfTry ? BallConst.ButtonID_112100 : BallConst.ButtonID_122100;
                            break;
                        case 1:
                            buttonID = !buyOfTry ? BallConst.ButtonID_112200 : BallConst.ButtonID_122200;
                            break;
                        case 2:
                            buttonID = !buyOfTry ? BallConst.ButtonID_112300 : BallConst.ButtonID_122300;
                            break;
                        case 3:
                            buttonID = !buyOfTry ? BallConst.ButtonID_112400 : BallConst.ButtonID_122400;
                            break;
                    }

                    break;
                case SkinSelectEnum.Tail:
                    GetLevelIDofSortID(ballGameManage.ballData.TailShopInfos, ref levelID, ref sortID);
                    switch (levelID)
                    {
                        case 0:
                            buttonID = !buyOfTry ? BallConst.ButtonID_113100 : BallConst.ButtonID_123100;
                            break;
                        case 1:
                            buttonID = !buyOfTry ? BallConst.ButtonID_113200 : BallConst.ButtonID_123200;
                            break;
                        case 2:
                            buttonID = !buyOfTry ? BallConst.ButtonID_113300 : BallConst.ButtonID_123300;
                            break;
                        case 3:
                            switch (sortID)
                            {
                                case 0:
                                    buttonID = !buyOfTry ? BallConst.ButtonID_113400 : BallConst.ButtonID_123400;
                                    break;
                                case 1:
                                    buttonID = !buyOfTry ? BallConst.ButtonID_113401 : BallConst.ButtonID_123401;
                                    break;
                            }
                            break;
                    }

                    break;
            }
            FenraTra.Instance.DataNetMgr.Send(new ButtonClick() { ButtonID = buttonID });
        }

        /// <summary>
        /// Searches every level in order for the first shop entry whose sprite name equals this
        /// card's, and writes back its level index and its position within that level. With no
        /// match, both values stay as the caller passed them, which SendButtonMessage sets to 0.
        /// </summary>
        private void GetLevelIDofSortID(ShopInfoLevel[] shopInfoLevels, ref int levelID, ref int sortID)
        {
            for (int i = 0; i < shopInfoLevels.Length; i++)
            {
                List<ShopInfo> shopInfos = shopInfoLevels[i].shopInfos;
                for (int j = 0; j < shopInfos.Count; j++)
                {
                    if (shopInfos[j].sprite.name == image.sprite.name)
                    {
                        levelID = i;
                        sortID = j;
                        return;
                    }
                }
            }
        }

    }
}
