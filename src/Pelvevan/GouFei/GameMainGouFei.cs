/*
 * Hosts the GouFei game under the key "GouFei". On init it creates the UI, network and map
 * managers, binds the network session, opens the main UI, builds map 0 and loads the preview
 * model. It also keeps the round timer: GF_GAMESTAR reloads GameTime from the inspector value and
 * starts the countdown, and Update subtracts real elapsed time each frame until the remaining time
 * is no longer positive, then posts GF_GAMEOVER once. PlayersIDDic holds the per-ID player records
 * that other scripts read and update.
 */
using Pelvevan.Core;
using Pelvevan.Main;
using System.Collections.Generic;
using UnityEngine;
using XAsset;
using PrireLor.UI;
using PrireLor.Net;

namespace Pelvevan.GouFei
{
    public class GameMainGouFei : GameMainC
    {
        /// <summary>
        /// Path templates: {0} is replaced by an asset name, such as "GF_UIMain" for the main UI
        /// prefab.
        /// </summary>
        public const string UI = "Assets/Games/GouFei/Prefab/UI/{0}.prefab";
        public const string Texture = "Assets/Games/GouFei/UI/Tip/{0}.png";
        [SerializeField]
        [Header("每局游戏时间(秒)")]
        private float gameTime = 120;
        public Transform FloorParent;
        public Transform WallParent;
        public Transform ShowModel;
        [HideInInspector]
        public Assets Assets;
        [HideInInspector]
        public float GameTime;
        [HideInInspector]
        public int CurrModel;
        public UIMgr WinMgr;
        public NetMgr NetMgr;
        /// <summary>
        /// Keyed by player ID; AddPlayerToDic uses Add, which throws if the ID is already present.
        /// </summary>
        public Dictionary<ushort, GF_PlayerInfo> PlayersIDDic = new Dictionary<ushort, GF_PlayerInfo>();
        public CreateMap MapManager;
        float startTime;
        float endTime;
        float t;
        bool isStart;
        Transform Model;
        public override string Key => "GouFei";

        protected override void OnInit()
        {
            base.OnInit();

            Assets = FenraTra.Instance.GameCenter.Assets;
            WinMgr = new UIMgr(Assets);
            NetMgr = new NetMgr();
            MapManager = new CreateMap();
            InitNet();
            WinMgr.CreateUIByPath(string.Format(UI, "GF_UIMain"));
            isStart = false;
            startTime = endTime = t = 0;
            MapManager.CreateAMap(0);
            
            // Paired with the UnregisterEvent in OnClearData, so the timer stops listening once
            // the game data is cleared.
            EventManager.RegisterEvent(EventKey.GF_GAMESTAR, GameStart);
            LoadUIModel();
            CurrModel = 0;
        }



        void InitNet()
        {
            FenraTra.Instance.GameInfo.SetSession(NetMgr);
        }

        private void Update()
        {
            NetMgr.OnUpdate();
            if (isStart)
            {
                // The countdown may step a little below zero on its last frame; the next frame
                // sees GameTime <= 0 and ends the round.
                if (GameTime > 0)
                {
                    endTime = Time.time;
                    t = endTime - startTime;
                    // Each frame subtracts only the time since the previous frame, because
                    // startTime is moved forward to endTime; at 50 frames per second that is about
                    // 0.02 per frame.
                    GameTime -= t;
                    startTime = endTime;
                }
                else
                {
                    EventManager.PostEvent(EventKey.GF_GAMEOVER, new EventMessageArgs());
                    // Clearing isStart makes GF_GAMEOVER fire once per round.
                    isStart = false;
                }
            }
        }

        protected override void OnClearData()
        {
            base.OnClearData();
            WinMgr.CloseAll();
            NetMgr.ClearAll();
            EventManager.UnregisterEvent(EventKey.GF_GAMESTAR, GameStart);
        }


        /// <summary>
        /// 加载模型
        /// </summary>
        void LoadUIModel()
        {
            try
            {
                // On a load failure the error is logged and rethrown, so OnInit skips its
                // remaining steps.
                var go = Assets.Load<UnityEngine.GameObject>(string.Format(UI, "UI_Model")).asset as GameObject;
                Model = MonoBehaviour.Instantiate(go, ShowModel).transform;
            }
            catch (System.Exception)
            {
                XDebug.LogError("模型加载失败");
                Model = ShowModel;
                throw;
            }
            // Parents the model under ShowModel and zeroes its local position so it sits at
            // ShowModel's origin.
            Model.SetParent(ShowModel);
            Model.localPosition = Vector3.zero;

        }


        public void AddPlayerToDic(GF_PlayerInfo p)
        {
            this.PlayersIDDic.Add(p.ID, p);
            EventManager.PostEvent(EventKey.GF_CHANGEGRADE, new EventMessageArgs());
        }

        public void ChangeModel(int index)
        {
            // Hides the child at CurrModel and then shows the child at index; both must be valid
            // child indices or GetChild throws. Passing the current index leaves that child shown,
            // because the show comes second.
            Model.GetChild(CurrModel).gameObject.SetActive(false);
            Model.GetChild(index).gameObject.SetActive(true);
            CurrModel = index;
        }

        void GameStart(EventMessageArgs a)
        {
            GameTime = this.gameTime;
            startTime = Time.time;
            isStart = true;
        }
    }
}
