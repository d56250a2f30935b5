/*
 * Base for the game's UI panels. In Awake it sends every child button's click, inactive buttons
 * included, to OnButtonClick with the button's name. It then looks up the GouFei main object and
 * calls Init, so subclasses that override Awake must call the base.
 */
using Pelvevan.Main;
using UnityEngine;
using PrireLor.UI;
using UnityEngine.UI;

namespace Pelvevan.GouFei{
    /// <summary>
    /// UI基类
    /// </summary>
    public abstract class GF_UIBase : UIBase {
        protected GameMainGouFei gameMain;

        protected virtual void Awake() {
            //初始化时为所有按钮添加事件
            Button[] btns = GetComponentsInChildren<Button>(true);
            foreach (Button btn in btns) {
                // Each listener passes its own button and name, so one OnButtonClick can tell
                // buttons apart by name.
                btn.onClick.AddListener(() => OnButtonClick(btn.name, btn));
            }

            gameMain = FenraTra.Instance.DataCenter.Get<GameMainGouFei>("GouFei");

            Init();
        }

        /// <summary>
        /// &lt;弹窗名字，点击按钮&gt;
        /// </summary>
        protected abstract void OnButtonClick(string name, Button btn);

        public void PlayMiniGameButtonMusic() {
        }

        public virtual void Init() {

        }

        protected virtual void OnDestroy() {

        }
    }
}
