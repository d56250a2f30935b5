/// <summary>
/// Keys for EventManager. Listeners are matched by string value, so two keys with equal text would
/// share listeners.
/// </summary>
public class EventKey
{
    public const string TEST = "TEST";

    public const string GF_OnMove = "GF_OnMove";//玩家移动  传递参数 旋转角度（Quaternion)
    public const string GF_OnAttack = "GF_OnAttack";//玩家攻击  无参数

    public const string GF_CAUGHT = "GF_CAUGHT";//捕捉 参数  玩家ID（int）   
    public const string GF_CAUGHT_CHANGE = "GF_CAUGHT_CHANGE";//玩家捕捉状态改变 参数 玩家ID（int）

    public const string GF_CHANGEGRADE = "GF_CHANGEGRADE";//玩家积分改变 排序事件 无参数

    public const string GF_KILL = "GF_KILL";//玩家击飞 参数 玩家ID（int）

    public const string GF_GAMESTAR = "GF_GAMESTAR";//游戏开始 无参数

    public const string GF_GAMEOVER = "GF_GAMEOVER"; //游戏结束 无参数
}
