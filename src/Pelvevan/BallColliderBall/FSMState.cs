/*
 * A minimal finite state machine: states expose an integer ID and enter, per-tick and exit hooks.
 * FSMCore keeps registered states by ID, tracks the current one and forwards Tick to it, with
 * userData letting states reach their owner.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pelvevan.BallColliderBall
{
    public abstract class FSMState 
    {
        /// <summary>
        /// Subclasses must return distinct IDs, because the core keys states by this value.
        /// </summary>
        public virtual int GetStateID()
        {
            return 0;
        }
        
        public virtual void OnEnter(FSMCore core)
        {
            
        }

        public virtual void OnExecuting(FSMCore core, float heap)
        {

        }

        public virtual void OnExit(FSMCore core)
        {

        }
    }
    
    public abstract class FSMCore
    {

        public FSMState curState;

        public object userData;
        
        private Dictionary<int,FSMState> states = new Dictionary<int, FSMState>();
        
        public virtual void Tick(float heap)
        {
            if(curState != null)
            {
                curState.OnExecuting(this, heap);
            }
        }
        
        /// <summary>
        /// A duplicate ID is ignored, so the first state registered under it stays.
        /// </summary>
        public void RegisterState(FSMState state)
        {
            if (!states.ContainsKey(state.GetStateID()))
            {
                states.Add(state.GetStateID(),state);
            }
        }

        /// <summary>
        /// An unregistered ID is ignored silently, and the current state stays.
        /// </summary>
        public void SwitchState(int stateID)
        {
            if (states.ContainsKey(stateID))
            {
                SwitchState(states[stateID]);
            }
        }
        
        /// <summary>
        /// Exit runs before the new state becomes current. Switching to the current state re-runs
        /// its exit and enter.
        /// </summary>
        public void SwitchState(FSMState state) 
        {
            if(curState != null)
            {
                curState.OnExit(this);
            }
            curState = state;
            curState.OnEnter(this);
        }
    }
    

}
