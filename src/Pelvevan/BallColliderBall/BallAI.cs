/*
 * Steers a ball by writing a joystick direction into its BallInput so that it follows the
 * waypoints of an A* path from a Seeker. InitAI attaches the pathfinding components and a state
 * machine. The machine's states reach this component through userData and read and advance path
 * and pathSub. Each frame, Update forces the dead state once the ball dies and then ticks the
 * machine. Running past the last waypoint makes the pathSub setter pick the next state.
 */
using Pelvevan.Main;
using Pathfinding;
using UnityEngine;

namespace Pelvevan.BallColliderBall
{
    public class BallAI : MonoBehaviour
    {
        public Path path;
        public Seeker seeker;
        public BallInput selfBallInput;
        public BallInput enemyBallInput;
        public FunnelModifier funnelModifier;
        public Vector3 nowMarginPos;
        private int _pathSub;

        /// <summary>
        /// Setting an index past the end of the current path resets it to 0 and switches, with even
        /// odds, to wandering or to target search. For example, a 5-point path at index 4
        /// incremented to 5 does this. With no path yet, any value is stored.
        /// </summary>
        public int pathSub
        {
            get
            {
                return _pathSub;
            }
            set
            {
                if (path != null && value >= path.vectorPath.Count)
                {
                    _pathSub = 0;
                    BallAIState ballAIState = UnityEngine.Random.Range(0, 2) != 0 ? BallAIState.HangOutState : BallAIState.FindTargetState;
                    fsmCore.SwitchState(ballAIState.ToInt());
                }
                else
                {
                    _pathSub = value;
                }
            }
        }

        public FSMCore fsmCore;

        public BallGameManage gameManage
        {
            get { return  FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage; }
        }

        /// <summary>
        /// Must run before the first Update, which reads fsmCore and selfBallInput. It expects a
        /// BallInput on the same GameObject. The funnel modifier starts disabled; the attack state
        /// toggles it.
        /// </summary>
        public void InitAI()
        {
            seeker = this.gameObject.AddComponent<Seeker>();
            funnelModifier = this.gameObject.AddComponent<FunnelModifier>();
            funnelModifier.enabled = false;
            selfBallInput = this.GetComponent<BallInput>();
            fsmCore = new BallAIFSM();
            fsmCore.userData = this;
            fsmCore.RegisterState(new BallDeadState());
            fsmCore.RegisterState(new BallAttackState());
            fsmCore.RegisterState(new BallHangOutState());
            fsmCore.RegisterState(new BallFindTargetState());

            fsmCore.SwitchState(BallAIState.HangOutState.ToInt());
        }

        public void SetJoystickDir()
        {
            selfBallInput.joystickDir = GetDirection();
        }

        private Vector3 GetDirection()
        {
            // Height is zeroed before and after normalizing, so the ball is steered only in the
            // horizontal plane.
            Vector3 targetPos = path.vectorPath[pathSub];
            targetPos.y = 0;
            Vector3 dir = (targetPos - transform.position).normalized;
            dir.y = 0;
            return dir;
        }
        
        private void Update()
        {
            // The state check stops the dead state from being re-entered, and its OnEnter re-run,
            // on every frame.
            if (selfBallInput.dataSystem.isDead && fsmCore.curState.GetStateID() != (int)BallAIState.DeadState)
            {
                fsmCore.SwitchState(BallAIState.DeadState.ToInt());
            }
            fsmCore.Tick(0);
        }
    }
}
