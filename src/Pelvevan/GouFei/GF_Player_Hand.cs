/*
 * Runs the hand weapon: throws the hook, lays chain points behind it, and reels it back along
 * them. While the hook flies forward, a point is appended every 0.5 units of hook travel until the
 * count reaches number_limit. Meanwhile, every 0.5 units the player moves, a point is inserted at
 * the chain's player end. On return the hook retraces the points from the hook end back, and with
 * none left the throw ends. data_chain holds the positions. item_chains holds visible link objects
 * with matching indices, which are reused or hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Pelvevan.GouFei {
    /// <summary>
    /// 玩家武器
    /// </summary>
    public class GF_Player_Hand : MonoBehaviour {
        /// <summary>
        /// 链条数据
        /// </summary>
        private struct GF_Chain_Data {
            public Vector3 position;
            public Quaternion rotation;

            /// <summary>
            /// Records a snapshot of the transform, so later moves of the hook do not change stored
            /// points.
            /// </summary>
            public GF_Chain_Data(Transform target) {
                position = target.position;
                rotation = target.rotation;
            }
        }

        /// <summary>
        /// 链条父级节点
        /// </summary>
        private Transform chain_parent;

        /// <summary>
        /// 链条预制体
        /// </summary>
        private GameObject chain_prefab;

        /// <summary>
        /// 链条轨迹
        /// </summary>
        private LineRenderer chain_line;

        /// <summary>
        /// 抓钩
        /// </summary>
        private GF_Hook m_hook;

        /// <summary>
        /// 抓钩状态
        /// </summary>
        private Hook_Stage _hook_state;
        /// <summary>
        /// Start, Return and End are requests that the setter turns into Forward, Back and Idle.
        /// Readers only ever see Idle, Forward or Back.
        /// </summary>
        public Hook_Stage m_hook_state {
            get { return _hook_state; }
            set {
                _hook_state = value;
                switch (_hook_state) {
                    case Hook_Stage.Start:
                        _hook_state = Hook_Stage.Forward;
                        break;
                    case Hook_Stage.Return:
                        _hook_state = Hook_Stage.Back;
                        break;
                    case Hook_Stage.End:
                        _hook_state = Hook_Stage.Idle;
                        break;
                }
            }
        }

        /// <summary>
        /// 抓钩据点
        /// </summary>
        public Transform hook_point;

        /// <summary>
        /// 抓钩范围
        /// </summary>
        public Transform hook_arena;

        /// <summary>
        /// 链条集合
        /// </summary>
        private List<GF_Chain_Data> data_chain = new List<GF_Chain_Data>();
        private List<GF_Chain> item_chains = new List<GF_Chain>();

        /// <summary>
        /// 玩家上一帧
        /// </summary>
        private Vector3 position_player;

        /// <summary>
        /// 发射中,达到最后据点时存储值;攻击返回时作为零碎链条的末点.
        /// </summary>
        private Vector3 position_pre;

        /// <summary>
        /// 发射中,计算末点与玩家的距离;攻击返回时计算抓钩与末点的距离.
        /// </summary>
        private Vector3 position_now;

        private int player_ID;
        private int number_attack;
        private int number_limit;

        private void Awake() {
            chain_parent = transform.Find("Chain_Parent");
            chain_prefab = transform.Find("Chain_Parent/Chain_Prefab").gameObject;
            chain_line = transform.Find("Cahin_Line").GetComponent<LineRenderer>();
            m_hook = transform.Find("GF_Hook").GetComponent<GF_Hook>();
            // A catch reverses the hook only while it is flying forward. A catch on the way back
            // has no effect on the state.
            m_hook.CallBack_Return = delegate () {
                if(m_hook_state == Hook_Stage.Forward) {
                    Attack_Return();
                }
            };
        }

        private void Update() {
            // The player end is updated before the hook end, so points inserted this frame are
            // already in the chain the hook works on.
            Update_Player();
            Update_Hook();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="player_ID"></param>
        public void Init(int player_ID) {
            this.player_ID = player_ID;

            m_hook.Init(this.player_ID);
            m_hook_state = Hook_Stage.Idle;
        }

        public void Default() {
            // The reach goes back to the starting number of chain points, dropping any extension
            // gained from kills.
            number_limit = GF_Config.Attack_Number_Now;

            Chain_Clear();
            m_hook.Default();
            m_hook.SetPosition(hook_point.position);
            m_hook_state = Hook_Stage.Idle;
        }

        /// <summary>
        /// 当击杀玩家后，增加武器射程
        /// </summary>
        public void Attack_Length() {
            number_limit++;
            number_limit = Mathf.Min(number_limit, GF_Config.Attack_Number_Max);
        }

        /// <summary>
        /// 开始攻击
        /// </summary>
        public void Attack_Start(Quaternion rotation) {
            number_attack = 0;
            // The first point is compared against (0, -1, 0), so one is laid as soon as the hook
            // is 0.5 units from it.
            position_pre = Vector3.down;
            position_player = hook_point.position;
            m_hook.Attack_Start(rotation);
            m_hook_state = Hook_Stage.Start;
        }

        /// <summary>
        /// 攻击返回
        /// </summary>
        public void Attack_Return() {
            m_hook.Attack_Return();
            m_hook_state = Hook_Stage.Return;
        }

        /// <summary>
        /// 攻击完成
        /// </summary>
        public void Attack_End() {
            m_hook.Attack_End();
            m_hook_state = Hook_Stage.End;
            // Extra pooled links are trimmed after each throw, so pooled links do not keep growing
            // over many throws.
            Chain_Limit();
        }

        /// <summary>
        /// 玩家链条
        /// </summary>
        private void Update_Player() {
            switch (m_hook_state) {
                case Hook_Stage.Forward:
                    // While the hook is out, the player moving more than 0.5 units adds a point at
                    // index 0, keeping the chain joined to the hand.
                    if (Vector3.Distance(hook_point.position, position_player) > 0.5f) {
                        position_player = hook_point.position;
                        Chain_Insert(hook_point);
                    }
                    break;
                case Hook_Stage.Back:
                    if (Vector3.Distance(hook_point.position, position_player) > 0.5f) {
                        position_player = hook_point.position;
                        Chain_Insert(hook_point);
                    }
                    break;
                case Hook_Stage.Idle:
                    // At rest the hook is pinned to the hand every frame, so it moves with the
                    // player.
                    m_hook.SetPosition(hook_point.position);
                    break;
            }
        }

        /// <summary>
        /// 抓钩链条
        /// </summary>
        private void Update_Hook() {
            switch (m_hook_state) {
                case Hook_Stage.Forward:
                    m_hook.Move();

                    // A point is laid at each 0.5 units of travel. Example: with number_limit 5,
                    // the fifth point triggers the return.
                    if (Vector3.Distance(m_hook.GetPosition(), position_pre) > 0.5f) {
                        Chain_Add(m_hook.transform);

                        position_pre = m_hook.GetPosition();
                        number_attack++;

                        if (number_attack >= number_limit) {
                            Attack_Return();
                        }
                    }
                    break;
                case Hook_Stage.Back:
                    // position_pre now marks the next point to retrace, not the last one laid.
                    m_hook.MoveToTarget(position_pre);

                    // Within 1 unit of the target, the next point is popped. The hook takes that
                    // point's stored rotation and heads for it, so it follows the outgoing path in
                    // reverse.
                    if (Vector3.Distance(m_hook.GetPosition(), position_pre) < 1) {
                        if (data_chain.Count > 0) {
                            Chain_Remove();
                        } else {
                            Attack_End();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 添加链条
        /// </summary>
        /// <param name="target"></param>
        private void Chain_Add(Transform target) {
            data_chain.Add(new GF_Chain_Data(target));
            Chain_DrawLine();

            // Pooled links are reused by index, and a new one is made only when the chain is
            // longer than the pool.
            if (data_chain.Count > item_chains.Count) {
                GF_Chain chain = Chain_Create();
                chain.SetPosition(target.position);
                chain.SetActive(true);
                item_chains.Add(chain);
            } else {
                GF_Chain chain = item_chains[data_chain.Count - 1];
                chain.SetPosition(target.position);
                chain.SetActive(true);
            }
        }

        /// <summary>
        /// 插入链条
        /// </summary>
        /// <param name="target"></param>
        /// <param name="index"></param>
        private void Chain_Insert(Transform target, int index = 0) {
            data_chain.Insert(index, new GF_Chain_Data(target));

            Chain_DrawLine();

            GF_Chain chain = Chain_Create();
            chain.SetPosition(target.position);
            chain.SetActive(true);
            // Inserting always makes a new link object, so item_chains can end up longer than
            // data_chain between throws; Attack_End trims the hidden links past 41 with Chain_Limit.
            item_chains.Insert(index, chain);
        }

        /// <summary>
        /// 移除链条
        /// </summary>
        private void Chain_Remove() {
            // Points are always removed from the hook end, which is the last index.
            int index = data_chain.Count - 1;

            GF_Chain_Data data = data_chain[index];
            position_pre = data.position;
            m_hook.SetRotation(data.rotation);

            data_chain.RemoveAt(index);
            Chain_DrawLine();

            // The link is hidden, not destroyed, so a later Chain_Add can reuse it.
            item_chains[index].SetActive(false);
        }

        /// <summary>
        /// 链条上限
        /// </summary>
        private void Chain_Limit() {
            if (item_chains.Count > 40) {
                for (int i = item_chains.Count - 1; i > 40; i--) {
                    item_chains[i].Destroy();
                    item_chains.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 链条清零
        /// </summary>
        private void Chain_Clear() {
            // Unlike Chain_Limit, this destroys every link object and empties the pool, as Default
            // requires.
            data_chain.Clear();
            chain_line.positionCount = 0;
            for (int i = 0; i < item_chains.Count; i++) {
                Destroy(item_chains[i].gameObject);
            }
            item_chains.Clear();
        }

        /// <summary>
        /// 更新轨迹位置点
        /// </summary>
        private void Chain_DrawLine() {
            // The line is rebuilt in full from data_chain every time the chain changes, so it
            // always matches the stored points.
            chain_line.positionCount = data_chain.Count;
            for (int i = 0; i < data_chain.Count; i++) {
                chain_line.SetPosition(i, data_chain[i].position);
            }
        }

        private GF_Chain Chain_Create() {
            GameObject ins = Instantiate(chain_prefab, chain_parent);
            return ins.GetComponent<GF_Chain>();
        }
    }
}
