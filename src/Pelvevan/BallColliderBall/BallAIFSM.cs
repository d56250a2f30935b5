/*
 * Defines the ball AI's states on the shared FSMCore: wandering to a random born position, picking
 * a random live opponent and pathing to it, attacking along that path, and a dead state with no
 * behaviour. Path requests finish asynchronously through Seeker callbacks, which store the path on
 * the BallAI and, for target search, switch to attack. The moving states advance BallAI.pathSub
 * when within 1.5 units of the current waypoint, and that setter chooses the next state once the
 * path ends.
 */
using System.Collections.Generic;
using Pelvevan.Main;
using UnityEngine;

namespace Pelvevan.BallColliderBall
{
    public static class EnumInt
    {
        public static int ToInt(this BallAIState ballAIState)
        {
            return (int) ballAIState;
        }
    }

    public class BallAIFSM : FSMCore
    {

    }

    public class BallDeadState : FSMState
    {
        public override int GetStateID()
        {
            return (int) BallAIState.DeadState;
        }
    }

    public class BallAttackState : FSMState
    {
        public override int GetStateID()
        {
            return (int) BallAIState.AttackState;
        }

        /// <summary>
        /// The funnel modifier is re-rolled on or off each tick, so either setting can apply to
        /// paths the Seeker computes later. The path leads to where the enemy stood when it was
        /// requested and is not refreshed as the enemy moves.
        /// </summary>
        public override void OnExecuting(FSMCore core, float heap)
        {
            base.OnExecuting(core, heap);
            BallAI ballAI = core.userData as BallAI;
            ballAI.funnelModifier.enabled = Random.Range(0, 2) == 0;
            if (Vector3.Distance(ballAI.transform.position, ballAI.path.vectorPath[ballAI.pathSub]) < 1.5f)
            {
                ballAI.pathSub += 1;
            }
            ballAI.SetJoystickDir();
        }
    }

    public class BallHangOutState : FSMState
    {
        private bool isReadyHangOutPath;
        public override int GetStateID()
        {
            return (int) BallAIState.HangOutState;
        }

        public override void OnEnter(FSMCore core)
        {
            base.OnEnter(core);
            BallAI ballAI = core.userData as BallAI;
            // Any of born indices 0 to 9 may be chosen, since the integer Random.Range excludes
            // its upper bound.
            Vector3 bornPos = ballAI.gameManage.gameScene.GetBornPos(Random.Range(0, 10));
            ballAI.seeker.StartPath(ballAI.transform.position, bornPos, (path =>
            {
                ballAI.path = path;
                isReadyHangOutPath = true;
            } ));
        }

        /// <summary>
        /// Until the path callback sets the flag nothing is written, so the joystick keeps its last
        /// direction.
        /// </summary>
        public override void OnExecuting(FSMCore core, float heap)
        {
            base.OnExecuting(core, heap);
            if (isReadyHangOutPath)
            {
                BallAI ballAI = core.userData as BallAI;
                if (Vector3.Distance(ballAI.transform.position, ballAI.path.vectorPath[ballAI.pathSub]) < 1.5f)
                {
                    ballAI.pathSub += 1;
                }
                ballAI.SetJoystickDir();
            }
        }

        public override void OnExit(FSMCore core)
        {
            base.OnExit(core);
            isReadyHangOutPath = false;
        }
    }

    public class BallFindTargetState : FSMState
    {
        private Dictionary<int, BallInput> ballInputDict
        {
            get
            {
                return FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage.ballInputDict;
            }
        }
        public override int GetStateID()
        {
            return (int) BallAIState.FindTargetState;
        }

        public override void OnEnter(FSMCore core)
        {
            base.OnEnter(core);
            BallAI ballAI = core.userData as BallAI;
            // Keys are expected to run from 0 to Count-1; a missing key makes the indexer throw
            // KeyNotFoundException.
            int keyVal = Random.Range(0, ballInputDict.Count);
            ballAI.enemyBallInput = ballInputDict[keyVal].GetComponent<BallInput>();
            // Picking itself or a dead ball aborts the search at once. The nested switch runs
            // HangOut's OnEnter before this method returns.
            if (ballAI.selfBallInput == ballAI.enemyBallInput || ballAI.enemyBallInput.dataSystem.isDead)
            {
                ballAI.enemyBallInput = null;
                ballAI.fsmCore.SwitchState(BallAIState.HangOutState.ToInt());
                return;
            }
            // Until this callback fires, this state has no per-tick work, so the ball is not
            // steered in the meantime.
            ballAI.seeker.StartPath(ballAI.transform.position, ballAI.enemyBallInput.transform.position, (path =>
            {
                ballAI.path = path;
                ballAI.fsmCore.SwitchState(BallAIState.AttackState.ToInt());
            }   ));
        }
    }
}
