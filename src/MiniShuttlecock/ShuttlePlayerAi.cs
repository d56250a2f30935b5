/*
 * AI companion to ShuttlePlayer on the same object. Start subscribes to the game's AttackBall
 * event, sets the difficulty from the grading data and builds a one-state machine. When the
 * opponent hits, OnAttackBall rolls an error value, GetRandom picks a weighted animation and the
 * shuttle's predicted path sets PerfectMovePoint and PerfectAnimPoint. The state's update callback
 * steps the player toward PerfectMovePoint and swings once the shuttle nears PerfectAnimPoint.
 * Update handles idle wandering between rallies.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLor;
using PrireLor.FSM;

namespace MiniShuttlecock
{
    public class ShuttlePlayerAi : MonoBehaviour
    {
        public enum EAILevel
        {
            Level_1 = 1,
            Level_2 = 2,
            Level_3 = 3,
            Level_4 = 4,
            Level_5 = 5,
            Level_6 = 6,
            Level_7 = 7,
            Level_8 = 8,
            Level_9 = 9,
            Level_10 = 10,
        }
        public EAILevel Level = EAILevel.Level_1;
        /// <summary>
        /// (10 - level) × 10, so Level_1 gives 90 and Level_10 gives 0.
        /// </summary>
        int ErrorProbability
        {
            get { return (10 - (int)Level) * 10; }
        }
        int CurErrorProbability=0;
        /// <summary>
        /// CurErrorProbability is rolled 0..100 on each opposing hit. At Level_10 it is never below
        /// 0, so no error occurs. At Level_1, any roll of 0..89 counts as an error.
        /// </summary>
        bool IsTriggerError
        {
            get { return CurErrorProbability < ErrorProbability; }
        }

        /// <summary>
        /// 区域范围
        /// </summary>
        float area = 6f;

        ShuttlePlayer player;
        StateMachine mach;
        IState curState = null;
        /// <summary>
        /// Where the shuttle should be when the swing starts.
        /// </summary>
        Vector2 PerfectAnimPoint;
        /// <summary>
        /// Target position that the state update walks toward. Its y is set to 0.5 when a hit is
        /// planned.
        /// </summary>
        public Vector2 PerfectMovePoint;
        //静止位置
        Vector3 initPos;
        public List<AIAnimAttribute> AIAnimData = new List<AIAnimAttribute>();
        AIAnimAttribute CurAnimData;

        /// <summary>
        /// False while the AI is waiting to hit an incoming shuttle. Set true once it swings, or
        /// when this player was the last to hit.
        /// </summary>
        [HideInInspector]
        public bool IsAttackBall = true;

        [HideInInspector]
        public bool IsOnFreeMove = true;
        float curTime = 0f;
        /// <summary>
        /// 移动速度插值
        /// </summary>
        public Vector3 move;
        float WaitServeBall;

        private void Start()
        {
            if (GetComponent<ShuttlePlayer>() != null)
            {
                player = GetComponent<ShuttlePlayer>();
            }
            MiniShuttleGameMgr.Instance.AttackBall += OnAttackBall;

            initPos = transform.position;
            // The rest position is jittered by up to 1.5 in x so that it varies between games.
            initPos.x += Random.Range(-1.5f, 1.5f);
            PerfectMovePoint = initPos;
            InitFSM();
            GradingData data = MiniShuttleGameMgr.Instance.GameData.GetLocalGameData(MiniShuttleGameMgr.Instance.GameData.GetGradingLevel());
            // A kind outside 1..6 leaves Level at its Inspector value. Kinds 5 and 6 both give
            // Level_10.
            switch (data.kind)
            {
                case 1:
                    Level = EAILevel.Level_1;
                    break;
                case 2:
                    Level = EAILevel.Level_4;
                    break;
                case 3:
                    Level = EAILevel.Level_6;
                    break;
                case 4:
                    Level = EAILevel.Level_8;
                    break;
                case 5:
                    Level = EAILevel.Level_10;
                    break;
                case 6:
                    Level = EAILevel.Level_10;
                    break;

            }

        }
        /// <summary>
        /// 初始化状态机
        /// </summary>
        void InitFSM()
        {
            // Only AIMode0 is added, so OnRandomSwitchState always lands on it.
            mach = new StateMachine("AI");

            State node1 = new State("AIMode0");
            node1.OnStateEnter += (s) =>
            {
                OnStateEnterAIMode0();
            };
            node1.OnStateUpdate += () =>
            {
                OnStateUpdateAIMode0();
            };
            node1.OnStateExit += (s) =>
            {
                OnStateExitAIMode0();
            };
            mach.AddState(node1);

            mach.MachineStart();
            OnRandomSwitchState();
        }
        void OnRandomSwitchState()
        {
            // The integer Random.Range excludes its upper bound, giving an index from 0 to
            // Count-1.
            IState state = mach.AllStates[Random.Range(0, mach.AllStates.Count)];
            mach.SwitchState(new Transition(mach.Current,
              state,
              null));
            curState = state;
        }
        /// <summary>
        /// 落图回调
        /// </summary>
        /// <param name="player"></param>
        void OnAttackBall(PlayerBehaviour player)
        {
            // After its own hit, the AI wanders. After the opponent's hit, it stops wandering,
            // rolls a fresh error value and plans the return.
            if (player == this.player)
            {
                IsAttackBall = true;
                IsOnFreeMove = true;
            }
            else
            {
                IsAttackBall = false;
                IsOnFreeMove = false;
                CurErrorProbability = Random.Range(0, 101);
                OnFSMAttackBall(curState);
            }
        }
        /// <summary>
        /// 自由移动 逻辑
        /// </summary>
        /// <param name="FSM"></param>
        void OnFreeMove(IState FSM)
        {
            // The serving player stays at its set point instead of wandering.
            if (MiniShuttleGameMgr.Instance.GameData.ServeBallPlayer == player)
            {
                return;
            }
            if (FSM.StateName == "AIMode0")
            {
                if ((curTime < Time.time))
                {
                    // The enum has 10 values, so the base interval is (11 - level) × 0.5 seconds,
                    // then randomised by ±0.5. Level_1 waits 4.5–5.5 s between new targets;
                    // Level_10 waits 0–1 s. Only x is changed.
                    float time = (System.Enum.GetValues(typeof(EAILevel)).Length + 1 - (int)Level) * 0.5f;
                    curTime = Time.time + Random.Range(time - 0.5f, time + 0.5f);
                    PerfectMovePoint.x = Random.Range(2.5f, 7.5f);
                }


            }
        }

        private void Update()
        {
            if (IsOnFreeMove)
                OnFreeMove(curState);
        }

        /// <summary>
        /// AI 攻击 逻辑
        /// </summary>
        /// <param name="FSM"></param>
        void OnFSMAttackBall(IState FSM)
        {
            if (FSM.StateName == "AIMode0")
            {
                CurAnimData = GetRandom();
                // Only an empty animation list gives null; no return is planned then.
                if (CurAnimData == null) { Debug.Log("CurAnimData is null"); return; }
                PathAttribute pathData = (MiniShuttleGameMgr.Instance.GameData.Shuttlecock as MiniShuttlecockBehaviour).GetPathAttribute(CurAnimData.FootHight, CurAnimData.ColliderEnterTime);
                //球网球外运算 设置随机误差限定球网等错误原因
                if (pathData != null)
                {
                    // On an error roll, an out-of-bounds prediction is reclassified so the AI
                    // still chases a ball that will land out.
                    if (IsTriggerError && pathData.BallType == EBallType.OutBounds)
                    {
                        pathData.BallType = EBallType.None;
                    }
                    // For a net or out ball, the previous targets are kept and no hit is planned.
                    if (!(pathData.BallType == EBallType.BallNet || pathData.BallType == EBallType.OutBounds))
                    {
                        PerfectAnimPoint = pathData.FrontFootAnimPoint;
                        PerfectMovePoint = pathData.FrontFootMovePoint;
                        if (IsTriggerError)
                        {
                            PerfectMovePoint.x += Random.Range(-2f, 2f);
                            PerfectAnimPoint.x += Random.Range(-1f, 1f);
                        }
                        // Shifts the stand point by the animation's WightOffse: toward -x for Left
                        // and +x for Right.
                        PerfectMovePoint.x += player.type != EPlayerChair.Right ? -CurAnimData.WightOffse : CurAnimData.WightOffse;
                        PerfectMovePoint.y = 0.5f;
                    }
                }

            }
        }

        void OnStateEnterAIMode0()
        {
        }

        /// <summary>
        /// 状态机 执行 逻辑  
        /// </summary>
        void OnStateUpdateAIMode0()
        {
            // Does nothing while a rally or game is over.
            if (MiniShuttleGameMgr.Instance.GetGameState == EGameState.MinOver || MiniShuttleGameMgr.Instance.GetGameState == EGameState.BallNet || MiniShuttleGameMgr.Instance.GetGameState == EGameState.GameOver)
            {
                return;
            }

            Vector3 pos = MiniShuttleGameMgr.Instance.GameData.Shuttlecock.GetShuttlecockPosition();
            if (!IsAttackBall || IsOnFreeMove)
            {
                // Steps toward the target at the player's speed scaled by the stamina multiplier.
                // Otherwise, MoveControl reapplies the last stepped position with movement off.
                move = Vector3.MoveTowards(transform.position, PerfectMovePoint, player.moveSpeed * Time.deltaTime * player.GetMoveAffectValue);
                player.MoveControl(true, move);
            }
            else
                player.MoveControl(false, move);
            if (MiniShuttleGameMgr.Instance.GameData.IsServeBall == false && MiniShuttleGameMgr.Instance.GameData.ServeBallPlayer == player)
            {
                // The serve fires once its wait time has passed and the AI is within 1 unit of its
                // target. It uses the fully gated Attack.
                if (MiniShuttleGameMgr.Instance.GameData.AIServeBallWait < Time.time)
                {
                    if (Vector3.Distance(transform.position, PerfectMovePoint) < 1f)
                    {
                        player.Attack();
                    }
                }
            }
            if (MiniShuttleGameMgr.Instance.GameData.IsServeBall && !IsAttackBall && IsTriggerError)
            {
                float pointDis = Vector3.Distance(pos, PerfectAnimPoint);
                // The error branch uses a wide trigger radius, so it swings early or late. At
                // Level_1 (90) with a roll of 40: 0.1 + 1.8 + 0.4 = 2.3. At Level_9 (10) with a
                // roll of 5: 0.1 + 0.2 + 0.05 = 0.35.
                float hitRange = 0.1f + (ErrorProbability * 0.02f) + (CurErrorProbability * 0.01f);
                if (pointDis < hitRange)
                {
                    if (CurAnimData.AnimKey == "HangUpsideDown")
                    {
                        player.Skill_1();
                        player.PowerBehaviour(0, 10f);
                    }
                    else
                    {
                        // A roll of 51..100 (50 of 101 values) picks the normal kick; otherwise
                        // the kick is aggravated.
                        if (Random.Range(0, 101) > 50)
                        {
                            player.Attack(CurAnimData.AnimKey);
                            player.PowerBehaviour(0, 5f);
                        }
                        else
                        {
                            player.AggravateAttack(CurAnimData.AnimKey);
                            player.PowerBehaviour(0, 5f);
                        }
                    }

                    // Set even if the player method returned early, so no second swing is tried
                    // this rally.
                    IsAttackBall = true;
                }
            }
            if (MiniShuttleGameMgr.Instance.GameData.IsServeBall && !IsAttackBall && !IsTriggerError)
            {
                float pointDis = Vector3.Distance(pos, PerfectAnimPoint);
                // Without an error, the swing waits until the shuttle is within 0.10 of the
                // planned point.
                if (pointDis < 0.10f)
                {
                    if (CurAnimData.AnimKey == "HangUpsideDown")
                    {
                        player.Skill_1();
                    }
                    else
                    {
                        if (transform.position.x > area)
                        {
                            player.AggravateAttack(CurAnimData.AnimKey);
                        }
                        else
                        {
                            player.Attack(CurAnimData.AnimKey);
                        }
                    }
                    IsAttackBall = true;
                }
            }
        }

        void OnStateExitAIMode0()
        {
        }


        AIAnimAttribute GetRandom()
        {
            // Inclusive bounds: a roll that lands on a boundary goes to the earlier entry. Entries
            // with probability 0 still catch a roll equal to their start value. The roll stays
            // within the probabilities' total, so a total below 100 still picks an entry.
            int total = 0;
            for (int i = 0; i < AIAnimData.Count; i++)
            {
                total += AIAnimData[i].probability;
            }
            // For example, probabilities 30, 50 and 20 make ranges [0,30], [30,80] and [80,100]: a
            // roll of 30 picks the first entry and 55 picks the second. Totals above 100 cap the
            // roll at 100, so entries starting past 100 are never chosen. An empty list gives a
            // total of 0 and returns null.
            int roll = Random.Range(0, Mathf.Min(total, 100) + 1);
            List<Vector2Int> indexs = new List<Vector2Int>();
            int currenPro = 0;
            for (int i = 0; i < AIAnimData.Count; i++)
            {
                Vector2Int vector = new Vector2Int(currenPro, currenPro + AIAnimData[i].probability);
                indexs.Add(vector);
                currenPro = currenPro + AIAnimData[i].probability;
                if (roll >= vector.x && roll <= vector.y)
                {
                    return AIAnimData[indexs.IndexOf(vector)];
                }
            }
            return null;
        }

        private void OnDestroy()
        {
            mach = null;
        }
    }

    /// <summary>
    /// One AI kick option. FootHight and ColliderEnterTime are passed to GetPathAttribute to
    /// predict where to meet the ball, WightOffse shifts the stand point, and probability is its
    /// weight in GetRandom.
    /// </summary>
    [System.Serializable]
    public class AIAnimAttribute
    {
        public string AnimKey;
        public float FootHight;
        public float ColliderEnterTime;
        public float WightOffse;
        public int probability;
    }
}
