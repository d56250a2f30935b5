/*
 * Drives one ball in the arena game: spawning, per-frame movement and visual syncing, ball-to-ball
 * collision impulses, death by falling into a trigger, ranking and end-of-round rewards. InitInput
 * must run first. It registers the ball in the shared ballInputDict by chair ID and creates its
 * BallDataSystem. It then either hooks the static joystick callback (chair 0, the local player) or
 * attaches a BallAI. Update pushes the ball along joystickDir and copies its pose into the data
 * object. On contact each ball computes and applies its own knockback and remembers the other
 * ball, so OnDie can credit the kill, rerank every ball and decide whether the round ends.
 */
using Pelvevan.Main;
using MoreMountains.NiceVibrations;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Pelvevan.BallColliderBall
{
    /// <summary>
    /// Ball的运动和碰撞以及状态
    /// </summary>
    public class BallInput : MonoBehaviour
    {
        /// <summary>
        /// Both offsets are captured once at init from the scene layout and reapplied every frame,
        /// so the camera and shadow keep their starting distance from the ball.
        /// </summary>
        private Vector3 cameraOffset;     // 偏移量
        private Vector3 shadowOffset;     // 偏移量

        [SerializeField]
        private new Camera camera;        //照相机
        [SerializeField]
        private GameObject shadow;        // 影子
        [SerializeField]
        private GameObject uiNamePos;     // 名字位置
        [SerializeField]
        private GameObject crownObj;      // 皇冠物体
        public bool isLocalPlayer;          // 是本地玩家
        [HideInInspector]
        public BallDataSystem dataSystem; // 数据类
        public Rigidbody rigbody;
        /// <summary>
        /// Set on every player collision to the other ball's KillEnemy, so only the last ball
        /// touched gets credit when this ball dies; stays null if it never touched anyone.
        /// </summary>
        public Action<BallDataSystem> DieAction; // 回调

        private UIBallGame _uIBallGame;
        /// <summary>
        /// Found once by type and cached; later calls reuse the stored reference.
        /// </summary>
        private UIBallGame uIBallGame
        {
            get
            {
                if (_uIBallGame == null)
                {
                    _uIBallGame = FindObjectOfType<UIBallGame>();
                }
                return _uIBallGame;
            }
        }

        /// <summary>
        /// Resolved through the data center on every access, so the GameMainBall registered under
        /// BallConst.key must exist before any member here runs.
        /// </summary>
        public BallGameManage ballGameManage
        {
            get
            {
                return FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage;
            }
        }

        private bool _isQuickness;

        public bool isQuickness // 是否 疾速
        {
            get
            {
                return _isQuickness;
            }
            set
            {
                // Acts only on a real change, so assigning the same value again spawns no extra
                // effect.
                if (value == _isQuickness) return;

                if (value)
                {
                    quicknessEffectObj = ballGameManage.effectManage.ShowQuicknessEffect(transform);
                }
                else
                {
                    if (quicknessEffectObj != null) quicknessEffectObj.SetActive(false);
                }

                _isQuickness = value;
            }
        }

        /// <summary>
        /// True for one second after each player collision; while set, ExamineQuickness leaves the
        /// fast state alone so the rebound speed is not read as a dash.
        /// </summary>
        private bool isCollidering;           // 避免碰撞过早判断是疾速
        /// <summary>
        /// Starts along +Z so the ball moves before any input arrives; Update pushes every ball,
        /// local or AI, along this vector.
        /// </summary>
        public Vector3 joystickDir = new Vector3(0,0,1);     // 操作杆的方向
        private GameObject quicknessEffectObj; // 疾速特效
        private Animator personAnimator; // 人物动画
        private BallCar ballCar;


        public void InitInput(int chairID)
        {
            // Chair 0 is the local player; every other chair becomes an AI.
            isLocalPlayer = chairID == 0;

            // Dictionary.Add throws on a repeated chair ID, so each chair may be initialised only
            // once per round.
            ballGameManage.ballInputDict.Add(chairID, this);

            transform.position = ballGameManage.gameScene.GetBornPos(chairID);         // 初始化球的出生地
            // The data object lives on a child GameObject, so it is deactivated and destroyed
            // together with the ball.
            var dataSystemObj = new GameObject("BallDataSystem");

            dataSystem = dataSystemObj.AddComponent<BallDataSystem>();
            dataSystemObj.transform.SetParent(transform);
            dataSystem.chairID = chairID;
            // Every ball starts at diameter 1; KillEnemy's growth formula relies on this base.
            dataSystem.diameter = 1;

            InitShadow();                          // 初始化影子

            personAnimator = GetComponentInChildren<Animator>();
            personAnimator.enabled = true;
            ballGameManage.animatorManage.PlayAnim(personAnimator, AnimatorEnum.Idle);


            dataSystem.pos = transform.position;                                  // 同步球的各类数据到dataSystem数据类
            dataSystem.rotate = transform.rotation;

            if (isLocalPlayer)
            {
                // DetectionGameOver clears this flag on its first run, so the round can end only
                // once.
                ballGameManage.isDetectionGameOver = true;                   // 允许游戏结束检测是有必要的，因为是本地玩家才显示胜利画面等待。
                InitCamera();
                ballGameManage.selfBallInput = this;                                               // 初始化本地玩家死亡监测                                             // 初始化本地玩家输入，相机跟走等
                ballGameManage.effectManage.ShowEffect(EffectEnum.Birth, transform.position);       // 进场特效

                // Assignment replaces any earlier handler on the static callback, so only the most
                // recently initialised local ball receives stick input.
                JoystickParent.onPressing = (vector2, type) =>                             // 注册摇杆有输入的函数
                {
                    switch (type)
                    {
                        case JoyType.LEFT:
                            // The 2D stick offset maps onto the ground plane (x to x, y to z); a
                            // zero offset normalises to zero and is ignored, so the ball keeps its
                            // last heading.
                            var setDir = new Vector3(vector2.x, 0, vector2.y).normalized;      // 修改参考系下的方向
                            if (setDir != Vector3.zero)
                                joystickDir = setDir;

                            break;
                        case JoyType.RIGHT:                                  // 右边的留着做别的按钮
                            break;
                    }
                };
            }
            else
            {
                ballGameManage.effectManage.ShowEffect(EffectEnum.Birth, transform.position);       // 进场特效
                var ballAI = gameObject.AddComponent<BallAI>();
                ballAI.InitAI();  // 电脑玩家初始化
            }

            // These run after dataSystem is filled in because InitUiName reads its chair ID and
            // name.
            InitUiName();
            InitBallCar();
            InitCollider();
        }

        private void InitBallCar()
        {
            ballCar = GetComponentInChildren<BallCar>();
            ballCar.Init();
        }

        private void InitCollider()
        {
            var Colliders = ballCar.GetComponentsInChildren<Collider>();
        }

        /// <summary>
        /// 初始化影子的位置
        /// </summary>
        private void InitShadow()
        {
            shadowOffset = transform.position - shadow.transform.position;
        }

        /// <summary>
        /// 初始化玩家名字
        /// </summary>
        private void InitUiName()
        {
            if (isLocalPlayer) return;
            uIBallGame.InitUiNameDict(dataSystem.chairID, dataSystem.selfName);
            uIBallGame.UpdataUiNamePos(dataSystem.chairID, uiNamePos.transform.position);
        }

        /// <summary>
        /// 初始化相机的位置
        /// </summary>
        private void InitCamera()
        {
            cameraOffset = transform.position - camera.transform.position;
            camera.transform.parent = ballGameManage.gameScene.transform;                       // 设置相机的父物体为场景脚本
            camera.gameObject.SetActive(true);
        }


        private void Update()
        {
            if (dataSystem.isDead) return;                             // 死亡了就不需要同步玩家的位置了
            // While paused, remote balls are placed from the stored pose and the local ball only
            // takes its stored rotation; no force, camera, shadow or quickness updates run.
            if (ballGameManage.isPause)
            {
                if (!isLocalPlayer)
                {
                    transform.position = dataSystem.pos;               // 远端的就位置旋转正常同步
                    transform.rotation = dataSystem.rotate;
                }
                else
                {
                    transform.rotation = dataSystem.rotate;            // 暂停状态本地玩家让相机继续同步
                }
                return;
            }

            // The force is scaled by Time.deltaTime, so the total push per second stays about the
            // same at any frame rate.
            AddForce(joystickDir * ballGameManage.ballData.moveSpeed * Time.deltaTime * 62);                                  // 增加玩家按键输入的力
            SyncForWard();                                             // 同步触摸屏摇杆朝向
            SyncCameraPos();                                           // 同步相机位置
            SyncShadowPos();                                           // 同步影子位置
            SyncUiNamePos();                                           // 同步玩家姓名位置
            ExamineQuickness();                                        // 检查疾速

            // Written last so the stored pose reflects this frame's movement; the pause branch
            // above reads it back.
            dataSystem.pos = transform.position;                       // 同步球的各类数据到dataSystem数据类
            dataSystem.rotate = transform.rotation;
        }

        /// <summary>
        /// 检查是否是疾速，对玩家显示尾气和碰撞特效而已
        /// </summary>
        private void ExamineQuickness()
        {
            if (isCollidering) return;                                  // 避免碰撞之后弹开判断是疾速

            // Hysteresis: the ball turns fast at speed 7 or more and stops being fast only at 5 or
            // less; at speed 6 it keeps whatever state it had.
            var velocity = rigbody.velocity;
            if (velocity.magnitude >= 7)
            {
                isQuickness = true;
            }
            else if (rigbody.velocity.magnitude <= 5)
            {
                isQuickness = false;
            }
        }

        /// <summary>
        /// 同步摇杆（触屏）输入
        /// </summary>
        private void SyncForWard()
        {
            // Skipped for a zero direction, since a zero forward vector has no defined facing.
            if (transform.forward != joystickDir && joystickDir != Vector3.zero)
            {
                transform.forward = joystickDir;
            }
        }

        /// <summary>
        /// 同步影子的位置
        /// </summary>
        private void SyncShadowPos()
        {
            // The shadow offset is scaled by the ball's x scale, so the shadow sits further out as
            // the ball grows. Vector3.Lerp clamps its factor to 1, so at 60 fps (factor about
            // 1.67) this snaps to the target each frame and smooths only above 100 fps.
            shadow.transform.position = Vector3.Lerp(shadow.transform.position, transform.position - shadowOffset * transform.localScale.x, Time.deltaTime * 100);
        }

        /// <summary>
        /// 同步相机位置
        /// </summary>
        private void SyncCameraPos()
        {
            // Uses the same Lerp factor as the shadow, so it reaches the target in one frame at
            // any frame rate of 100 fps or below.
            camera.transform.position = Vector3.Lerp(camera.transform.position, transform.position - cameraOffset, Time.deltaTime * 100);
        }

        /// <summary>
        /// 设置玩家的姓名位置
        /// </summary>
        private void SyncUiNamePos()
        {
            if (isLocalPlayer) return;
            uIBallGame.UpdataUiNamePos(dataSystem.chairID, uiNamePos.transform.position);
        }

        /// <summary>
        /// 增加力
        /// </summary>
        /// <param name="force"></param>
        private void AddForce(Vector3 force)
        {
            rigbody.AddForce(force);
        }

        /// <summary>
        /// 碰撞检测
        /// </summary>
        /// <param name="collision"></param>
        private void OnCollisionEnter(Collision collision)
        {
            // Collisions during a pause, such as after the local player wins, change nothing.
            if (ballGameManage.isPause) return;

            if (collision.gameObject.tag == "Player")
            {
                var enemyInput = collision.gameObject.GetComponent<BallInput>();
                // Each ball in a collision runs this handler, so both record the other as their
                // possible killer, and each one pushes only itself.
                enemyInput.dataSystem.murdererName = dataSystem.selfName;
                DieAction = enemyInput.KillEnemy;

                // Only the first contact point is used, both for the hit animation and as the
                // explosion origin.
                var contactPoint = collision.contacts[0];
                var collisionNormal = contactPoint.normal; //获取点normal 垂直于目标平面方向
                var qua = Quaternion.FromToRotation(Vector3.up, collisionNormal);
                var contactPositon = contactPoint.point;

                PlayHitAnim(contactPositon);
                CalculateForce(enemyInput, contactPositon);

                isCollidering = true;
                // Cancelling first restarts the one-second window on every new hit instead of
                // stacking timers.
                CancelInvoke("SetCollideringFalse");
                Invoke("SetCollideringFalse", 1f);

                dataSystem.colliderNum++;
                BallDotweenManage.PlayerShrinkAnim(transform, dataSystem.diameter * Vector3.one);
                if (isLocalPlayer)
                {
                    if (ballGameManage.playerPrefsManage.isOnShake)
                    {
                        MMVibrationManager.Haptic(HapticTypes.Selection);
                    }

                    ballGameManage.audioSourceManage.PlayAudio(BallAudioSourceManage.AudioSourceEnum.collder);
                }
            }
        }

        /// <summary>
        /// 设置为碰撞不到人了
        /// </summary>
        private void SetCollideringFalse()
        {
            isCollidering = false;
        }

        /// <summary>
        /// 触发检测，触发赛场外的空物体触发器，判断是否死亡
        /// </summary>
        /// <param name="collision"></param>
        private void OnTriggerEnter(Collider collision)
        {
            // Any trigger named DieCollider counts as falling out of the arena; OnDie runs at once
            // and DieDelay deactivates the object 5 seconds later.
            if (collision.gameObject.name == "DieCollider")
            {
                OnDie();

                StartCoroutine(delayFunction(5, DieDelay));
            }
        }

        /// <summary>
        /// 判断数值是否在区间 [min, max) 内
        /// </summary>
        /// <param name="num"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        bool Between(float num, float min, float max)
        {
            return (num >= min) && (num < max);
        }

        /// <summary>
        /// 计算碰撞的力
        /// </summary>
        private void CalculateForce(BallInput clnInput, Vector3 clnPos)
        {
            // Builds the impulse this ball receives and applies it at the contact point. The sum
            // has a size-difference term and a term from the angle at which the other ball struck.
            // It adds bonuses for hits from behind and for airborne or fast opponents, then the
            // local-player adjustment.
            ballGameManage.effectManage.ShowEffect(EffectEnum.Colloision, clnPos); // 碰撞点特效

            // enemyTrigAngle measures how directly the other ball faced the contact point;
            // selfTrigAngle measures the same for this ball, and 90 or more means the hit landed
            // on its rear half.
            var enemyTrigAngle = GetAngle(clnInput, clnPos);
            var selfTrigAngle = GetAngle(this, clnPos);
            // The diameter gap is counted in whole kill-growth steps, truncated toward zero. With
            // killRiseScale 0.5, a 2.0 enemy against a 1.0 self gives 2, and against a 1.8 self
            // gives 0. The absolute value indexes disparityForce, so that array needs an entry for
            // every reachable gap.
            var scaleDiffer = (int)((clnInput.dataSystem.diameter - dataSystem.diameter) / ballGameManage.ballData.killRiseScale);
            var abs = Math.Abs(scaleDiffer);

            var explosionForce = ballGameManage.ballData.disparityForce[abs];                          // 计算爆炸的力
            // A bigger or equal opponent adds the table value to this ball's push; a smaller one
            // subtracts it.
            explosionForce = scaleDiffer >= 0 ? explosionForce : explosionForce * (-1);      //敌人比玩家更大。负向效果
            explosionForce += GetAngleForce(enemyTrigAngle);

            if (selfTrigAngle >= 90)
            {
                // A hit from behind adds extra force and shows the smoke trail for 0.8 seconds,
                // restarted on each such hit.
                explosionForce += ballGameManage.ballData.angle_Excess_Force;

                ballCar.smogTrailObj.SetActive(true);                                // 尾迹烟雾
                CancelInvoke("ChangeSmogTrail");
                Invoke("ChangeSmogTrail", 0.8f);
            }
            // Both helpers may rewrite clnPos height before it becomes the explosion origin.
            AddHighForce(clnInput, ref explosionForce, ref clnPos); // 加上高度的力
            AddQuicknessForce(clnInput, ref explosionForce, ref clnPos); // 加上疾速的力
            AddPlayerForce(clnInput, ref explosionForce);              // 照顾玩家的道具

            AddExplosionForce(explosionForce, clnPos);
        }

        /// <summary>
        /// 对方疾速的话，增加力，并直接把对方弹起
        /// </summary>
        /// <param name="enemyInput"></param>
        /// <param name="explosionForce"></param>
        /// <param name="clnPos"></param>
        private void AddQuicknessForce(BallInput enemyInput, ref float explosionForce, ref Vector3 clnPos)
        {
            if (enemyInput.isQuickness)
            {
                // The opponent's fast state is cleared here, so the bonus is used up by the first
                // ball that handles the hit.
                enemyInput.isQuickness = false;
                explosionForce += 10;
                // A roll of Random.Range(0f, 10f) at or under 1.5 gives about a 15% chance to
                // flatten the origin's height to 0.
                clnPos.y = UnityEngine.Random.Range(0f, 10f) <= 1.5f ? 0 : clnPos.y;                    // 有概率将碰撞点高度置平，好看一点
            }
        }

        /// <summary>
        /// 对方高的话，增加力，并直接把对方弹起
        /// </summary>
        /// <param name="otherPlayer"></param>
        /// <param name="explosionForce"></param>
        /// <param name="clnPos"></param>
        private void AddHighForce(BallInput enemyInput, ref float explosionForce, ref Vector3 clnPos)
        {
            // An opponent at height 0.3 or above adds 10 and moves the origin down to y 0.
            if (enemyInput.transform.position.y >= 0.3f)
            {
                explosionForce += 10;
                clnPos.y = 0;
            }
        }

        /// <summary>
        /// 玩家碰撞的时候，非玩家额外增加力
        /// </summary>
        /// <param name="otherPlayer"></param>
        /// <param name="explosionForce"></param>
        private void AddPlayerForce(BallInput enemyInput, ref float explosionForce)
        {
            // playerAdditionalForce is added to an AI's knockback when it is hit by the local
            // player. It is subtracted from the local player's own knockback, so a positive value
            // favours the local player. Lose raises it by 1 to 3 and Win lowers it by the same
            // range.
            if (enemyInput.isLocalPlayer) explosionForce += ballGameManage.playerPrefsManage.playerAdditionalForce;
            if (isLocalPlayer) explosionForce -= ballGameManage.playerPrefsManage.playerAdditionalForce;
        }

        /// <summary>
        /// 烟雾消除
        /// </summary>
        private void ChangeSmogTrail()
        {
            ballCar.smogTrailObj.SetActive(false);
        }

        /// <summary>
        /// 获取碰撞角度
        /// </summary>
        /// <param name="input"></param>
        /// <param name="clnPos"></param>
        /// <returns></returns>
        private float GetAngle(BallInput input, Vector3 clnPos)
        {
            // Both vectors are flattened to the ground plane, so the result is a horizontal angle
            // from 0 (contact straight ahead) to 180 (directly behind).
            var selfTrigDir = input.transform.forward;
            selfTrigDir.y = 0;
            var selfTrigBallDir = (clnPos - input.transform.position).normalized;
            selfTrigBallDir.y = 0;
            return Vector3.Angle(selfTrigDir, selfTrigBallDir);
        }

        /// <summary>
        /// 获取碰撞角度的力
        /// </summary>
        /// <param name="clnAngle"></param>
        /// <returns></returns>
        private float GetAngleForce(float clnAngle)
        {
            var force = 0f;
            // Checked first; since GetAngle never exceeds 180, this branch covers 140 to 180
            // inclusive. The other bands are half-open, so exactly 30 falls in the 30 to 60 band.
            if (Between(clnAngle, 140, 360))
            {
                force = ballGameManage.ballData.angle_140_180_Force;
            }
            else if (Between(clnAngle, 0, 10))
            {
                force = ballGameManage.ballData.angle_0_10_Force;
            }
            else if (Between(clnAngle, 10, 30))
            {
                force = ballGameManage.ballData.angle_10_30_Force;
            }
            else if (Between(clnAngle, 30, 60))
            {
                force = ballGameManage.ballData.angle_30_60_Force;
            }
            else if (Between(clnAngle, 60, 90))
            {
                force = ballGameManage.ballData.angle_60_90_Force;
            }
            else if (Between(clnAngle, 90, 140))
            {
                force = ballGameManage.ballData.angle_90_140_Force;
            }

            return force;
        }

        /// <summary>
        /// 碰撞动画
        /// </summary>
        private void PlayHitAnim(Vector3 clnPos)
        {
            var angle = GetAngle(this, clnPos);
            // Left and right are decided by world x, not by the ball's own facing.
            var isRight = clnPos.x > transform.position.x;

            // An angle of exactly 180 matches none of these half-open bands and plays no hit
            // animation.
            if (Between(angle, 0, 20))
            {
                ballGameManage.animatorManage.PlayAnim(personAnimator, AnimatorEnum.Hit_Front);
            }
            else if (Between(angle, 20, 90))
            {
                // 右边方向
                var right = isRight ? AnimatorEnum.Hit_Right : AnimatorEnum.Hit_Left;
                ballGameManage.animatorManage.PlayAnim(personAnimator, right);
            }
            else if (Between(angle, 90, 180))
            {
                ballGameManage.animatorManage.PlayAnim(personAnimator, AnimatorEnum.Hit_Behind);
            }

        }

        /// <summary>
        /// 增加爆炸力
        /// </summary>
        /// <param name="explosionForce"></param>
        /// <param name="explosionPosition"></param>
        private void AddExplosionForce(float explosionForce, Vector3 explosionPosition)
        {
            // The impulse never drops below 5, so even a strongly negative sum still knocks this
            // ball back a little. With radius 0 and no upward modifier, Unity applies the full
            // force regardless of distance, pushing away from the contact point.
            if (explosionForce <= 5)
                explosionForce = 5;

            rigbody.AddExplosionForce(
                explosionForce,
                explosionPosition,
                0,
                0,
                ForceMode.Impulse
                );
        }

        /// <summary>
        /// 进入死亡判断
        /// </summary>
        private void OnDie()
        {
            // deathTime orders the dead balls in the ranking, so it is set before UpdateRanking.
            dataSystem.isDead = true;                               // 死亡判断
            dataSystem.deathTime = DateTime.Now;
            // Credits the kill to the last ball this one collided with, if any.
            DieAction?.Invoke(dataSystem);                          // 死亡玩家调用回调
            // Ranking runs before the UI refresh and the game-over check, which both read the new
            // ranks.
            var liveBallInputs = UpdateRanking();                   // 更新排行数据

            uIBallGame.UpdateRanking();                             // 更新排行
            DetectionGameOver(liveBallInputs);                      // 检测游戏结束

            shadow.SetActive(false);                                // 影子消失

            var effectEnum = EffectEnum.Water;                             // 特效释放种类

            var soundEnum = BallAudioSourceManage.AudioSourceEnum.water;                             // 声音释放种类
            // The death effect and sound follow the scene: water by default, magma otherwise; only
            // the local player hears the sound.
            if (!ballGameManage.gameScene.isWater)
            {
                effectEnum = EffectEnum.Magma;
                soundEnum = BallAudioSourceManage.AudioSourceEnum.magma;
            }

            if (isLocalPlayer)
            {
                ballGameManage.audioSourceManage.PlayAudio(soundEnum);
            }

            ballGameManage.effectManage.ShowEffect(effectEnum, transform.position);
            if (!isLocalPlayer) uIBallGame.uiNameDict[dataSystem.chairID].gameObject.SetActive(false);


        }

        /// <summary>
        /// 死亡结束
        /// </summary>
        private void DieDelay()
        {
            gameObject.SetActive(false);                            // 关闭物体
        }

        /// <summary>
        /// 更新排名
        /// </summary>
        /// <returns></returns>
        private List<BallInput> UpdateRanking()
        {
            // Every ball in ballInputDict is ranked, dead or alive.
            var ballInputDict = ballGameManage.ballInputDict;
            var listLive = new List<BallInput>();
            var listDie = new List<BallInput>();
            var list = new List<BallInput>();
            foreach (var keyvalue in ballInputDict)
            {
                if (keyvalue.Value.dataSystem.isDead)
                {
                    listDie.Add(keyvalue.Value);
                }
                else
                {
                    listLive.Add(keyvalue.Value);
                }
            }

            // 先排序活着的
            for (int i = 0; i < listLive.Count - 1; i++)
            {
                // Bubble sort with the largest diameter first; equal diameters keep their
                // dictionary order.
                for (int j = 0; j < listLive.Count - 1 - i; j++)
                {
                    if (listLive[j].dataSystem.diameter < listLive[j + 1].dataSystem.diameter)
                    {
                        var temp = listLive[j];
                        listLive[j] = listLive[j + 1];
                        listLive[j + 1] = temp;
                    }
                }
            }

            // 排序缩时间小的
            for (int i = 0; i < listDie.Count - 1; i++)
            {
                // Dead balls are sorted with the latest death first, so the last to fall ranks
                // highest among them; a pair with a missing death time is never swapped.
                for (int j = 0; j < listDie.Count - 1 - i; j++)
                {
                    if (listDie[j].dataSystem.deathTime != null && listDie[j + 1].dataSystem.deathTime != null &&
                        listDie[j].dataSystem.deathTime.Value < listDie[j + 1].dataSystem.deathTime.Value)
                    {
                        var temp = listDie[j];
                        listDie[j] = listDie[j + 1];
                        listDie[j + 1] = temp;
                    }
                }
            }

            // Example: live A (1.5) and B (2.0), dead C (died first) and D (died later) give ranks
            // B 1, A 2, D 3, C 4.
            list.AddRange(listLive);
            list.AddRange(listDie);

            for (int i = 0; i < list.Count; i++)
            {
                list[i].dataSystem.ranking = i + 1;
            }

            // Only the live list is returned; DetectionGameOver counts it.
            return listLive;
        }

        /// <summary>
        /// 检测游戏结束
        /// </summary>
        /// <param name="liveBallInputs"></param>
        private void DetectionGameOver(List<BallInput> liveBallInputs)
        {
            if (!ballGameManage.isDetectionGameOver) return;

            // The round ends when at most one ball is left or when the ball that just died is the
            // local player.
            if (liveBallInputs.Count <= 1 || isLocalPlayer)
            {
                ballGameManage.isDetectionGameOver = false;                  // 不允许再接受结束判断
                var delayTime = 0.5f;
                var dict = ballGameManage.ballInputDict;

                // Rewards and the result are always computed for selfBallInput, whichever ball's
                // death triggered the check.
                ballGameManage.selfBallInput.AddGold();               // 添加金币
                if (ballGameManage.selfBallInput.dataSystem.ranking == 1) // 玩家获得第一名
                {
                    // A local win pauses play and waits 3.5 seconds before the result screen,
                    // against 0.5 seconds otherwise.
                    ballGameManage.isPause = true;
                    ballGameManage.selfBallInput.Win();
                    delayTime = 3.5f;
                }
                else
                {
                    // Lose only updates shared player prefs, so calling it on the dying ball has
                    // the same effect as calling it on the local one.
                    Lose();
                }

                StartCoroutine(delayFunction(delayTime, () =>
                {
                    ballGameManage.gameMainBall.WinMgr.CreateUIByPath(BallConst.UIBallFinish, true);     // 结算页面
                }));


                SendMessage();
            }
        }

        private void SendMessage()
        {
            // Survival time is sent in whole seconds, truncated.
            var liveTime = DateTime.Now - ballGameManage.gameStartTime;
            var dataNetMgr = FenraTra.Instance.DataNetMgr;

            ///////////////// 发送时间数据
            var staticTime = new DataNet.StaticTime();
            staticTime.TimeType = 1;
            staticTime.Times = (int)liveTime.TotalSeconds;
            dataNetMgr.Send(staticTime);

            /////////////////////// 发送游戏数据
            var drawData = new DataNet.GamePublicDraw();
            // The map index is sent one-based, and every value is sent as a string.
            drawData.Params1 = (ballGameManage.gameScene.mapSub + 1).ToString();
            drawData.Params2 = ballGameManage.selfBallInput.dataSystem.ranking.ToString();
            drawData.Params3 = ballGameManage.selfBallInput.dataSystem.killNum.ToString();
            drawData.Params4 = ballGameManage.selfBallInput.dataSystem.addGoldNum.ToString();
            drawData.Params5 = ballGameManage.playerPrefsManage.playerAdditionalForce.ToString();

            FenraTra.Instance.DataNetMgr.Send(drawData);
        }

        public void AddGold()
        {
            // Example: 2 kills with killGold 10 at ranking 1 gives 20 plus rankingGold[0];
            // rankingGold needs an entry for every possible rank.
            var killGold = dataSystem.killNum * ballGameManage.ballData.killGold;                      // 击杀奖励
            var rankgoldNum = ballGameManage.ballData.rankingGold[dataSystem.ranking - 1];             // 排名奖励
            dataSystem.addGoldNum = killGold + rankgoldNum;

        }


        public void Lose()
        {
            // Random.Range with int bounds excludes the upper bound, so this adds 1 to 3.
            ballGameManage.playerPrefsManage.playerAdditionalForce += UnityEngine.Random.Range(1, 4);
            ballGameManage.playerPrefsManage.continuousWin = 0;
            ballGameManage.playerPrefsManage.continuousLose += 1;
        }

        public void Win()
        {
            ballGameManage.audioSourceManage.PlayAudio(BallAudioSourceManage.AudioSourceEnum.win);

            ballGameManage.playerPrefsManage.playerAdditionalForce -= UnityEngine.Random.Range(1, 4);
            ballGameManage.playerPrefsManage.continuousLose = 0;
            ballGameManage.playerPrefsManage.continuousWin += 1;
            crownObj.SetActive(true);
            ballGameManage.animatorManage.PlayAnim(personAnimator, AnimatorEnum.Win);
            ballGameManage.effectManage.ShowEffect(EffectEnum.Win, transform.position);        // 胜利特效
            ballGameManage.effectManage.ShowEffect(EffectEnum.Fireworks, transform.position);
        }
        public void KillEnemy(BallDataSystem dieDataSystem)
        {
            dataSystem.killNum++;
            if (isLocalPlayer)
            {
                uIBallGame.PlayKillUiAnim(dataSystem.killNum);                       // 击杀显示动画
                ballGameManage.audioSourceManage.PlayAudio(BallAudioSourceManage.AudioSourceEnum.kill);
            }

            // Since every ball starts at diameter 1, this passes on the victim's accumulated
            // growth plus one fixed step. Example: self 1.5, victim 1.2 and killRiseScale 0.2 give
            // growth 0.4 and a new diameter of 1.9, capped at ballMaxScale.
            var enemyScale = dieDataSystem.diameter - 1 + ballGameManage.ballData.killRiseScale;   // 敌人保留直径增长量
            var scaleValue = dataSystem.diameter + enemyScale;                                   // 更新最新直径
            dataSystem.diameter = scaleValue >= ballGameManage.ballData.ballMaxScale ? ballGameManage.ballData.ballMaxScale : scaleValue;       // 限定最大直径
            BallDotweenManage.PlayExpandAnim(transform, dataSystem.diameter * Vector3.one);                  // 直径变化动画

            uIBallGame.UpdataKillText(dieDataSystem.selfName, dataSystem.selfName); // 更改击杀玩家的姓名
        }

        /// <summary>
        /// 延迟执行事件
        /// </summary>
        /// <param name="time"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        IEnumerator delayFunction(float time, Action action)
        {
            // The coroutine belongs to this component and stops if its GameObject is deactivated;
            // the delays started here (0.5, 3.5) are shorter than the 5-second DieDelay.
            yield return new WaitForSeconds(time);
            action();
        }
    }
}
