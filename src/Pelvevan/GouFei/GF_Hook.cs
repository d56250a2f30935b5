/*
 * Drives a grappling hook that flies forward, bounces off whatever it hits, and catches objects on
 * the "Prey" layer. The hook does not move by itself: GF_Player_Hand calls Move or MoveToTarget
 * every frame. The hook's own Update only drags caught players along while it is Forward or Back.
 * A catch is recorded in the shared GF_Game prey lists, keyed by player ID, and then
 * CallBack_Return lets the owner start pulling back. Attack_Start must run before a throw, because
 * it zeroes the angle that the bounce code writes into.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pelvevan.GouFei {
    /// <summary>
    /// 抓钩
    /// </summary>
    public class GF_Hook : MonoBehaviour {
        /// <summary>
        /// Scratch values for the bounce in OnCollisionEnter. They are kept as fields so that
        /// c_angle's x and z stay at the zero set by Attack_Start.
        /// </summary>
        private ContactPoint point_contact;
        private Vector3 dir_now;
        private Vector3 dir_new;
        private Vector3 c_angle;
        private Quaternion c_rotation;

        /// <summary>
        /// Invoked after each new catch. GF_Player_Hand sets it so the hook only turns back if it
        /// is still flying forward.
        /// </summary>
        public System.Action CallBack_Return;

        /// <summary>
        /// Starts as Idle, the enum default, so nothing follows, catches or bounces until
        /// Attack_Start.
        /// </summary>
        private Hook_State m_state;
        private Transform m_target;
        private GF_Game m_game;

        private float speed;

        private int player_ID;

        /// <summary>
        /// 抓钩状态
        /// </summary>
        private enum Hook_State {
            Idle,
            Forward,
            Back
        }

        private void Awake() {
            m_target = transform;

            // Prey bookkeeping lives in the shared GF_Game, so every hook and player reads the
            // same lists.
            m_game = Pelvevan.Main.FenraTra.Instance.DataCenter.Get<GF_Game>("GF_Game");
        }

        /// <summary>
        /// Caught players are pulled toward the hook in both directions of travel, so they trail it
        /// out and back.
        /// </summary>
        private void Update() {
            switch (m_state) {
                case Hook_State.Forward:
                    Prey_Follow();
                    break;
                case Hook_State.Back:
                    Prey_Follow();
                    break;
            }
        }

        /// <summary>
        /// 一定要加 <Rigidbody></Rigidbody>,否则Hook的子集无法检测到物体
        /// </summary>
        /// <param name="collider"></param>
        private void OnTriggerEnter(Collider collider) {
            // Catching works both going out and coming back. Prey_Caught itself filters out the
            // owner and prey it already holds.
            switch (m_state) {
                case Hook_State.Forward:
                    if (collider.gameObject.layer == LayerMask.NameToLayer("Prey")) {
                        Prey_Caught(collider.gameObject);
                    }
                    break;
                case Hook_State.Back:
                    if (collider.gameObject.layer == LayerMask.NameToLayer("Prey")) {
                        Prey_Caught(collider.gameObject);
                    }
                    break;
            }
        }

        /// <summary>
        /// 检测碰撞，向前发射时可以多次反弹
        /// </summary>
        /// <param name="collision"></param>
        private void OnCollisionEnter(Collision collision) {
            // Bounces only happen on the way out. On the way back the hook retraces chain points
            // and ignores collisions.
            switch (m_state) {
                case Hook_State.Forward:
                    point_contact = collision.contacts[0];

                    // Reflecting the hook's current forward axis about the surface normal gives
                    // the outgoing direction, like a mirror bounce.
                    dir_now = transform.TransformDirection(Vector3.forward);
                    dir_new = Vector3.Reflect(dir_now, point_contact.normal);

                    //只因动点比较少，用平滑方法会出现不自然的转向现象，而且角度有点偏移，所以直接设置角度
                    c_rotation = Quaternion.FromToRotation(Vector3.forward, dir_new);
                    // Only yaw is kept, so the hook stays level even if the contact normal tilts
                    // up or down.
                    c_angle.y = c_rotation.eulerAngles.y;
                    m_target.eulerAngles = c_angle;
                    break;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(int player_ID) {
            this.player_ID = player_ID;
        }

        public void Default() {
            // Called on reset so the hook uses the configured attack speed both for its own travel
            // and for dragging prey.
            speed = GF_Config.Speed_Attack;
        }

        /// <summary>
        /// 开始攻击
        /// </summary>
        public void Attack_Start(Quaternion rotation) {
            c_rotation = rotation;
            // Clearing the angle keeps later bounces, which set only y, from inheriting pitch or
            // roll.
            c_angle = Vector3.zero;

            m_target.rotation = c_rotation;
            m_state = Hook_State.Forward;
        }

        /// <summary>
        /// 攻击返回
        /// </summary>
        public void Attack_Return() {
            m_state = Hook_State.Back;
        }

        /// <summary>
        /// 攻击结束
        /// </summary>
        public void Attack_End() {
            // Every player this hook was holding is released in GF_Game before the hook goes idle.
            m_game.Prey_Clear(player_ID);
            m_state = Hook_State.Idle;
        }

        /// <summary>
        /// 移动
        /// </summary>
        public void Move() {
            // Translate is in local space, so the hook travels along its own facing, which bounces
            // have already rotated.
            m_target.Translate(Vector3.forward * Time.deltaTime * speed);
        }

        /// <summary>
        /// 向定值靠拢
        /// </summary>
        /// <param name="position"></param>
        public void MoveToTarget(Vector3 position) {
            // MoveTowards never overshoots: with speed 10 and a frame of 0.02 s, the hook advances
            // at most 0.2 units toward the point.
            m_target.position = Vector3.MoveTowards(m_target.position, position, Time.deltaTime * speed);
        }

        public void SetPosition(Vector3 position) {
            m_target.position = position;
        }

        public void SetRotation(Quaternion rotation) {
            m_target.rotation = rotation;
        }

        public Vector3 GetPosition() {
            return m_target.position;
        }

        /// <summary>
        /// 抓钩抓到食物
        /// </summary>
        /// <param name="go"></param>
        private void Prey_Caught(GameObject go) {
            GF_Prey prey = go.GetComponent<GF_Prey>();
            // Skips the hook's own player and any prey this player already holds, so a repeated
            // trigger does not add it twice.
            if (prey.player_ID != player_ID && prey.hunter_ID != player_ID) {
                // A hunter ID of -1 means nobody holds the prey. Otherwise it is taken away from
                // its current hunter first, so only one hunter holds it.
                if (prey.hunter_ID != -1) {
                    m_game.Prey_Remove(prey.hunter_ID, prey.player_ID);
                }

                m_game.Prey_Add(player_ID, prey.player_ID);

                // The return is requested after the prey list has been updated, so the trip back
                // already drags the new catch.
                if (CallBack_Return != null) {
                    CallBack_Return();
                }
            }
        }

        /// <summary>
        /// 食物跟随抓钩
        /// </summary>
        private void Prey_Follow() {
            // The list comes from GF_Game for this player's ID and may be null or empty when
            // nothing is held.
            List<GF_Player> prey = m_game.Prey(player_ID);
            if (prey != null && prey.Count > 0) {
                for (int i = 0; i < prey.Count; i++) {
                    prey[i].Follow(m_target.position, speed);
                }
            }
        }
    }
}
