using UnityEngine;
using UnityEngine.UI;
using Pelvevan.Main;
using PrireLor.UI;

namespace Pelvevan.GouFei
{
    /// <summary>
    /// Pre-match menu: settings, model choice, start and exit.
    /// </summary>
    public class GF_UIMain : GF_UIBase
    {

        /** 窗口类型 */
        public override UIType UIType { get { return UIType.SceneUI; } }

        /// <summary>
        /// 关闭本UI
        /// </summary>
        public void CloseMe()
        {
            Close();
        }

        //---------------------------------------------------
        protected override void OnButtonClick(string name, Button btn)
        {
            switch (name)
            {
                case "btn_Exit":
                    // Switches to the Hall before this window closes.
                    gameMain.GoTo("Hall");
                    CloseMe();
                    break;
                case "btn_Set":
                    gameMain.WinMgr.CreateUIByPath(string.Format(GameMainGouFei.UI, "GF_UISet"), true);
                    break;
                case "btn_Panda":
                    // Panda and Cat pick model index 0 and 1.
                    gameMain.ChangeModel(0);
                    break;
                case "btn_Cat":
                    gameMain.ChangeModel(1);
                    break;
                case "btn_Start":
                    StartGame();
                    break;
            }
        }

        /// <summary>
        /// 开始游戏
        /// </summary>
        void StartGame()
        {
            // Order matters here: the game window is created first, so it is listening when the
            // start event posts the first ranking; then this window closes.
            gameMain.WinMgr.CreateUIByPath(string.Format(GameMainGouFei.UI, "GF_UIGame"), true);
            EventManager.PostEvent(EventKey.GF_GAMESTAR,new EventMessageArgs());
            CloseMe();
        }

        /// <summary>
        /// 游戏结束
        /// </summary>
        /// <param name="args"></param>
        void GameOver(EventMessageArgs args)
        {

        }

        #region 加载图集Sprite
        /// <summary>
        /// 加载图集
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        Sprite LoadASprite(string name)
        {
            // Same Tip folder lookup as GF_UIGame. Returns null when the loaded asset is not a
            // Sprite.
            return gameMain.Assets.Load<Sprite>
                (string.Format(GameMainGouFei.Texture, name)).asset as Sprite;
        }


        #endregion


    }
}
