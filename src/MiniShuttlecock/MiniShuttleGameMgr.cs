/*
 * Singleton component that drives one match of the shuttlecock game. Awake adds the data, grid,
 * utility and state-update components to its own object and creates a rewarded video, and each
 * frame Update turns keyboard keys into calls on the local player and then ticks GameData.
 * SetGameState is the state machine: Hall tears the match down, Start spawns players when none
 * exist and resets the rally, MinOver scores the rally through GameData and, unless the match
 * ended, schedules the next Start, and GameOver reports the result through OnGameSettle.
 * OnAdvertising and OnResult handle one pending rewarded video, which either pays out a tripled
 * coin reward or revives a lost match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pelvevan.Core;
using Pelvevan.Main;
using UnityEngine;
using PrireLor;
using PrireLor.AD;
using PrireLor.FSM;

namespace MiniShuttlecock
{
    public class MiniShuttleGameMgr : MonoBehaviour
    {
        protected static MiniShuttleGameMgr m_instance;
        [HideInInspector]
        public GameMainShuttlecock GameMain;
        //游戏
        [HideInInspector]
        public MiniShuttlecockData GameData;
        [HideInInspector]
        public MiniShuttleGridData GridData;
        [HideInInspector]
        public MiniShuttleUtils Utils;
        [HideInInspector]
        public StateUpdate StateUpdate;
        public MiniShuttleUIGame uiGame;

        //游戏状态管理
        [SerializeField]
        EGameState GameState;

        #region 队列
        public Action<PlayerBehaviour> AttackBall;

        public Action OnGameStart;
        public Action OnMinGameOver;
        public Action<bool> OnGameSettle;
        public Action OnGamePrepare;
        #endregion

        public ADRewardedVideo ADRewardedVideo;

        /// <summary>
        /// Looks for an existing manager in the scene first and builds a new object named after the
        /// class only when none is found; the result is cached, so later calls skip the search.
        /// </summary>
        public static MiniShuttleGameMgr Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = GameObject.FindObjectOfType<MiniShuttleGameMgr>();
                    if (m_instance == null)
                    {
                        GameObject singletonObj = new GameObject(typeof(MiniShuttleGameMgr).Name);
                        m_instance = singletonObj.AddComponent<MiniShuttleGameMgr>();
                    }
                }
                return m_instance;
            }
        }
        public EGameState GetGameState { get { return GameState; } }
        /// <summary>
        /// AddManagers must run before anything reads GameData, GridData, Utils or StateUpdate,
        /// because Start and the state handlers use them at once; every played ad reports back
        /// through OnResult.
        /// </summary>
        private void Awake()
        {
            AddManagers();
            ADRewardedVideo = FenraTra.Instance.ADMgr.CreatRewardedVideo();
            ADRewardedVideo.OnResult += OnResult;
        }
        void AddManagers()
        {
            this.GameData = MiniShuttleUtils.AddComponent<MiniShuttlecockData>(this.gameObject);
            this.GridData = MiniShuttleUtils.AddComponent<MiniShuttleGridData>(this.gameObject);
            this.Utils = MiniShuttleUtils.AddComponent<MiniShuttleUtils>(this.gameObject);
            this.StateUpdate = MiniShuttleUtils.AddComponent<StateUpdate>(this.gameObject);
        }

        void Start()
        {
            this.SetGameState(EGameState.Hall);
        }

        /// <summary>
        /// Keys are read only outside MinOver, so presses during the pause between rallies are
        /// ignored; A wins over D when both are held. GameData.OnUpdate runs on every frame
        /// regardless and makes its own state check.
        /// </summary>
        public void Update()
        {
            if (GameState != EGameState.MinOver)
            {
                if (GameData.my != null)
                {
                    if (Input.GetKeyDown(KeyCode.Q))
                    {
                        GameData.my.Attack();
                    }
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        GameData.my.AggravateAttack();
                    }

                    if (Input.GetKeyDown(KeyCode.Space))
                    {
                        GameData.my.Skill_1();
                    }

                    if (Input.GetKey(KeyCode.A))
                    {
                        GameData.my.MoveControl(-1);

                    }
                    else if (Input.GetKey(KeyCode.D))
                    {
                        GameData.my.MoveControl(1);
                    }
                }
            }
            GameData.OnUpdate();
        }

        /// <summary>
        /// The local player serves first, but only once both sides have registered.
        /// </summary>
        public void InitializeOver()
        {
            if (GameData.my != null && GameData.enemy != null)
            {
                GameData.ServeBallPlayer = GameData.my;
            }
        }


        //时间到了，结束该局
        public void OnTimeOver()
        {
            SetGameState(EGameState.MinOver);
        }

        IEnumerator WaitAction(float time, Action action)
        {
            yield return new WaitForSeconds(time);
            if (action != null)
            {
                action();
            }
        }

        #region 状态机

        /// <summary>
        /// A request for the current state returns at once, so a handler never runs twice in a row;
        /// GameState is written only after the handler, so handlers still see the previous state.
        /// </summary>
        public void SetGameState(EGameState state, IPlayerBehaviour Player = null)
        {
            if (GameState == state)
            {
                return;
            }

            switch (state)
            {
                case EGameState.None:

                    break;
                case EGameState.Hall:
                    OnGameHall();
                    break;
                case EGameState.Start:
                    OnGameStartEvent();
                    break;
                case EGameState.BallNet: break;
                case EGameState.MinOver:
                    OnMinOver();
                    // OnMinOver has already set MinOver, so this is true unless
                    // GameData.OnMinGameOver ended the match and a nested SetGameState(GameOver)
                    // overwrote it; the early return then keeps GameOver instead of writing
                    // MinOver back, and no further rally is scheduled.
                    if (GameState == EGameState.MinOver)
                    {
                        StartCoroutine(WaitAction(2, () =>
                        {
                            SetGameState(EGameState.Start);
                        }));
                    }
                    else
                    {
                        return;
                    }

                    break;
                case EGameState.GameOver:
                    OnGameOver(Player);
                    break;
                case EGameState.Advertising: break;
                case EGameState.Settle: break;
                case EGameState.ResetGame:

                    break;

            }
            GameState = state;
            Debug.Log(state);
        }

        #region 状态函数

        /// <summary>
        /// Order matters: HallInitData reads the finished match's winner to grant rank and coins
        /// before clearing the counters. Touching ModelRoot and Shuttle here creates them on first
        /// entry. Once destroyed, LeftPlayer and RightPlayer compare equal to null through Unity's
        /// overloaded ==, which lets OnGameStartEvent spawn new players.
        /// </summary>
        void OnGameHall()
        {
            //清除所有的队列
            StateUpdate.updateEvent = null;
            //清除游戏数据
            this.GameData.HallInitData();
            //关闭所有的对象
            this.GameData.ModelRoot.gameObject.SetActive(false);
            this.GameData.Shuttle.gameObject.SetActive(false);

            Destroy(GameData.LeftPlayer);
            Destroy(GameData.RightPlayer);
            OnGamePrepare?.Invoke();
        }


        /// <summary>
        /// ResetData is skipped until a shuttlecock has registered, because it calls
        /// Shuttlecock.ResetGame. Players are spawned only when both slots are empty: the local
        /// prefab at x -4 and the AI prefab at x 4, both at height 0.5 under ModelRoot.
        /// </summary>
        void OnGameStartEvent()
        {
            if (GameData.Shuttlecock != null)
            {
                GameData.ResetData();
            }


            if (GameData.LeftPlayer == null && GameData.RightPlayer == null)
            {
                string PathStr = "Assets/Games/Shuttlecock/Prefabs/Player/Player10000.prefab";
                string PathStrAI = "Assets/Games/Shuttlecock/Prefabs/PlayerAI/Player-01-AI.prefab";
                // Load yields the prefab asset; the next line replaces it with the scene clone.
                GameData.LeftPlayer = GameMain.Assets.Load<GameObject>(PathStr).asset as GameObject;
                GameData.LeftPlayer = GameObject.Instantiate(GameData.LeftPlayer);
                GameData.LeftPlayer.transform.SetParent(GameData.ModelRoot.transform);
                GameData.LeftPlayer.gameObject.transform.position = new Vector3(-4, 0.5f, 0);
                GameData.LeftPlayer.gameObject.transform.localScale = Vector3.one;

                GameData.RightPlayer = GameMain.Assets.Load<GameObject>(PathStrAI).asset as GameObject;
                GameData.RightPlayer = GameObject.Instantiate(GameData.RightPlayer);
                GameData.RightPlayer.transform.SetParent(GameData.ModelRoot.transform);
                GameData.RightPlayer.gameObject.transform.position = new Vector3(4, 0.5f, 0);
                GameData.RightPlayer.gameObject.transform.localScale = Vector3.one;
            }

            GameData.ModelRoot.gameObject.SetActive(true);
            GameData.Shuttle.gameObject.SetActive(true);
            GameData.OnGameStart();
            OnGameStart?.Invoke();
        }

        /// <summary>
        /// Sets GameState itself before scoring so SetGameState can tell whether scoring moved the
        /// game on to GameOver.
        /// </summary>
        void OnMinOver()
        {
            if (GameState == EGameState.MinOver)
            {
                return;
            }

            GameState = EGameState.MinOver;
            if (GameData != null)
            {
                GameData.OnMinGameOver();
            }

            OnMinGameOver?.Invoke();
        }


        /// <summary>
        /// Passes true when the winner is the local player; a null player reports a loss.
        /// </summary>
        void OnGameOver(IPlayerBehaviour player)
        {
            OnGameSettle?.Invoke(player == GameData.my);
        }


        #endregion

        #endregion

        #region 广告
        /// <summary>
        /// Only one ad request is held: a new OnAdvertising call overwrites these before an earlier
        /// result arrives.
        /// </summary>
        Action SuccessOnPlayOver;
        Action FailOnPlayOver;
        int OnAdvertisingType;
        public void OnAdvertising(int type, Action SuccessOnPlayOver, Action FailOnPlayOver)
        {
            this.SuccessOnPlayOver = SuccessOnPlayOver;
            this.FailOnPlayOver = FailOnPlayOver;
            OnAdvertisingType = type;
            ADRewardedVideo.Play();
        }

        /// <summary>
        /// For type 0 the tripled amount is paid in HallInitData during the switch to Hall if the
        /// local player won, e.g. 40 coins arrive as 120. Type 1 revives only on Success. The
        /// caller's callbacks run after these state changes; results other than Success and Fail
        /// invoke neither.
        /// </summary>
        private void OnResult(ADBase.Result result)
        {
            if (OnAdvertisingType == 0)
            {
                if (result == ADBase.Result.Success)
                {
                    // Tripled only on Success; any result still returns to the hall.
                    GameData.curAddGold = GameData.curAddGold * 3;
                }
                SetGameState(EGameState.Hall);
            }
            else if (OnAdvertisingType == 1)
            {
                if (result == ADBase.Result.Success)
                {
                    OnRevive();
                }
            }
            if (result == ADBase.Result.Success)
            {
                SuccessOnPlayOver?.Invoke();
            }
            if (result == ADBase.Result.Fail)
            {
                FailOnPlayOver?.Invoke();
            }
        }

        /// <summary>
        /// GameData.OnRevive first rolls back the enemy's winning point. Setting None and then
        /// MinOver forces MinOver to run again, since SetGameState ignores a repeated state; the
        /// revive branch of scoring gives the serve to the local player and the next rally starts 2
        /// seconds later.
        /// </summary>
        public void OnRevive()
        {
            GameData.OnRevive();

            SetGameState(EGameState.None);
            SetGameState(EGameState.MinOver);
        }


        #endregion

        private void OnDestroy()
        {
            ADRewardedVideo.Unload();
        }
    }
}
