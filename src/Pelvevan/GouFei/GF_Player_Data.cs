namespace Pelvevan.GouFei {
    /// <summary>
    /// 玩家数据
    /// </summary>
    public class GF_Player_Data {
        /// <summary>
        /// 角色ID(0 - 单机   1 - 联机)
        /// </summary>
        public int ID;

        /// <summary>
        /// 昵称
        /// </summary>
        public string name;

        /// <summary>
        /// 血量
        /// </summary>
        public int hp;

        /// <summary>
        /// 伤害
        /// </summary>
        public int hurt;

        /// <summary>
        /// 移速
        /// </summary>
        public float speed;

        /// <summary>
        /// 击杀数
        /// </summary>
        public int kill;

        /// <summary>
        /// 得分
        /// </summary>
        public int score;

        /// <summary>
        /// 存活状态
        /// </summary>
        public bool alive;

        /// <summary>
        /// 被捕获状态
        /// </summary>
        public bool caught;

        /// <summary>
        /// 猎人ID
        /// </summary>
        public int hunter_ID;

        public GF_Player_Data() {
            // A new player counts as dead until Reset, so Update and CanMove do nothing before the
            // first Relive.
            alive = false;
        }

        public bool CanMove {
            get {
                // Being held stops both moving and attacking until the player is released or
                // respawns.
                return alive && !caught;
            }
        }

        public bool CanAttack {
            get {
                return alive && !caught;
            }
        }

        public void Reset() {
            hp = GF_Config.HP;
            hurt = GF_Config.Hurt;
            speed = GF_Config.Speed_Move;
            kill = 0;
            score = 0;

            alive = true;
            caught = false;
            // -1 means no hunter; the hook and prey code test for this value.
            hunter_ID = -1;
        }
    }
}
