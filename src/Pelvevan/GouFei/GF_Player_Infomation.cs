namespace Pelvevan.GouFei {
    /// <summary>
    /// 玩家信息
    /// </summary>
    public class GF_Player_Infomation {
        /// <summary>
        /// 角色ID(0 - 单机   1 - 联机)
        /// </summary>
        public int player_ID;

        /// <summary>
        /// 昵称
        /// </summary>
        public string name;

        /// <summary>
        /// 模型编号
        /// </summary>
        public int model;

        /// <summary>
        /// 控制器所有玩家
        /// </summary>
        public bool own;
    }
}
