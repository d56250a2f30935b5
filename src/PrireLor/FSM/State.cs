using System;

namespace PrireLor.FSM
{
    /// <summary>
    /// A state with events for entering (with the state left), each frame while current, and
    /// leaving (with the state entered).
    /// </summary>
    public class State : IState
    {
        public event Action<IState> OnStateEnter;
        public event Action OnStateUpdate;
        public event Action<IState> OnStateExit;

        public State(string name)
        {
            StateName = name;
        }

        public string StateName { get; private set; }

        internal void Enter(IState from)
        {
            if (OnStateEnter != null) OnStateEnter(from);
        }

        internal void Update()
        {
            if (OnStateUpdate != null) OnStateUpdate();
        }

        internal void Exit(IState to)
        {
            if (OnStateExit != null) OnStateExit(to);
        }
    }
}
