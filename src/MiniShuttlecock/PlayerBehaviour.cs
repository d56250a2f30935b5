/*
 * Base class for a player. It loads role settings on Awake, then on Start it registers with the
 * game data and sets its court half. Each physics step it runs a stamina model until the game
 * ends. Power drains while the player is not on standby and regenerates while it is. Regeneration
 * pauses for five seconds after power runs out, and the power level drives a three-level colour on
 * the game UI. Subclasses supply movement, attacks, serving, AI and reset through the abstract
 * members.
 */
using UnityEngine;

namespace MiniShuttlecock
{
    public abstract class PlayerBehaviour : MonoBehaviour, IPlayerBehaviour
    {
        private void Start()
        {
            OnStart();
        }
        private void Awake()
        {
            InitData();
        }
        /// <summary>
        /// Awake runs before Start, so RoleConfig is loaded before OnStart reads role.width.
        /// Dividing by 1/fixedDeltaTime turns per-second rates into per-step amounts. For example,
        /// with a 0.02 s step and a recovery of 10, addPower is 0.2.
        /// </summary>
        public virtual void InitData()
        {
            RoleConfig = ShuttleConfigMgr.GetRoleConfig(Kind);

            moveSpeed = RoleConfig.role.speed;

            addPower = RoleConfig.role.powerRecovery / (1f / Time.fixedDeltaTime);
            minPower = RoleConfig.role.powerConsume / (1f / Time.fixedDeltaTime);
            powerValue = RoleConfig.role.power;

            ServeBallPos = RoleConfig.role.ServeBallPos;
        }
        /// <summary>
        /// GameData is assigned in OnStart, so this works only after Start.
        /// </summary>
        public void SetSelf()
        {
            GameData.my = this;
        }
        #region

        public int GetPowerPercent
        {
            // The formula reduces to powerValue truncated to an int, which is a percentage only
            // when role.power is 100. For example, 57.8 gives 57.
            get { return (int)((powerValue / 100f) * 100f); }
        }
        public float moveSpeed = 40;

        //力量值
        public float powerValue = 100;

        //体重 
        public float bodyWight = 0.5f;
        public int Kind;
        //每秒增加的体力
        private float addPower;
        //每秒减少的体力
        private float minPower;

        /// <summary>
        /// This is the Time.time until which standby regeneration is suspended; 0 means there is no
        /// pause.
        /// </summary>
        private float pausePowerRegain = 0;
        private const float pausePowerRegainCD = 5;//加力量CD时间
        #endregion
        #region
        //运动范围
        public float LeftMoveRange;

        public float RightMoveRange;
        #endregion
        #region
        public EPlayerChair type;
        protected MiniShuttleGameMgr GameMgr;
        protected RoleConfigData RoleConfig;
        protected MiniShuttlecockData GameData;
        #endregion
        protected Vector2 ServeBallPos;
        #region
        public abstract bool IsMeetMove { get; set; }//当角色移动时不选中
        public abstract bool IsStandby { get; set; }
        #endregion
        #region
        public abstract void Attack();
        public abstract void Attack(string key);
        public abstract void AggravateAttack();
        public abstract void AggravateAttack(string key);
        public abstract void Skill_1();
        #endregion
        public abstract void MoveControl(float horizontal);
        #region
        public abstract void MoveControl(bool isMove, Vector3 pos);
        public abstract void OnUpdate();
        #endregion
        public abstract ShuttleConfigMgr.SkillAttribute GetSkillAttribute(string key);
        public abstract Vector3 GetServeBallPos();
        #region
        public abstract bool GetAIControl();
        public abstract void ResetGame();
        public abstract void GameOver();
        #endregion
        public virtual void OnStart()
        {
            GameMgr = MiniShuttleGameMgr.Instance;
            GameData = MiniShuttleGameMgr.Instance.GameData;
            GameData.AddPlayerData(this);
            if (type == EPlayerChair.Left)
            {
                // Each side gets half the court minus role.width at the centre. With length 20 and
                // width 1, the left player moves in -10 to -1 and the right player in 1 to 10. Any
                // other chair registers but sets no range and skips InitializeOver.
                LeftMoveRange = -ShuttleConfigMgr.GameData.length / 2;
                RightMoveRange = -RoleConfig.role.width;
                GameData.my = this;
                GameMgr.InitializeOver();
            }
            else if (type == EPlayerChair.Right)
            {
                LeftMoveRange = RoleConfig.role.width;
                RightMoveRange = ShuttleConfigMgr.GameData.length / 2;
                GameData.enemy = this;
                GameMgr.InitializeOver();
            }
        }
        public EPlayerChair GetChairType()
        {
            return type;
        }
        /// <summary>
        /// Type 0 spends value, type 1 adds it only while on standby, and any other type only
        /// clamps. This parameter hides the chair field of the same name.
        /// </summary>
        public virtual void PowerBehaviour(int type, float value)
        {
            if (type == 0)
            {
                //消耗力量值
                powerValue -= value;
            }
            else if (type == 1)
            {
                if (IsStandby)
                    powerValue += value;
            }
            powerValue = Mathf.Clamp(powerValue, 0, RoleConfig.role.power);
        }
        public virtual void PowerBehaviour()
        {
            if (!IsStandby)
                powerValue -= minPower;
            else
            {
                if (pausePowerRegain < Time.time)
                    powerValue += addPower;
            }
            if (powerValue <= 0)
            {
                // A pause starts only when none is running, so further steps at zero do not extend
                // it. Combined with the final clamp, power stays at 0 until the pause ends.
                if (pausePowerRegain < Time.time)
                {
                    pausePowerRegain = Time.time + pausePowerRegainCD;
                }
            }
            // The colour level is chosen from the unclamped value. Below attenuation1.maxPower
            // gives level 0, below attenuation2.maxPower gives 1, and anything else gives 2.
            if (powerValue < RoleConfig.role.attenuation1.maxPower)
            {
                MiniShuttleGameMgr.Instance.uiGame.SetColor(type, 0);
            }
            else if (powerValue < RoleConfig.role.attenuation2.maxPower)
                MiniShuttleGameMgr.Instance.uiGame.SetColor(type, 1);
            else
                MiniShuttleGameMgr.Instance.uiGame.SetColor(type, 2);

            powerValue = Mathf.Clamp(powerValue, 0, RoleConfig.role.power);
        }

        public void FixedUpdate()
        {
            // Once the game is over, power stops changing and its colour stops refreshing.
            if (MiniShuttleGameMgr.Instance.GetGameState == EGameState.GameOver)
                return;
            PowerBehaviour();
        }
        public float GetPowerValue()
        {
            return powerValue;
        }

        private int colorIndex;
        private bool attenuation2;
        private bool attenuation1;
        private bool attenuation0;

        public void ResetPower()
        {
            powerValue = RoleConfig.role.power;
        }
    }
}
