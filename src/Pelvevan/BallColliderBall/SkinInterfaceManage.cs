/*
 * Runs the skin shop screen. Three toggles pick the person, car or tail category, and each
 * selection rebuilds the grid of SkinInfo cards from that category's shop levels. Start draws the
 * person category directly and then wires the toggles. Every card gets its state from the saved
 * data before Init, and the cards are kept in skinInfos so that a card can reach its siblings when
 * the worn skin changes. After each rebuild, the content rectangle is resized to fit the grid
 * rows.
 */
using Pelvevan.DataNet;
using Pelvevan.Main;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvevan.BallColliderBall
{
    /// <summary>
    /// 皮肤购买选择界面的一些整体控制
    /// </summary>
    public class SkinInterfaceManage : PrireLor.UI.UIBase
    {
        [SerializeField]
        private Toggle personToggle;
        [SerializeField]
        private Toggle carToggle;
        [SerializeField]
        private Toggle tailToggle;
        [SerializeField]
        private GameObject contentObj;
        /// <summary>
        /// Card prefab cloned once per shop entry; it must carry a SkinInfo component.
        /// </summary>
        public GameObject skinInfoObj;

        /// <summary>
        /// Category currently shown. SkinInfo reads it to save ownership and the worn skin under
        /// the right category.
        /// </summary>
        public SkinSelectEnum nowSkinSelectEnum;

        public BallGameManage ballGameManage
        {
            get
            {
                return FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage;
            }
        }

        /// <summary>
        /// Live cards of the current category in shop order, rebuilt on every category change.
        /// </summary>
        public List<SkinInfo> skinInfos = new List<SkinInfo>();

        // Start is called before the first frame update
        void Start()
        {
            // The person category is drawn without waiting for a toggle event.
            ChangeSkinSelect(true, SkinSelectEnum.Person);
            personToggle.onValueChanged.AddListener((bool isOn) =>
            {
                ChangeSkinSelect(isOn, SkinSelectEnum.Person);
            });
            carToggle.onValueChanged.AddListener((bool isOn) =>
            {
                ChangeSkinSelect(isOn, SkinSelectEnum.Car);
            });
            tailToggle.onValueChanged.AddListener((bool isOn) =>
            {
                ChangeSkinSelect(isOn, SkinSelectEnum.Tail);
            });
        }

        /// <summary>
        /// 更换一个按钮选择框,
        /// 生成对应选择的皮肤展示,
        /// </summary>
        private void ChangeSkinSelect(bool isOn, SkinSelectEnum skinSelectEnum)
        {

            // A toggle that is switched off also raises the event; only the one switched on
            // rebuilds the grid.
            if (isOn == false) return;

            nowSkinSelectEnum = skinSelectEnum;
            //展示下方生成预置体;
            foreach (SkinInfo item in GetComponentsInChildren<SkinInfo>())
            {
                // Unity's Destroy takes effect at the end of the frame, so the Clear below is what
                // drops the old cards from skinInfos.
                Destroy(item.gameObject);
            }
            skinInfos.Clear();
            ShopInfoLevel[] infoLevels = null;

            switch (skinSelectEnum)
            {
                case SkinSelectEnum.Person:
                    infoLevels = ballGameManage.ballData.PersonShopInfos;
                    break;
                case SkinSelectEnum.Car:
                    infoLevels = ballGameManage.ballData.CarShopInfos;
                    break;
                case SkinSelectEnum.Tail:
                    infoLevels = ballGameManage.ballData.TailShopInfos;
                    break;
            }

            foreach (ShopInfoLevel infoLevel in infoLevels)
            {
                foreach (ShopInfo item in infoLevel.shopInfos)
                {
                    int gold = 0;
                    int videoNumber = 0;
                    GameObject skinInfoClone = Instantiate(skinInfoObj, contentObj.transform);
                    //SkinInfoObj的管理
                    SkinInfo skinInfo = skinInfoClone.GetComponent<SkinInfo>();
                    //购买按钮的值的获取
                    skinInfo.image.sprite = item.sprite;

                    // Later checks override earlier ones: the purchase type first, then ownership
                    // gives UseButton, then the currently worn sprite gives Now. For example, an
                    // owned gold skin that is worn ends as Now, and its price is still passed for
                    // later redraws.
                    SkinButtonEnum skinButtonEnum = SkinButtonEnum.Now;
                    if (item.buyEnum == ShopInfo.BuyEnum.Video)
                    {
                        videoNumber = item.videoNumber;
                        skinButtonEnum = SkinButtonEnum.VideoButton;
                    }
                    if (item.buyEnum == ShopInfo.BuyEnum.Gold)
                    {
                        gold = item.gold;
                        skinButtonEnum = SkinButtonEnum.GoldButton;
                    }
                    if (ballGameManage.playerPrefsManage.GetExist(item.sprite.name))
                    {
                        skinButtonEnum = SkinButtonEnum.UseButton;
                    }
                    if (item.sprite.name == ballGameManage.playerPrefsManage.GetNowObj(skinSelectEnum))
                    {
                        skinButtonEnum = SkinButtonEnum.Now;
                    }

                    skinInfo.Init(skinButtonEnum, this, gold, videoNumber, item);
                    skinInfos.Add(skinInfo);
                }
            }
            UpdateContent();
        }

        /// <summary>
        /// 自动伸展Content
        /// </summary>
        private void UpdateContent()
        {
            float m = 0;
            GridLayoutGroup gridLayoutGroup = contentObj.GetComponent<GridLayoutGroup>();
            // Rounds the card count up to whole rows of two: 5 cards give 5 % 2 + 5 / 2 = 3 rows,
            // and 0 cards give 0 rows.
            int n = skinInfos.Count % 2 + skinInfos.Count / 2;
            for (int i = 0; i < n; i++)
            {
                // Each row adds one cell height plus one vertical spacing, so 3 rows with cells of
                // 200 and spacing of 20 give 660.
                m += (gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y);
            }

            RectTransform rectTransform = contentObj.GetComponent<RectTransform>();
            Vector2 vector2 = rectTransform.sizeDelta;
            vector2.y = m;
            // Only the height changes; the width of the content rectangle keeps its value.
            rectTransform.sizeDelta = vector2;
        }
    }

}
