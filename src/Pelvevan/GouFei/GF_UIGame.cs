/*
 * In-match HUD window. Init resets state, subscribes to grade-change, game-over and kill events,
 * and wires the joystick, whose drags and releases are re-posted as move and attack events. Update
 * shows the game time and fades the kill text. Each grade change rebuilds a leaderboard sorted by
 * Grade, reusing row objects through a stack pool. Game over stops the timer and opens a result
 * panel placed by the rank of the entry under key 0. CloseMe unsubscribes the three events Init
 * registered, then closes.
 */
using PrireLor.UI;
using DG.Tweening;
using UnityEngine;
using PrireLor;
using UnityEngine.UI;
using Pelvevan.Main;
using System.Collections.Generic;
using System.Linq;

namespace Pelvevan.GouFei
{
    public class GF_UIGame : GF_UIBase
    {
        // 列表生成父级
        public RectTransform Parent;
        // 列表模板
        public GameObject     Obj;
        // 计时器
        public Text GameTime;
        // 击杀信息文本
        public Text KillText;
        // 缓存池
        Stack<GameObject>     pool;
        // 游戏中的玩家列表
        List<GameObject>      players;

        //----------------------------------------
        // 游戏积分排行
        //----------------------------------------
        /// <summary>积分排行榜</summary>
        List<GF_PlayerInfo>   bank;

        /// <summary>
        /// isStart gates the timer display and is cleared on game over; isKill runs the kill-text
        /// fade in Update.
        /// </summary>
        bool isStart, isKill;
        /// <summary>
        /// Kill text alpha, stepped down by 0.05 per frame from 1, so a fade lasts about 20 frames
        /// and depends on frame rate.
        /// </summary>
        float alpha;

        //-----------------------------------
        //  结算窗口
        //-----------------------------------
        /// <summary>结算面板</summary>
        [Header("结算窗口")]
        public GameObject ResultPanel;
        /// <summary>胜利文本</summary>
        public GameObject Win;
        /// <summary>散的文本</summary>
        public GameObject San;
        /// <summary>排名文本</summary>
        public UINumberX  Rank;
        /// <summary>击杀数</summary>
        public Text       Kill;
        /// <summary>死亡</summary>
        public Text       Die;
        //-----------------------------------

        /// <summary>摇杆</summary>
        public JoyStick m_joyStick;

        //---------------------------------------------------
        /** 窗口类型 */
        public override UIType UIType { get { return UIType.SceneUI; } }

        //---------------------------------------------------
        public override void Init()
        {
            // 初始化
            isKill = isStart = false;
            alpha = 1;
            pool = new Stack<GameObject>();
            players = new List<GameObject>();
            // bank starting empty is what lets ShowResult build the ranking itself when no grade
            // change has arrived.
            bank = new List<GF_PlayerInfo>();
            gameMain = FenraTra.Instance.DataCenter.Get<GameMainGouFei>("GouFei");
            // 注册事件
            EventManager.RegisterEvent(EventKey.GF_CHANGEGRADE, UpdateList);
            EventManager.RegisterEvent(EventKey.GF_GAMEOVER, GameOver);
            EventManager.RegisterEvent(EventKey.GF_KILL, ShowKill);

            // The joystick callbacks are plain assignments, so running Init again replaces them
            // rather than stacking them.
            JS_Register();

            // The result panel stays hidden until ShowResult.
            ResultPanel.SetActive (false);

            // 开始
            isStart = true;
        }

        //---------------------------------------------------
        protected override void OnButtonClick(string name, Button btn)
        {
            switch (name)
            {
                case "btn_Exit":
                    // Exit builds the main menu path from the GameMainGouFei.UI template and opens
                    // it before this window closes.
                    gameMain.WinMgr.CreateUIByPath(string.Format(GameMainGouFei.UI, "GF_UIMain"), true);
                    CloseMe();
                    break;
            }
        }

        /// <summary>
        /// 关闭本UI
        /// </summary>
        public void CloseMe()
        {
            players.Clear();
            pool.Clear();
            // 结束事件
            EventManager.UnregisterEvent(EventKey.GF_CHANGEGRADE, UpdateList);
            EventManager.UnregisterEvent(EventKey.GF_GAMEOVER, GameOver);
            EventManager.UnregisterEvent(EventKey.GF_KILL, ShowKill);
            Close();
        }

        private void Update()
        {
            if (isStart)
            {
                if (gameMain.GameTime >= 0)
                {
                    // The cast binds before the division, so 130.8 seconds becomes 130 and shows
                    // as 2:10; seconds take two digits, so 125 shows as 2:05.
                    int m = (int)gameMain.GameTime / 60;
                    int s = (int)gameMain.GameTime % 60;

                    GameTime.text = string.Format("{0}:{1:00}", m, s);
                }
            }

            if (isKill)
            {
                if(alpha > 0)
                {
                    alpha -= 0.05f;
                    KillText.color = new Color(1, 0, 0, alpha);
                }
                else
                {
                    // Reset ready for the next kill; the text keeps its last faded color until
                    // ShowKill sets it red again.
                    alpha = 1;
                    isKill = false;
                }
            }
        }

        void ShowKill(EventMessageArgs args)
        {
            // Shows the Kill count of the entry under key 0, e.g. 3 becomes "3杀".
            KillText.text = gameMain.PlayersIDDic[0].Kill + "杀";
            KillText.color = Color.red;
            isKill = true;
            alpha = 1;
        }

