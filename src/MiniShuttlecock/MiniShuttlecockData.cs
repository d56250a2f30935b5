/*
 * Keeps the state of one match: the two players, the shuttlecock, the game's own colliders, rally,
 * set and match scores, and the coin and rank totals saved in PlayerPrefs. MiniShuttleGameMgr
 * calls OnUpdate every frame, which ticks players, shuttlecock and colliders in that order and
 * holds the shuttlecock at the server's serve point until IsServeBall is set. When a rally ends,
 * OnMinGameOver awards the point from where the shuttlecock lies, closes a set at minGameCount
 * points and the match at two set wins, and reports the match result to the manager. HallInitData
 * pays out and clears everything; OnRevive undoes the enemy's deciding point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MiniShuttlecock
{
    public class MiniShuttlecockData : MonoBehaviour
    {
        /// <summary>
        /// Points that end a set, read from configuration on each access.
        /// </summary>
        public static int minGameCount { get { return ShuttleConfigMgr.GameData.minGameCount; } }
        public static int maxGameCount { get { return ShuttleConfigMgr.GameData.maxGameCount; } }

        /// <summary>
        /// my is scored on the left side and enemy on the right throughout OnMinGameOver.
        /// </summary>
        public IPlayerBehaviour my;
        public IPlayerBehaviour enemy;

        //接发球次序
        public IPlayerBehaviour ServeBallPlayer;


        /// <summary>
        /// CurWinPlayer is the last rally's winner; CurWinGamePlayer is the match winner, read by
        /// HallInitData to pay out.
        /// </summary>
        public IPlayerBehaviour CurWinPlayer;
        public IPlayerBehaviour CurWinGamePlayer;


        public List<IPlayerBehaviour> PlayerList = new List<IPlayerBehaviour>();
        public List<ShuttleCollider> ShuttleColliderList = new List<ShuttleCollider>();

        public IShuttlecockBehaviour Shuttlecock;

        /// <summary>
        /// Set by OnRevive so the next OnMinGameOver skips scoring; that call clears it again.
        /// </summary>
        public bool isOnRevive;

        public float AIServeBallWait;
        /// <summary>
        /// While false, OnUpdate pins the shuttlecock to the server's serve position each frame;
        /// ResetData sets it back to false.
        /// </summary>
        public bool IsServeBall;

        public int curAddGold = 0;

        public int curAddGrading = 0;

        // 取胜局分数
        public int curLeftScore;
        public int curRightScore;

        // 小局分数统计
        public int allLeftScore;
        public int allRightScore;

        // 取胜局数
        public int curLeftWinGame;
        public int curRightWinGame;

        /// <summary>
        /// Set number: 1 after HallInitData, raised by one when a set ends and lowered by one on
        /// revive.
        /// </summary>
        public int curMaxGameIndex;

        /// <summary>
        /// With left 3, right 2 in set 2 this gives "Game 6 of the second set"; a set number
        /// outside 1 to 3 appends " The new game".
        /// </summary>
        public string GetCurGameIndexStr
        {
            get
            {
                string temp = $"Game {GetCurMinGameIndex}";
                switch (GetCurMaxGameIndex)
                {
                    case 1:
                        temp += " of the first set";
                        break;
                    case 2:
                        temp += " of the second set";
                        break;
                    case 3:
                        temp += " of the third set";
                        break;
                    default:
                        temp += " The new game";

                        break;
                }
                return temp;
            }
        }

        public int GetCurMinGameIndex => curLeftScore + curRightScore + 1;
        public int GetCurMaxGameIndex => curMaxGameIndex;

        private GameObject shuttle;

        public GameObject LeftPlayer;
        public GameObject RightPlayer;


        /// <summary>
        /// Created on first access: the prefab is loaded, cloned under ModelRoot and scaled to a
        /// quarter, which also creates ModelRoot if needed.
        /// </summary>
        public GameObject Shuttle
        {
            get
            {
                if (shuttle == null)
                {
                    string PathStr = "Assets/Games/Shuttlecock/Prefabs/Shuttle.prefab";

                    this.shuttle = MiniShuttleGameMgr.Instance.GameMain.Assets.Load<GameObject>(PathStr)
                        .asset as GameObject;
                    this.shuttle = GameObject.Instantiate(this.shuttle);
                    this.shuttle.transform.SetParent(this.ModelRoot.transform);
                    this.shuttle.transform.localScale = Vector3.one * 0.25f;
                }
                return shuttle;
            }
        }

        private GameObject modelRoot;
        /// <summary>
        /// Created on first access as an empty object at the origin; players and the shuttlecock
        /// are parented to it.
        /// </summary>
        public GameObject ModelRoot
        {
            get
            {
                if (modelRoot == null)
                {
                    modelRoot = new GameObject("modelRoot");
                    modelRoot.transform.position = Vector3.zero;
                    modelRoot.transform.localRotation = Quaternion.identity;
                    modelRoot.transform.localScale = Vector3.one;
                }
                return modelRoot;
            }
        }

        public MiniShuttleGridData GridData;

        public ShuttleCollider BallNetCollider;
        public void AddPlayerData(IPlayerBehaviour player)
        {
            if (!PlayerList.Contains(player))
            {
                PlayerList.Add(player);
            }
        }

        /// <summary>
        /// Duplicates are ignored; the first collider keyed BallNet becomes BallNetCollider, later
        /// ones only join the list.
        /// </summary>
        public void AddShuttleCollider(ShuttleCollider Collider)
        {
            if (!ShuttleColliderList.Contains(Collider))
            {
                if (Collider.Key == Define.BallNet)
                {
                    if (BallNetCollider == null)
                    {
                        BallNetCollider = Collider;
                    }
                }
                ShuttleColliderList.Add(Collider);
            }
        }

        public void OnGameStart()
        {
            for (int i = 0; i < PlayerList.Count; i++)
            {
                PlayerList[i].ResetPower();
            }
        }

        public void OnMinGameOver()
        {
            for (int i = 0; i < PlayerList.Count; i++)
            {
                PlayerList[i].GameOver();
            }

            //小局结束
            if (!isOnRevive)
            {
                // Decides the rally from the shuttlecock's x against half the court length. If
                // length is 10: x -6 lies beyond the left end and gives the point to my, x -3
                // lands in the left half and gives it to enemy; on the right, x 6 goes to enemy
                // and x 3 to my.
                if (Shuttlecock.GetShuttlecockPosition().x < 0)
                {
                    if (Shuttlecock.GetShuttlecockPosition().x < -ShuttleConfigMgr.GameData.length / 2)
                    {
                        CurWinPlayer = my;
                    }
                    else
                    {
                        CurWinPlayer = enemy;
                    }
                }
                else
                {
                    if (Shuttlecock.GetShuttlecockPosition().x > ShuttleConfigMgr.GameData.length / 2)
                    {
                        CurWinPlayer = enemy;
                    }
                    else
                    {
                        CurWinPlayer = my;
                    }
                }

                // The rally loser serves next; if CurWinPlayer matches neither player, no score
                // changes.
                if (CurWinPlayer == my)
                {
                    this.curLeftScore++;
                    ServeBallPlayer = enemy;
                    allLeftScore++;
                }
                else if (CurWinPlayer == enemy)
                {
                    this.curRightScore++;
                    ServeBallPlayer = my;
                    allRightScore++;
                }
            }
            else
            {
                // Revive path: no point is scored and the local player serves.
                ServeBallPlayer = my;
                isOnRevive = false;
            }

            // Only a score exactly equal to minGameCount counts as a set win, so each set adds at
            // most one win.
            if (this.curLeftScore >= minGameCount || this.curRightScore >= minGameCount)
            {
                //大局结束
                curMaxGameIndex++;

                if (this.curLeftScore == minGameCount)
                {
                    curLeftWinGame++;
                }
                else if (this.curRightScore == minGameCount)
                {
                    curRightWinGame++;
                }


                //计算多赢的几局来设置分数
                if (curLeftWinGame >= 2 || curRightWinGame >= 2)
                {
                    // my wins only at exactly two left set wins. Coins are set difference times
                    // winMaxReward plus any positive rally-point difference times winMinReward:
                    // sets 2-1 with 15-12 points give winMaxReward + 3 × winMinReward.
                    IPlayerBehaviour winPlayer = curLeftWinGame == 2 ? my : enemy;
                    if (winPlayer == my)
                    {
                        curAddGold = (curLeftWinGame - curRightWinGame) * ShuttleConfigMgr.GameData.winMaxReward + Math.Max(0, allLeftScore - allRightScore) * ShuttleConfigMgr.GameData.winMinReward;
                        curAddGrading = 1;
                        CurWinGamePlayer = my;
                    }
                    else
                    {
                        // The rank is lowered when the player is back in the hall (HallInitData);
                        // curAddGrading shows -1 only if there is a rank above zero to lose.
                        if (GetGradingLevel() > 0)
                        {
                            curAddGrading = -1;
                        }
                        CurWinGamePlayer = enemy;
                    }
                    // This runs inside the manager's MinOver transition, which then sees GameOver
                    // and schedules no further rally. Set scores are kept on this path, which
                    // OnRevive relies on.
                    MiniShuttleGameMgr.Instance.SetGameState(EGameState.GameOver, winPlayer);
                }
                else
                {
                    //重置局数
                    curRightScore = curLeftScore = 0;
                }
            }
        }

        public void OnTimeOver()
        {
            for (int i = 0; i < PlayerList.Count; i++)
            {
                PlayerList[i].GameOver();
            }
        }

        //Update
        public void OnUpdate()
        {
            // Nothing is ticked in GameOver or None; MinOver still ticks.
            if (MiniShuttleGameMgr.Instance.GetGameState == EGameState.GameOver || MiniShuttleGameMgr.Instance.GetGameState == EGameState.None)
            {
                return;
            }
            if (PlayerList != null && PlayerList.Count > 0)
            {
                for (int i = 0; i < PlayerList.Count; i++)
                {
                    PlayerList[i].OnUpdate();
                }
            }

            if (Shuttlecock != null)
            {
                Shuttlecock.OnUpdate();
            }

            //更新碰撞检测
            if (ShuttleColliderList != null && ShuttleColliderList.Count > 0)
            {
                for (int i = 0; i < ShuttleColliderList.Count; i++)
                {
                    ShuttleColliderList[i].OnUpdate();
                }
            }
            //跟随球员发球
            if (!IsServeBall)
            {
                if (Shuttlecock != null)
                {
                    if (ServeBallPlayer != null)
                    {
                        Shuttlecock.Following(ServeBallPlayer.GetServeBallPos());
                    }
                }
            }
        }

        //重置
        public void ResetData()
        {
            //AI
            AIServeBallWait = Time.time + 2;

            //重置碰撞检测
            for (int i = 0; i < ShuttleColliderList.Count; i++)
            {
                // Shuttlecock.ResetGame below has no null check, so ResetData needs a registered
                // shuttlecock; AIServeBallWait was just set two seconds ahead.
                ShuttleColliderList[i].ResetData();
            }

            //重置羽毛球
            Shuttlecock.ResetGame();
            if (my != null)
            {
                my.MoveControl(0);
            }

            IsServeBall = false;

            for (int i = 0; i < PlayerList.Count; i++)
            {
                PlayerList[i].ResetGame();
            }
        }

        public void HallInitData()
        {
            // Pays out the last finished match once: afterwards CurWinGamePlayer is null, so a
            // second call only clears. The set number then returns to 1 and the player list
            // empties until players register again.
            if (CurWinGamePlayer != null && my != null)
            {
                if (CurWinGamePlayer == my)
                {
                    // A win adds one rank and the coins; a loss lowers it by one.
                    AddGradingLevel();

                    GetMyGold += curAddGold;
                }
                else
                {
                    MinusGradingLevel();
                }
            }
            this.curAddGold = 0;
            this.curAddGrading = 0;
            this.curLeftWinGame = this.curRightWinGame = 0;
            this.allLeftScore = this.allRightScore = 0;
            this.curMaxGameIndex = 1;
            this.curLeftScore = this.curRightScore = 0;
            PlayerList.Clear();
            my = enemy = ServeBallPlayer = CurWinPlayer = CurWinGamePlayer = null;

        }

        /// <summary>
        /// Undoes the enemy's deciding point: the match-ending set kept its scores, so a right
        /// score of minGameCount becomes minGameCount - 1, two set wins become one and the set
        /// number drops back. The manager then reruns MinOver, whose revive branch scores nothing,
        /// so play resumes one point from the enemy's win.
        /// </summary>
        public void OnRevive()
        {
            isOnRevive = true;
            this.curRightScore--;
            allRightScore--;
            this.curRightWinGame--;
            curMaxGameIndex--;
            CurWinPlayer = null;
        }


        //策划总配置
        public GradingData GetLocalGameData(int level)
        {
            // Maps an overall level, clamped to 0..allLevel, to a tier and a place in it; each
            // tier spans GradingCount × StarsCount levels. With tiers of 3×3 and 2×4, level 10
            // passes the first (9) and lands at offset 1 in the second: StarsCount 1 % 4 = 1,
            // GradingCount 2 - 1/4 = 2. An empty list returns null.
            level = Mathf.Clamp(level, 0, ShuttleConfigMgr.GameData.allLevel);

            List<GradingData> list = ShuttleConfigMgr.GameData.LevelDataList;
            GradingData curData = null;
            int storageLevel = 0;
            for (int i = 0; i < list.Count; i++)
            {
                int temp = list[i].GradingCount * list[i].StarsCount;
                storageLevel += temp;
                // A level at a tier's total starts the next tier; the last tier also takes the
                // top level.
                if (level < storageLevel || i == list.Count - 1)
                {
                    curData = new GradingData();
                    level -= storageLevel - temp;

                    curData.Level_Name = list[i].Level_Name;
                    int stars = level % list[i].StarsCount;
                    curData.GradingCount = list[i].GradingCount - level / list[i].StarsCount;
                    curData.StarsCount = stars;
                    curData.kind = list[i].kind;

                    return curData;
                }
            }
            return curData;
        }



        #region 星级
        private const string GradingLevel = "ShuttlecockGradingLevel";
        public int GetGradingLevel()
        {
            return PlayerPrefs.GetInt(GradingLevel, 0);
        }

        /// <summary>
        /// Clamped, so at allLevel a win leaves the rank unchanged; MinusGradingLevel likewise
        /// never goes below 0.
        /// </summary>
        public void AddGradingLevel()
        {
            int level = GetGradingLevel() + 1;
            level = Mathf.Clamp(level, 0, ShuttleConfigMgr.GameData.allLevel);
            PlayerPrefs.SetInt(GradingLevel, level);
        }

        public void MinusGradingLevel()
        {
            int level = GetGradingLevel() - 1;
            level = Mathf.Clamp(level, 0, ShuttleConfigMgr.GameData.allLevel);
            PlayerPrefs.SetInt(GradingLevel, level);
        }


        #endregion

        #region 金币
        private const string myGold = "ShuttlecockGoldNum";

        /// <summary>
        /// Every write saves to PlayerPrefs and then passes the stored value to OnGoldUpdate, so +=
        /// reads, saves and notifies once.
        /// </summary>
        public int GetMyGold
        {
            get
            {
                return PlayerPrefs.GetInt(myGold, 0);
            }
            set
            {
                PlayerPrefs.SetInt(myGold, value);
                if (OnGoldUpdate != null)
                {
                    OnGoldUpdate(GetMyGold);
                }
            }
        }
        public Action<int> OnGoldUpdate;
        #endregion
    }
}
