/*
 * A keyed state machine. Each state is registered once under its Id. GoState runs the current
 * state's OnEnd and then the new state's OnEnter, and OnUpdate forwards each tick only to the
 * current state. AddState gives each state a reference to its machine, so a state can request
 * transitions itself.
 */
using System.Collections.Generic;

namespace PrireLor.Common
{
    public class StateMachine<TKey>
    {
        private const uint StateMachineLogType = LogHelper.SYS;

        private StateBase<TKey> curState = null;
        private Dictionary<TKey, StateBase<TKey>> stateDic = new Dictionary<TKey, StateBase<TKey>>();

        /// <summary>
        /// With no current state this returns default(TKey), which for int or enum keys equals
        /// whichever state uses that default value.
        /// </summary>
        public TKey StateId
        {
            get
            {
                if (curState == null)
                {
                    return default(TKey);
                }
                return curState.Id;
            }
        }

        public StateBase<TKey> CurState
        {
            get { return curState; }
        }

        //添加状态
        public void AddState(StateBase<TKey> state)
        {
            if (state == null)
            {
                return;
            }
            // Duplicate Ids are rejected, and the error is logged only when the SYS log channel is
            // active.
            if (stateDic.ContainsKey(state.Id))
            {
                if (XDebug.Active(StateMachineLogType))
                {
                    XDebug.LogError("StateMachine Contains State:" + state.Id, StateMachineLogType);
                }
                return;
            }
            // Set before storing, so the state can already call Machine.GoState from OnEnter.
            state.Machine = this;
            stateDic[state.Id] = state;
        }

        public void RemoveState(StateBase<TKey> state)
        {
            RemoveState(state.Id);
        }

        //移除状态
        public void RemoveState(TKey id)
        {
            if (stateDic.ContainsKey(id))
            {
                stateDic.Remove(id);
                // Removing the current state clears it without calling its OnEnd.
                if (curState != null && curState.Id.GetHashCode() == id.GetHashCode())
                {
                    curState = null;
                }
            }
        }

        //清理状态
        public void Clear()
        {
            stateDic.Clear();
            curState = null;
        }

        //更新状态
        public void OnUpdate()
        {
            if (curState != null)
            {
                curState.OnUpdate();
            }
        }

        //切换状态
        public void GoState(TKey id)
        {
            if (!stateDic.ContainsKey(id))
            {
                XDebug.LogError("StateMachine no state:" + id);
                return;
            }

            if (curState != null)
            {
                // Requesting the current state again does nothing, so OnEnd and OnEnter are not
                // re-run.
                if (this.StateId.GetHashCode() == id.GetHashCode())
                {
                    return;
                }
                // OnEnd runs before curState changes, so StateId still reports the old state
                // inside it.
                curState.OnEnd();
            }

            curState = stateDic[id];
            curState.OnEnter();
        }

        public void ResetState()
        {
            // Drops the current state without OnEnd, so the next GoState enters without ending
            // anything.
            curState = null;
        }
    }

    public class StateBase<T>
    {
        public StateMachine<T> Machine;
        public T Id;

        public StateBase(T id)
        {
            Id = id;
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnEnd()
        {
        }
    }
}
