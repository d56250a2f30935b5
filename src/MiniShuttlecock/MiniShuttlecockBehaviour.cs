/*
 * Moves the shuttlecock along a precomputed flight path, one point per physics tick. AddForce
 * builds the path from the current position, and FixedUpdate steps through it with GetCurframe,
 * which also ends the rally by setting MinOver at the last point. EnterCollider stops stepping and
 * hands motion to DOTween moves, either settling the shuttlecock on a plane or dropping it from
 * the net. GetPathAttribute, PerfectAttackPoint and AIPerfectAttackTime only read the current path
 * so players and AI can plan their strokes. path and curMoveframe are the shared state, and
 * SetPhysicsPathActive and ResetGame clear both.
 */
using DG.Tweening;
using UnityEngine;

namespace MiniShuttlecock
{
    /// <summary>
    /// 挂在羽毛球上的控制脚本
    /// </summary>
    public class MiniShuttlecockBehaviour : MonoBehaviour, IShuttlecockBehaviour
    {
        /// <summary>
        /// Serialized so that the "Do AddForce" context menu can replay the last velocity that
        /// AddForce stored.
        /// </summary>
        [SerializeField] private Vector3 addedV;
        private Vector3 addedF;
        public float mass;
        public float drag;
        /// <summary>
        /// One position per FixedUpdate step, indexed by curMoveframe, and null whenever no flight
        /// is in progress.
        /// </summary>
        private Vector3[] path;
        /// <summary>
        /// 初始化位置
        /// </summary>
        private Vector3 initPos;
        /// <summary>
        /// 羽毛球物理碰撞盒
        /// </summary>
        public ShuttleSphereCollider shuttleCollider;
        /// <summary>
        /// Ease curve for the 0.25 s vertical drop after the shuttlecock hits a plane.
        /// </summary>
        public AnimationCurve fallToPlane;
        /// <summary>
        /// Ease curve for the 1 s move away from the net after a net hit.
        /// </summary>
        public AnimationCurve fallToBallNet;
        /// <summary>
        /// 羽毛球半径
        /// </summary>
        private float ShuttlecockRadius;
        /// <summary>
        /// A value of -1 means no step has been taken yet. It is incremented before it is read, so
        /// the first tick uses path[0].
        /// </summary>
        public int curMoveframe = -1;
        // 路径是否激活
        public bool PhysicsPathActive = true;

