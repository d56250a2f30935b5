using UnityEngine;

namespace Pelvevan.GouFei {
    /// <summary>
    /// 猎物
    /// </summary>
    public class GF_Prey : MonoBehaviour {
        /// <summary>
        /// 玩家ID
        /// </summary>
        [HideInInspector]
        public int player_ID;

        /// <summary>
        /// 猎人ID
        /// </summary>
        [HideInInspector]
        public int hunter_ID;

        /// <summary>
        /// 被捕获状态
        /// </summary>
        [HideInInspector]
        public bool caught;

        /// <summary>
        /// 猎物身体
        /// </summary>
        public GF_Player m_target;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="player_ID"></param>
        public void Init(int player_ID) {
            // The ID is compared with the hook's player_ID so a hook ignores its owner's own prey
            // collider.
            this.player_ID = player_ID;
        }

        /// <summary>
        /// 被捕获
        /// </summary>
        /// <param name="caught"></param>
        /// <param name="hunter_ID"></param>
        public void Caught(bool caught, int hunter_ID = -1) {
            // The caught state and the hunter are set together; hunter_ID falls back to -1 when no
            // hunter is passed, matching the not-caught marker.
            this.caught = caught;
            this.hunter_ID = hunter_ID;
        }
    }
}