        #region 结束游戏
        /// <summary>
        /// 游戏结束
        /// </summary>
        /// <param name="args"></param>
        void GameOver(EventMessageArgs args)
        {
            isStart = false;
            ShowResult();
        }
        #endregion

        #region 积分排序
        //---------------------------------------------------
        /// <summary>
        /// 更新列表
        /// </summary>
        /// <param name="args"></param>
        void UpdateList(EventMessageArgs args)
        {
            // 清空临时列表
            ClearList();

            // The players are copied into a list for sorting; OrderByDescending is stable, so
            // equal Grades keep dictionary order.
            List<GF_PlayerInfo> temp = new List<GF_PlayerInfo>();
            foreach(GF_PlayerInfo p in gameMain.PlayersIDDic.Values)
            {
                temp.Add(p);
            }

            // 积分排序
            bank = temp.OrderByDescending(x => x.Grade).ToList();

            // 生成
            for (int i = 0; i <bank.Count; i++)
            {
                // 生成一个对象
                // 缓存池是否为空
                GameObject tempObj = pool.Count <= 0 ? Instantiate(Obj, Parent) : pool.Pop();

                // 根据下标赋予相应的背景图
                if (i <= 2)
                {
                    // The top three rows (i from 0 to 2) show icon_hg_0 to icon_hg_2 in the first
                    // Image on the row or its children, inactive ones included, and hide the
                    // number.
                    Image bgImg = tempObj.GetComponentInChildren<Image>(true);
                    bgImg.sprite = LoadASprite(string.Format("icon_hg_{0}",i));
                    bgImg.gameObject.SetActive(true);
                    tempObj.transform.Find("txt_ID").gameObject.SetActive(false);
                }
                else
                {
                    // From the fourth row on, the rank text shows i + 1, e.g. index 3 shows 4, and
                    // the Image is hidden instead.
                    Text Rank = tempObj.transform.Find("txt_ID").GetComponent<Text>();
                    Rank.text = (i + 1).ToString();
                    Rank.gameObject.SetActive(true);
                    tempObj.GetComponentInChildren<Image>(true).gameObject.SetActive(false);
                }

                // 赋予名字
                tempObj.transform.Find("txt_Nick").GetComponent<Text>().text = bank[i].NickName;
                // 置于末尾
                tempObj.transform.SetAsLastSibling();
                // Rows are reactivated here and tracked in players so that the next ClearList can
                // return them to the pool.
                tempObj.SetActive(true);
                players.Add(tempObj);
            }
        }

        /// <summary>
        /// 清空缓存池
        /// </summary>
        void ClearList()
        {
            // Every shown row goes back to the stack hidden; UpdateList pops rows before
            // instantiating, so a steady player count creates no new objects.
            for(int i = 0; i < players.Count; i++)
            {
                players[i].SetActive(false);
                pool.Push(players[i]);
            }
            players.Clear();
        }
        #endregion

        #region 显示结算窗口
        /// <summary>
        /// 显示结算窗口
        /// </summary>
        void ShowResult()
        {
            // A match that ended before any grade change is ranked now.
            if (bank.Count == 0)
            {
                // Passing null works because UpdateList does not read its argument.
                UpdateList(null);
            }
            //在Bank中的下标
            int n = bank.IndexOf(gameMain.PlayersIDDic[0]);

            // IndexOf gives a zero-based place, so places 1 to 3 use the s_img_0 to s_img_2
            // sprites in Win.
            if (n <= 2)
            {
                // 胜利
                Win.GetComponent<Image>().sprite = LoadASprite("s_img_"+n);
                Kill.text = gameMain.PlayersIDDic[0].Grade.ToString();
                San.SetActive(false);
                Win.SetActive(true);
            }
            else
            {
                // Below third place, the numeric Rank widget shows the one-based place, e.g. index
                // 5 shows 6, next to the San text.
                Rank.Value = n + 1;
                Kill.text  = gameMain.PlayersIDDic[0].Grade.ToString();
                Win.SetActive(false);
                San.SetActive(true);

            }

            ResultPanel.SetActive(true);

        }
        #endregion

        #region 加载图集Sprite
        /// <summary>
        /// 加载图集
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        Sprite LoadASprite(string name)
        {
            // The GameMainGouFei.Texture template turns a sprite name into a full asset path; an
            // asset that is not a Sprite gives null.
            return gameMain.Assets.Load<Sprite>
                (string.Format(GameMainGouFei.Texture, name)).asset as Sprite;
        }


        #endregion

        #region 事件
        //---------------------------------------------------
        /// <summary>
        /// 注册事件
        /// </summary>
        void JS_Register()
        {
            // 摇杆拖动开始
            m_joyStick.onEnter = OnJS_Enter;
            // 摇杆拖动中
            m_joyStick.onMove  = OnJS_Move;
            // 摇杆离开
            m_joyStick.onLeave = OnJS_Leave;
        }

        void OnJS_Enter()
        {

        }

        void OnJS_Move(Vector2 delta)
        {
            EventMessageArgs arg = new EventMessageArgs();
            arg.AddOrReplaceMessage("delta", delta);
            // Drag deltas go out as a GF_OnMove event under the key "delta", so listeners read the
            // joystick without holding a reference to it.
            EventManager.PostEvent(EventKey.GF_OnMove, arg);
        }

        void OnJS_Leave()
        {
            EventMessageArgs arg = new EventMessageArgs();
            // Release posts GF_OnAttack with empty arguments; this is the only place the window
            // raises that event.
            EventManager.PostEvent(EventKey.GF_OnAttack,arg);
        }
        #endregion


    }
}