        /// <summary>
        /// 获取当前物理路径帧数
        /// </summary>
        /// <returns></returns>
        private int GetCurframe()
        {
            if (path != null && path.Length > 0 && curMoveframe < path.Length)
            {
                curMoveframe++;
                
                // Reaching the last index ends the rally unless the state is already GameOver or
                // MinOver. The final point is still applied on this tick, and UpdatePhysics then
                // stops at its MinOver check.
                if (curMoveframe == path.Length - 1 && MiniShuttleGameMgr.Instance.GetGameState != EGameState.GameOver && MiniShuttleGameMgr.Instance.GetGameState != EGameState.MinOver)
                {
                    MiniShuttleGameMgr.Instance.SetGameState(EGameState.MinOver, null);
                }
                // With a Length of 3, successive calls return 0, 1 and 2, and MinOver is set at 2.
                // A fourth call reaches 3, clears the path and returns -1.
                if (path != null && curMoveframe >= path.Length)
                {
                    path = null;
                    curMoveframe = -1;
                }
            }
            else
            {
                curMoveframe = -1;
            }

            return curMoveframe;
        }
        void Start()
        {

            InitData();

            // Captured after registration so that ResetGame can put the shuttlecock back here.
            initPos = transform.position;
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        void InitData()
        {
            // Registers this instance in the shared game data so other game code can reach the
            // shuttlecock.
            MiniShuttleGameMgr.Instance.GameData.Shuttlecock = this;
            // This is the floor height that OnUpdate enforces. For example, a collider radius of
            // 0.5 at a y scale of 1 gives 0.3.
            ShuttlecockRadius = (shuttleCollider.Radius * transform.localScale.y) - 0.2f;
        }
        void DrawPathLine()
        {
            if (path == null)
            {
                return;
            }

            for (int i = 0; i < path.Length; i++)
            {
                // Only pairs 0-1, 2-3 and so on are drawn, so the path appears dashed. With an odd
                // Length the last point is left unpaired.
                if (i % 2 == 0 && i + 1 < path.Length)
                    Gizmos.DrawLine(path[i], path[i + 1]);
            }
        }
        private void OnDrawGizmos()
        {
            DrawPathLine();
        }
        // 更新物理运动
        private void UpdatePhysics()
        {
            // Stepping is skipped while disabled or once the rally has ended.
            if (!PhysicsPathActive || MiniShuttleGameMgr.Instance.GetGameState == EGameState.MinOver)
            {
                return;
            }
            int frameCount = GetCurframe();
            if (frameCount == -1)
            {
                return;
            }

            Vector3 curpos = GetMovePosition(frameCount);
            // Orients the shuttlecock toward the raw next point before that point is clamped, so
            // it faces its direction of travel.
            transform.LookAt(curpos);
            // Keeps the shuttlecock from sinking below half its x scale above the ground.
            if (curpos.y<transform.localScale.x/2)
            {
                curpos.y = transform.localScale.x/2;
            }
            transform.position = curpos;
        }

        private void FixedUpdate()
        {
            UpdatePhysics();
        }
        /// <summary>
        /// 给羽毛球物体实施一定作用力
        /// </summary>
        /// <param name="addedV">物体力的方向</param>
        /// <param name="timeScale">时间倍数的基值</param>
        /// <param name="player">作用人</param>
        public void AddForce(Vector3 position, Vector3 addedV, float timeScale, PlayerBehaviour player)
        {
            if (!PhysicsPathActive || MiniShuttleGameMgr.Instance.GetGameState == EGameState.MinOver)
            {
                return;
            }
            // Vector3.zero means keep the current position.
            if (position != Vector3.zero)
            {
                transform.position = position;
            }
            this.addedV = addedV;
            // Resets the counter so the new path starts at index 0 on the next FixedUpdate.
            curMoveframe = -1;
            // The path starts from the transform's position, so this call has to come after the
            // optional reposition above.
            path = RigidbodyExtension.CalculateMovement(this.transform, mass, drag, 0, timeScale, addedV, addedF);
            // Notifies any listener of the striker, which may be null, as it is when TestAddForce
            // calls this.
            if (MiniShuttleGameMgr.Instance.AttackBall != null)
            {
                MiniShuttleGameMgr.Instance.AttackBall(player);
            }

            // The first accepted hit marks the serve as done.
            if (!MiniShuttleGameMgr.Instance.GameData.IsServeBall)
            {
                MiniShuttleGameMgr.Instance.GameData.IsServeBall = true;
            }
        }
        /// <summary>
        /// Only the frame counter is reset. Any existing path is kept, so stepping resumes from its
        /// first point on the next tick.
        /// </summary>
        public void Following(Vector3 position)
        {
            curMoveframe = -1;
            transform.position = position;
        }
        public void OnUpdate()
        {
            Vector3 pos = transform.position;
            // Clamps the height to ShuttlecockRadius, the value computed in InitData.
            if (pos.y < ShuttlecockRadius)
            {
                pos.y = ShuttlecockRadius;
                transform.position = pos;
            }
        }

        public void SetPhysicsPathActive(bool Active)
        {
            // Both enabling and disabling drop the current path, so motion only resumes after a
            // new AddForce.
            PhysicsPathActive = Active;
            curMoveframe = -1;
            path = null;
        }

        #region 碰撞检测及处理


        /// <summary>
        /// 羽毛球进入碰撞区域
        /// </summary>
        /// <param name="ColliderData"></param>
        public void EnterCollider(ShuttleColliderData ColliderData)
        {
            // Stops path stepping first so that FixedUpdate does not fight the tweens below.
            SetPhysicsPathActive( false);

            // Landing on either plane ends the rally.
            if (ColliderData.Collider.Key == "LeftPlane" || ColliderData.Collider.Key == "RightPlane")
            {
                MiniShuttleGameMgr.Instance.SetGameState(EGameState.MinOver,null);
            }
            // Nudges the shuttlecock 0.1 up, and 0.1 in x: negative for LeftPlane, positive for
            // RightPlane, because subtracting -0.1 adds 0.1.
            if (ColliderData.Collider.Key == "LeftPlane" || ColliderData.Collider.Key == "RightPlane")
            {
                Vector3 pos = transform.position;
                pos.y += 0.1f;
                if (ColliderData.Collider.Key == "LeftPlane")
                {
                    pos.x += -0.1f;
                }
                else if (ColliderData.Collider.Key == "RightPlane")
                {
                    pos.x -= -0.1f;
                }

                // Kills earlier tweens so moves do not stack. X then eases over 1 s while Y drops
                // over 0.25 s.
                transform.DOKill();
                transform.DOMoveX(pos.x, 1);
                var tweeny = transform.DOMoveY(pos.y, 0.25f);
                tweeny.SetEase(fallToPlane);
            }
            else if (ColliderData.Collider.Key == "BallNet")
            {
                MiniShuttleGameMgr.Instance.SetGameState(EGameState.BallNet, null) ;

                //触发网的效果
                Vector3 movepoint = new Vector3(0, 1.6f, 0);
                if (MiniShuttleGameMgr.Instance.GameData.ServeBallPlayer.GetChairType() == EPlayerChair.Left)
                {
                    movepoint = Vector3.left;
                }
                else if (MiniShuttleGameMgr.Instance.GameData.ServeBallPlayer.GetChairType() == EPlayerChair.Right)
                {
                    movepoint = Vector3.right;
                }
                transform.DOKill();
                var twn= transform.DOMove(movepoint, 1);
                twn.SetEase(fallToBallNet);
                // Starts the move 0.25 s after the net hit.
                twn.SetDelay(0.25f);
            }
        }

        #endregion
        Vector3 GetMovePosition(int pathframe)
        {
            // A null path or an out-of-range frame yields Vector3.zero.
            if (path != null && pathframe >= 0 && pathframe < path.Length)
            {
                return path[pathframe];
            }

            return Vector3.zero;
        }
        /// <summary>
        /// 获取羽毛球物理碰撞盒
        /// </summary>
        /// <returns></returns>
        public ShuttleSphereCollider GetShuttleCollider()
        {
            return shuttleCollider;
        }
        public Vector3 GetShuttlecockPosition()
        {
            return transform.position;
        }

        #region attribute linerenderer

        public Vector3[] GetPath()
        {
            return path;
        }
        /// <summary>
        /// 获取完美攻击点
        /// </summary>
        /// <param name="height"></param>
        /// <returns></returns>
        public Vector2 PerfectAttackPoint(float height)
        {
  
            // Finds the first path point on the opposite side of x = 0 from the shuttlecock that
            // lies below 0.35 in height. The implicit conversion to Vector2 drops z.
            Vector3 pos = transform.position;
            if(path!=null)
            for (int i = 0; i < path.Length; i++)
            {
                if (pos.x<0)
                {
                    if (path[i].x>0 && path[i].y<0.35)
                    {
                        return path[i];
                    }
                }
                else
                {
                    if (path[i].x<0 && path[i].y<0.35)
                    {
                        return path[i];
                    }
                }
            }
            // Returned when the path is null or no point qualifies.
            return Vector2.zero;
        }
        /// <summary>
        /// 获取羽毛球路径数据
        /// </summary>
        /// <param name="FootHight">脚的高度</param>
        /// <param name="AnimTime">动画播放前摇时间</param>
        /// <returns></returns>
        public PathAttribute GetPathAttribute(float FootHight,float AnimTime)
        {
            if (path==null)
            {
                return null;
            }
            bool isOverNet = false;
            PathAttribute Attribute = new PathAttribute();
            // Converts the animation lead time into physics steps. For example, AnimTime 0.3 at
            // the default 0.02 step gives about 15.
            int pathFrame = (int)(AnimTime / Time.fixedDeltaTime);
            for (int i = 0; i < path.Length; i++)
            {
                // Any path point inside the net's box marks BallNet. The cast requires the stored
                // net collider to be a ShuttleCubeCollider.
                if (((ShuttleCubeCollider)MiniShuttleGameMgr.Instance.GameData.BallNetCollider).ContainsPoint(path[i]))
                {
                    Attribute.BallType = EBallType.BallNet;
                }

                //需要求出对应丢失的帧数时间
                int index = i - pathFrame;
                // The shuttlecock's current side picks the direction. A negative x means the
                // flight heads toward positive x.
                if (transform.position.x < 0)
                {
                    // Set at the first crossing of x = 0. For example, Length 100 crossing at i =
                    // 40 with a 0.02 step gives 0.8 s forward and 1.2 s remaining.
                    if (!isOverNet && path[i].x > 0)
                    {
                        isOverNet = true;
                        Attribute.forwardPathTime = i * Time.fixedDeltaTime;
                        Attribute.downPathTime = path.Length * Time.fixedDeltaTime - Attribute.forwardPathTime;
                    }
                    // Vector3.zero acts as "not found yet", so only the first point across x = 0
                    // and below FootHight is kept.
                    if (path[i].x > 0 && path[i].y < FootHight && Attribute.FrontFootMovePoint == Vector3.zero)
                    {
                        // The check requires index > 0, so an index of 0 also falls back to the
                        // move point itself.
                        if (index>0&&index<path.Length)
                        {
                            Attribute.FrontFootAnimPoint = path[index];
                        }else
                        {
                            Attribute.FrontFootAnimPoint = path[i];
                        }
                        
                        Attribute.FrontFootMovePoint = path[i];
                    }
                }
                else
                {
                    if (!isOverNet && path[i].x < 0)
                    {
                        isOverNet = true;
                        Attribute.forwardPathTime = i * Time.fixedDeltaTime;
                        Attribute.downPathTime = path.Length * Time.fixedDeltaTime - Attribute.forwardPathTime;
                    }
                    // This mirrors the branch above for a flight heading toward negative x.
                    if (path[i].x < 0 && path[i].y < FootHight && Attribute.FrontFootMovePoint == Vector3.zero)
                    {
                        if (index > 0  && index < path.Length)
                        {
                            Attribute.FrontFootAnimPoint = path[index];
                        }
                        else
                        {
                            Attribute.FrontFootAnimPoint = path[i];
                        }
                      
                        Attribute.FrontFootMovePoint =path[i];
                    }
                }

            }  

            // A landing point beyond half the court length on either side overrides any BallNet
            // result. For example, length 13.4 means |x| > 6.7.
            if (path[path.Length-1].x>ShuttleConfigMgr.GameData.length/2 || path[path.Length - 1].x < -ShuttleConfigMgr.GameData.length / 2)
            {
                
                Attribute.BallType = EBallType.OutBounds;
            }
            return Attribute;
        }
        /// <summary>
        /// ai完美接球测试
        /// </summary>
        /// <returns></returns>
        public Vector2 AIPerfectAttackTime(float time)
        {
            // With no path the shuttlecock stays where it is; a time past the path's start gives
            // that start.
            if (path == null || path.Length == 0)
            {
                return transform.position;
            }
            // Frames are counted back from the landing point. For example, Length 100 and time 0.2
            // at a 0.02 step give frame 10, which returns path[89].
            int pathFrame = Mathf.Min((int)(time / Time.fixedDeltaTime), path.Length - 1);
            return path[path.Length - pathFrame - 1];
        }
        #endregion
        [ContextMenu("Do AddForce")]
        void TestAddForce()
        {
            // Replays the stored velocity from the current position with time scale 1 and no
            // player.
            AddForce(transform.position, addedV, 1, null);
        }
        [ContextMenu("Do Reset")]
        public void ResetGame()
        {
            // Kills tweens before restoring initPos so a running EnterCollider move cannot pull
            // the shuttlecock away again.
            transform.DOKill();
            transform.position = initPos;
            SetPhysicsPathActive(true);
        }
    }
    /// <summary>
    /// Result of GetPathAttribute. Vector3.zero points mean no qualifying point was found.
    /// </summary>
    public class PathAttribute
    {
        /// <summary>
        /// 飞向对方位置需要的时间
        /// </summary>
        public float forwardPathTime;
        /// <summary>
        /// 飞向下一次击球需要的时间
        /// </summary>
        public float downPathTime;
        /// <summary>
        /// 脚步移动点
        /// </summary>
        public Vector3 FrontFootMovePoint;
        /// <summary>
        /// 脚步播放动画的点
        /// </summary>
        public Vector3 FrontFootAnimPoint;
        /// <summary>
        /// 羽毛球类型
        /// </summary>
        public EBallType BallType;
    }
}
