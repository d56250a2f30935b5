/*
 * Controls one side's player. It moves the player along x, plays kick animations and pushes the
 * shuttlecock when a kick connects. InitData builds area tools and the skill table from RoleConfig
 * and listens for animation key events. OnStart caches the animator state hashes that IsMeetMove
 * depends on. Attack, Skill_1 and AggravateAttack check stamina tiers, may delay through
 * WaitSkill, then play a clip through SetAnimatorPlay, which records its key. A
 * Skill_Enter_Collider event turns on per-frame checks from OnUpdate, and the first frame the
 * shuttle lies in that skill's harm area, SkillColliderOver applies the force.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace MiniShuttlecock
{
    public class ShuttlePlayer : PlayerBehaviour
    {
        /// <summary>
        /// EnterCollider and IsMeetAttack are set true together when a swing connects and cleared
        /// together when a new swing starts. While either is true, SkillColliderUpdate returns at
        /// once, so one swing pushes the shuttle at most once.
        /// </summary>
        bool EnterCollider = false;
        bool IsMeetAttack = false;
        /// <summary>
        /// targetAnimMoveBlend is set from the move direction (0, 1, or 0.5 when stopped).
        /// curAnimMoveBlend eases toward it by 10% of the gap on each MoveClamp call. For example,
        /// with cur 0 and target 1 it becomes 0.1, then 0.19, then 0.271.
        /// </summary>
        public float targetAnimMoveBlend = 0;
        float curAnimMoveBlend = 0;
        float lastFramePos;
        public float MoveAffectValue = 0;
        /// <summary>
        /// Multiplier applied to movement by both MoveControl(float) and the AI's MoveTowards step.
        /// Tier 0 includes its bound (&lt;=) while tiers 1 and 2 exclude theirs (&lt;). With tier
        /// maxima 30, 60 and 80, a percent of exactly 60 skips tier 1 and takes tier 2's moveBuff.
        /// </summary>
        public float GetMoveAffectValue
        {
            get
            {
                // Every tier compares GetPowerPercent. Tiers are tried in order, so their maxPower
                // values must rise. If no tier matches, movement is unscaled (1).
                if(GetPowerPercent <= RoleConfig.role.attenuation0.maxPower)
                {
                        return RoleConfig.role.attenuation0.moveBuff;
                }else if(GetPowerPercent < RoleConfig.role.attenuation1.maxPower)
                {
                        return RoleConfig.role.attenuation1.moveBuff;

                }else if(GetPowerPercent < RoleConfig.role.attenuation2.maxPower)
                {
                        return RoleConfig.role.attenuation2.moveBuff;
                }
                return 1;
            }
        }


        /// <summary>
        /// Left offsets the serve point to +x of the player and Right mirrors it to -x. y is taken
        /// directly from ServeBallPos rather than the player's height, and z is 0. Any other chair
        /// value gives the world origin.
        /// </summary>
        public override Vector3 GetServeBallPos()
        {
            if (type == EPlayerChair.Left)
            {
                Vector3 pos = transform.position;
                return new Vector3(pos.x+ServeBallPos.x, ServeBallPos.y, 0);
            }
            else if (type == EPlayerChair.Right)
            {
                return new Vector3(transform.position.x - ServeBallPos.x, ServeBallPos.y, 0);
            }
            return Vector3.zero;
        }

        /// <summary>
        /// True only when an AI component was found and enabled during OnStart and has since been
        /// disabled. If no enabled AI was present at start, m_ShuttlePlayerAi stays null and this
        /// is false. OnUpdate's U key and ComputeAreaToAnimKey both branch on this result.
        /// </summary>
        public override bool GetAIControl()
        {
            return m_ShuttlePlayerAi != null && !m_ShuttlePlayerAi.enabled;
        }
        /// <summary>
        /// Picks the force vector in SkillColliderOver: AggravatFoot uses MaxForce, any other state
        /// uses MinForce.
        /// </summary>
        public ESkillState curSkillState = ESkillState.None;
        AnimatorStateInfo curAnimatorState;
        //动画关键帧回调代码
        public MiniAnimEventFind m_MiniAnimEventFind;
        public Animator m_Animator;
        /// <summary>
        /// Key of the skill clip last started. SetAnimatorPlay uses it to avoid restarting the same
        /// clip mid-swing, and ColliderDetectionUpdata uses it to look up the skill. It is cleared
        /// by the Skill_Over event or whenever IsMeetMove holds.
        /// </summary>
        string Current_AnimationClip_Name = null;
        //动画范围工具
        public GameObject AreaDetectionTool;
        /// <summary>
        /// Taken in OnStart from the public AreaDetectionTool object. These are separate from the
        /// tools InitAreaDetectionTool adds under the child objects, and only ComputeArea reads
        /// them.
        /// </summary>
        AreaDetectionTool[] AreaDetectionTools;
        public Dictionary<string, ShuttleConfigMgr.SkillAttribute> SkillDic = new Dictionary<string, ShuttleConfigMgr.SkillAttribute>();
        //动画范围字典
        public Dictionary<string, AreaDetectionTool> AreaToolDic = new Dictionary<string, AreaDetectionTool>();
        //动画字典
        public Dictionary<string, int> AnimHashDic = new Dictionary<string, int>();
        //是否活动中
        ShuttlePlayerAi m_ShuttlePlayerAi;
        bool isMoving = false;
        float attackTime;
        /// <summary>
        /// 碰撞响应检测
        /// </summary>
        bool IsMeetColliderDetection = false;
        /// <summary>
        /// Checks base-layer states. A transition into Standby or Move already counts, so input is
        /// accepted while the animator blends back from a kick. The setter discards its value.
        /// AnimHashDic is filled in OnStart, so reading this earlier throws KeyNotFoundException.
        /// </summary>
        public override bool IsMeetMove
        {
            get
            {
                curAnimatorState = m_Animator.GetCurrentAnimatorStateInfo(0);
                AnimatorStateInfo nextAnimatorStateInfo = m_Animator.GetNextAnimatorStateInfo(0);
                return curAnimatorState.shortNameHash == AnimHashDic["Standby"] ||
                    nextAnimatorStateInfo.shortNameHash == AnimHashDic["Standby"] ||
                    curAnimatorState.shortNameHash == AnimHashDic["Move"] ||
                    nextAnimatorStateInfo.shortNameHash == AnimHashDic["Move"];
            }
            set
            {

            }
        }
        /// <summary>
        /// Unlike IsMeetMove, only the current state is checked, so a transition into Standby does
        /// not yet count.
        /// </summary>
        public override bool IsStandby
        {
            get
            {
                curAnimatorState = m_Animator.GetCurrentAnimatorStateInfo(0);
                return curAnimatorState.shortNameHash == AnimHashDic["Standby"];
            }
            set
            {

            }
        }
        /// <summary>
        /// 初始化区域检测工具
        /// </summary>
        private void InitAreaDetectionTool()
        {
            // Both named children must exist under this transform, or the .gameObject access
            // fails. Attack areas and harm areas share AreaToolDic, so if a name appears in both
            // lists, the entry from AnimationDataList, added first, is the one kept.
            string hitParent = "AnimAreaDetectionTool";
            GameObject hitParentObj = transform.Find(hitParent).gameObject;
            ShuttleConfigMgr.AreaToolXml[] animDatas = RoleConfig.AnimationDataList.ToArray();
            for (int i = 0; i < animDatas.Length; i++)
            {
                AddAreaDetectionTool(hitParentObj, animDatas[i]);
            }

            string harmParent = "HarmAreaDetectionTool";
            GameObject harmParentObj = transform.Find(harmParent).gameObject;
            var datas = RoleConfig.hurtDataList.ToArray();
            for (int i = 0; i < datas.Length; i++)
            {
                AddAreaDetectionTool(harmParentObj, datas[i]);
            }
        }

        /// <summary>
        /// Each call adds a new component, even for a duplicate name. The dictionary keeps only the
        /// first tool for a key, so a later duplicate is attached but cannot be looked up.
        /// Right-side players get mirrored areas.
        /// </summary>
        private AreaDetectionTool AddAreaDetectionTool(GameObject target, ShuttleConfigMgr.AreaToolXml animData)
        {
            AreaDetectionTool AreaTool = target.AddComponent<AreaDetectionTool>();
            AreaTool.Key = animData.name;
            AreaTool.Radius = animData.outsideRadius;
            AreaTool.innerRadius = animData.insideRadius;
            AreaTool.minAngle = animData.startAngle;
            AreaTool.maxAngle = animData.endAngle;
            AreaTool.posOffset = animData.offset;
            if (type == EPlayerChair.Right)
            {
                AreaTool.IsMirror = true;
            }
            if (!AreaToolDic.ContainsKey(AreaTool.Key))
            {
                AreaToolDic.Add(AreaTool.Key, AreaTool);
            }
            return AreaTool;
        }
        /// <summary>
        /// 初始化技能数据
        /// </summary>
        Dictionary<string, ShuttleConfigMgr.SkillAttribute> InitSkillAttribute()
        {
            // A duplicate SkillKey keeps its first entry and later rows are dropped.
            Dictionary<string, ShuttleConfigMgr.SkillAttribute> skillDic = new Dictionary<string, ShuttleConfigMgr.SkillAttribute>();

            ShuttleConfigMgr.SkillAttribute[] skillData = RoleConfig.skillDataList.ToArray();
            for (int i = 0; i < skillData.Length; i++)
            {
                if (!skillDic.ContainsKey(skillData[i].SkillKey))
                {
                    skillDic.Add(skillData[i].SkillKey, skillData[i]);
                }
            }
            return skillDic;
        }

        /// <summary>
        /// Each call adds another set of area components and another OnAnimKey subscription, so
        /// this expects to run once per player.
        /// </summary>
        public override void InitData()
        {
            base.InitData();
            InitAreaDetectionTool();
            SkillDic = InitSkillAttribute();
            if (m_MiniAnimEventFind != null)
                m_MiniAnimEventFind.OnAnimKey += OnAnimKey;
        }

        /// <summary>
        /// Keys arrive from animation events. Skill_Over clears the clip name so the same skill can
        /// be started again. The collider pair opens and closes the window in which OnUpdate tests
        /// the shuttle against the harm area.
        /// </summary>
        void OnAnimKey(string key)
        {
            if (key == "Skill_Enter")
            {

            }
            else if (key == "Skill_Over")
            {
                Current_AnimationClip_Name = null;

            }
            else if (key == "Skill_Enter_Collider")
            {
                IsMeetColliderDetection = true;
                ColliderDetectionEnter();
            }
            else if (key == "Skill_Over_Collider")
            {
                IsMeetColliderDetection = false;
                ColliderDetectionOver();
            }
        }

        void ColliderDetectionEnter()
        {

        }
        /// <summary>
        /// 碰撞响应
        /// </summary>
        void ColliderDetectionUpdata()
        {
            // Outside the Skill_Enter_Collider / Skill_Over_Collider window, no hit test runs.
            if (!IsMeetColliderDetection) return;
            SkillColliderUpdate(Current_AnimationClip_Name);
        }
        void ColliderDetectionOver()
        {
        }
        /// <summary>
        /// While in Standby or Move, the stored key is cleared first, so a skill can start again
        /// once the player is idle. Otherwise, a request for the clip already playing is ignored.
        /// For example, pressing Attack twice during FrontFoot plays it once, but after returning
        /// to Standby it plays again.
        /// </summary>
        void SetAnimatorPlay(string key)
        {
            if (IsMeetMove) Current_AnimationClip_Name = null;
            if (Current_AnimationClip_Name == key)
            {
                return;
            }
            Current_AnimationClip_Name = key;
            m_Animator.Play(key);
        }
        /// <summary>
        /// 计算Area动画
        /// </summary>
        /// <returns></returns>
        public string ComputeArea(Vector3 pos)
        {
            // Every tool is tested and the last one whose Intersect returns non-null wins, so
            // later components override earlier ones. The result is null when none match.
            string key = null;
            for (int i = 0; i < AreaDetectionTools.Length; i++)
            {
                var existence = AreaDetectionTools[i].Intersect(pos);
                if (existence != null)
                {
                    key = AreaDetectionTools[i].Key;
                }
            }
            return key;
        }
        void SkillColliderUpdate(string skillKey)
        {
            if ((IsMeetAttack || EnterCollider) || !SkillDic.ContainsKey(skillKey)) return;
            // The skill's HarmAreaKey must name a tool built from hurtDataList (or
            // AnimationDataList). If it names neither, the swing can never connect.
            if (!AreaToolDic.ContainsKey(SkillDic[skillKey].HarmAreaKey)) return;
            AreaDetectionTool AreaTool = AreaToolDic[SkillDic[skillKey].HarmAreaKey];
            // The position tested is the shuttle collider's transform, not GetShuttlecockPosition.
            Vector3 p = GameData.Shuttlecock.GetShuttleCollider().transform.position;
            ShuttleColliderData ballPlayerCollider = AreaTool.Intersect(p);
            if (ballPlayerCollider == null) { return; }
            // Flags are raised before the force is applied, so later frames in the same collider
            // window return at the top.
            EnterCollider = true;
            IsMeetAttack = true;
            SkillColliderOver(skillKey);
        }
        void SkillColliderOver(string skillKey)
        {

            if (!IsMeetAttack && !EnterCollider && !SkillDic.ContainsKey(skillKey)) return;
            ShuttleConfigMgr.SkillAttribute skillAttribute = SkillDic[skillKey];
            // Forces are authored for the Left side, and Right players flip x. For example, a
            // MinForce of (3, 5) becomes (-3, 5) for Right.
            Vector2 Dir = skillAttribute.MinForce;
            if (curSkillState == ESkillState.AggravatFoot)
            {
                Dir = skillAttribute.MaxForce;
            }
            // mountPointPath is relative to this player. If it is not found, the force origin
            // falls back to the world origin.
            Transform mountPoint =transform.Find(skillAttribute.mountPointPath);
            Vector3 mountPointPos=Vector3.zero;
            if (mountPoint)
            {
                mountPointPos = mountPoint.position;
            }
            else
            {
                mountPointPos = Vector3.zero;
            }
            if (type == EPlayerChair.Right)
            {
                Dir.x = Dir.x * -1;
            }
            // This player is passed along with the force, the launch point and the skill's
            // timeScale.
            GameData.Shuttlecock.AddForce(mountPointPos, Dir, skillAttribute.timeScale, this);
        }

        public override void OnStart()
        {
            base.OnStart();
            // The AreaDetectionTools array must be filled before any ComputeArea call.
            AreaDetectionTools = AreaDetectionTool.GetComponents<AreaDetectionTool>();
            if (type == EPlayerChair.Left)
            {
                SetSelf();
            }

            AnimHashDic["Standby"] = Animator.StringToHash("Standby");
            AnimHashDic["BosomFoot"] = Animator.StringToHash("BosomFoot");
            AnimHashDic["FrontFoot"] = Animator.StringToHash("FrontFoot");
            AnimHashDic["BackFoot"] = Animator.StringToHash("BackFoot");
            AnimHashDic["HangUpsideDown"] = Animator.StringToHash("HangUpsideDown");
            AnimHashDic["Move"] = Animator.StringToHash("Move");
            // The AI reference is kept only when the component is enabled at start. Without it,
            // ResetGame does nothing and GetAIControl is false.
            if (GetComponent<ShuttlePlayerAi>() != null && GetComponent<ShuttlePlayerAi>().enabled)
            {
                m_ShuttlePlayerAi = GetComponent<ShuttlePlayerAi>();
                if (type == EPlayerChair.Right)
                {
                    // Only AI-driven Right players mirror these tools. Human Right players use
                    // them unmirrored.
                    for (int i = 0; i < AreaDetectionTools.Length; i++)
                    {
                        AreaDetectionTools[i].IsMirror = true;
                    }
                }
            }
        }
        /// <summary>
        /// 获得攻击属性
        /// </summary>
        /// <returns></returns>
        public override ShuttleConfigMgr.SkillAttribute GetSkillAttribute(string key)
        {
            // Returns null for an unknown key instead of throwing.
            if (SkillDic.ContainsKey(key))
                return SkillDic[key];
            return null;
        }
        /// <summary>
        /// 根据输入移动
        /// </summary>
        /// <param name="Horizontal"></param>
        public override void MoveControl(float Horizontal)
        {
            // isMoving and the Move bool are set before the IsMeetMove check, so the animator sees
            // movement input even when translation is blocked. The displacement is input ×
            // deltaTime × moveSpeed × tier multiplier. For example, 1 × 0.02 × 5 × 0.8 moves 0.08
            // along local x.
            isMoving = Horizontal != 0;
            m_Animator.SetBool("Move", isMoving);
            if (!IsMeetMove) return;
            float m_Horizontal = Horizontal * Time.deltaTime * (moveSpeed) * GetMoveAffectValue;
            transform.Translate(new Vector3(m_Horizontal, 0, 0));

            // The blend value is flipped by chair: the same right input gives 0 for Left and 1 for
            // Right.
            if (Horizontal > 0)
            {
                targetAnimMoveBlend = type == EPlayerChair.Left ? 0 : 1;
            }
            else if (Horizontal < 0)
            {
                targetAnimMoveBlend = type == EPlayerChair.Left ? 1 : 0;
            }
            else
            {
                targetAnimMoveBlend = 0.5f;
            }
            MoveClamp();
            // Set again because MoveClamp clears isMoving when the player hits a bound.
            m_Animator.SetBool("Move", isMoving);


        }
        /// <summary>
        /// Used by the AI with an absolute position. The blend depends only on the world direction
        /// (+x → 1, -x → 0), not on the chair. An unchanged x stops movement and centres the blend.
        /// </summary>
        public override void MoveControl(bool isMove, Vector3 pos)
        {
            if (!IsMeetMove) return;
            isMoving = isMove;
            if (pos.x - transform.position.x > 0)
            {
                targetAnimMoveBlend = 1;
            }
            else if (pos.x - transform.position.x < 0)
            {
                targetAnimMoveBlend = 0;
            }
            else
            {
                isMoving = false;
                targetAnimMoveBlend = 0.5f;
            }
            if (transform.position != pos)
            {
                transform.position = pos;
            }

            MoveClamp();
            m_Animator.SetBool("Move", isMoving);


        }
        /// <summary>
        /// Before the serve (IsServeBall false), the serving player is confined. Left's right bound
        /// becomes LeftMoveRange/2, so -8 gives -4. Right's left bound becomes RightMoveRange/2, so
        /// 8 gives 4. Hitting a bound stops movement and centres the blend. The 0.1 lerp runs once
        /// per call, so easing speed follows call frequency rather than time.
        /// </summary>
        public void MoveClamp()
        {
            float rightMoveRange = RightMoveRange;
            float leftMoveRange = LeftMoveRange;
            if (!GameMgr.GameData.IsServeBall)
            {
                if (GameData.ServeBallPlayer == this)
                {
                    if (type == EPlayerChair.Left)
                    {
                        rightMoveRange = leftMoveRange / 2;
                    }
                    if (type == EPlayerChair.Right)
                    {
                        leftMoveRange = rightMoveRange / 2;
                    }
                }

            }
            Vector3 pos = transform.position;
            if (pos.x < leftMoveRange)
            {
                pos.x = leftMoveRange;
                transform.position = pos;
                targetAnimMoveBlend = 0.5f;
                isMoving = false;
            }
            else if (transform.position.x > rightMoveRange)
            {
                pos.x = rightMoveRange;
                transform.position = pos;
                targetAnimMoveBlend = 0.5f;
                isMoving = false;
            }
            curAnimMoveBlend = Mathf.Lerp(curAnimMoveBlend, targetAnimMoveBlend, 0.1f);

            m_Animator.SetFloat("MoveBlend", curAnimMoveBlend);
        }


        /// <summary>
        /// 基于刷帧率
        /// </summary>
        public override void OnUpdate()
        {
            // Runs the hit test each frame so a connecting swing is caught while its collider
            // window is open.
            ColliderDetectionUpdata();
            if (Input.GetKeyDown(KeyCode.U))
            {
                // The U key calls Attack only for the Left player, and only when GetAIControl is
                // true.
                if (type == EPlayerChair.Left && GetAIControl())
                {
                    Attack();
                }

            }
            lastFramePos = transform.position.x;

        }

        /// <summary>
        /// 前脚吊球
        /// </summary>
        public override void Attack()
        {
            // A power percent exactly at tier 0's maximum refuses the attack. One exactly at tier
            // 1's or tier 2's maximum waits that tier's skillBuff seconds and then calls Attack
            // again, re-running every check, so a still-matching percent waits again.
            // isWaitSkillState blocks other swings during the wait.
            if (!IsMeetMove)
                return;
            if (isWaitSkillState)
            {
                return;
            }
            if (GetPowerPercent == RoleConfig.role.attenuation0.maxPower)
            {
                return;
            }
            else if (GetPowerPercent == RoleConfig.role.attenuation1.maxPower)
            {
                StartCoroutine(WaitSkill(RoleConfig.role.attenuation1.skillBuff, () =>
                {
                    Attack();
                }));
                return;
            }
            else if (GetPowerPercent == RoleConfig.role.attenuation2.maxPower)
            {
                StartCoroutine(WaitSkill(RoleConfig.role.attenuation2.skillBuff, () =>
                {
                    Attack();
                }));
                return;
            }
            // The new swing clears the previous one's hit flags so it can connect.
            EnterCollider = false;
            IsMeetAttack = false;
            curSkillState = ESkillState.AttackFoot;
            // The area-based key is used only when GetAIControl is false; otherwise, or when no
            // area matches, FrontFoot plays.
            string key = ComputeAreaToAnimKey();
            if (key != null)
            {
                SetAnimatorPlay(key);
            }
            else
                SetAnimatorPlay("FrontFoot");
            // FrontFoot's reducePower is charged whatever clip was chosen. This requires a
            // FrontFoot entry in SkillDic.
            PowerBehaviour(0, SkillDic["FrontFoot"].reducePower);
        }
        /// <summary>
        /// ai 区域动画强制转换
        /// </summary>
        /// <returns></returns>
        string ComputeAreaToAnimKey()
        {
            string key = null;
            if (!GetAIControl())
            {
                // The area is chosen from the shuttlecock's current position, not from a predicted
                // one.
                key = ComputeArea(GameMgr.GameData.Shuttlecock.GetShuttlecockPosition());
            }
            return key;
        }
        /// <summary>
        /// 技能1
        /// </summary>
        public override void Skill_1()
        {
            // Same gating as Attack, except that a power percent of 0 refuses the skill instead of
            // tier 0's maximum.
            if (!IsMeetMove)
                return;
            if (isWaitSkillState)
            {
                return;
            }

            if (GetPowerPercent == 0)
            {
                return;
            }
            else if (GetPowerPercent == RoleConfig.role.attenuation1.maxPower)
            {
                StartCoroutine(WaitSkill(RoleConfig.role.attenuation1.skillBuff, () =>
                {
                    Skill_1();
                }));
                return;
            }
            else if (GetPowerPercent == RoleConfig.role.attenuation2.maxPower)
            {
                StartCoroutine(WaitSkill(RoleConfig.role.attenuation2.skillBuff, () =>
                {
                    Skill_1();
                }));
                return;
            }
            EnterCollider = false;
            IsMeetAttack = false;
            curSkillState = ESkillState.HangUpsideDown;
            SetAnimatorPlay("HangUpsideDown");
            // This requires a HangUpsideDown entry in SkillDic.
            PowerBehaviour(0, SkillDic["HangUpsideDown"].reducePower);
            attackTime = Time.time;
        }
        /// <summary>
        /// 加强击球
        /// </summary>
        public override void AggravateAttack()
        {
            // Same flow as Attack, but AggravatFoot makes SkillColliderOver use MaxForce. The
            // refusal check is a power percent of 0, as in Skill_1.
            if (!IsMeetMove)
                return;
            if (isWaitSkillState)
            {
                return;
            }
            if (GetPowerPercent == 0)
            {
                return;
            }
            else if (GetPowerPercent == RoleConfig.role.attenuation1.maxPower)
            {
                StartCoroutine(WaitSkill(RoleConfig.role.attenuation1.skillBuff, () =>
                {
                    AggravateAttack();
                }));
                return;
            }
            else if (GetPowerPercent == RoleConfig.role.attenuation2.maxPower)
            {
                StartCoroutine(WaitSkill(RoleConfig.role.attenuation2.skillBuff, () =>
                {
                    AggravateAttack();
                }));
                return;
            }
            EnterCollider = false;
            IsMeetAttack = false;
            curSkillState = ESkillState.AggravatFoot;
            string key = ComputeAreaToAnimKey();
            if (key != null)
            {
                SetAnimatorPlay(key);
            }
            else
                SetAnimatorPlay("FrontFoot");
            PowerBehaviour(0, SkillDic["FrontFoot"].reducePower);
        }

        private void OnDestroy()
        {

        }
        public override void ResetGame()
        {
            // Prepares the AI for the next rally: not waiting to hit, free to wander. If this
            // player serves, its AI target x is set to 2.5.
            if (m_ShuttlePlayerAi)
            {
                m_ShuttlePlayerAi.IsAttackBall = false;
                m_ShuttlePlayerAi.IsOnFreeMove = true;
                if (GameData.ServeBallPlayer == this)
                {
                    m_ShuttlePlayerAi.PerfectMovePoint.x = 2.5f;
                }
            }

        }
        /// <summary>
        /// Ai攻击动画强制更改
        /// </summary>
        /// <param name="key"></param>
        public override void Attack(string key)
        {
            // A null key changes only the flags and state and plays nothing.
            if (!IsMeetMove)
                return;
            EnterCollider = false;
            IsMeetAttack = false;
            // The AI variant skips the stamina and wait checks.
            curSkillState = ESkillState.AttackFoot;
            if (key != null)
            {
                SetAnimatorPlay(key);
            }
        }
        /// <summary>
        /// Ai 加强攻击动画强制更改
        /// </summary>
        /// <param name="key"></param>
        public override void AggravateAttack(string key)
        {
            // The AI path for an aggravated kick: no stamina cost here. A null key plays nothing.
            if (!IsMeetMove)
                return;
            EnterCollider = false;
            IsMeetAttack = false;
            curSkillState = ESkillState.AggravatFoot;
            if (key != null)
            {
                SetAnimatorPlay(key);
            }
        }
        public override void GameOver()
        {
            // StopAllCoroutines ends any WaitSkill before it can clear the flag itself, so the
            // flag is reset here, and no pending retry runs.
            isWaitSkillState = false;
            StopAllCoroutines();
            isMoving = false;
            m_Animator.SetBool("Move", isMoving);
        }
        bool isWaitSkillState = false;
        /// <summary>
        /// The flag stays true for the whole wait. The retried action runs only after the flag is
        /// cleared, so its own isWaitSkillState check passes.
        /// </summary>
        IEnumerator WaitSkill(float time, System.Action action)
        {
            isWaitSkillState = true;
            yield return new WaitForSeconds(time);
            isWaitSkillState = false;
            action?.Invoke();
        }
    }
}
