using System.Collections.Generic;
using UnityEngine;

namespace PrireLor.FSM
{
    /// <summary>
    /// Holds states and the current one. Once started, the current state's update runs every
    /// frame through the scene's StateUpdate.
    /// </summary>
    public class StateMachine
    {
        private readonly List<IState> states = new List<IState>();

        public StateMachine(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public List<IState> AllStates { get { return states; } }

        public IState Current { get; private set; }

        public void AddState(IState state)
        {
            if (!states.Contains(state)) states.Add(state);
        }

        /// <summary>
        /// Enters the first state and ticks the current state each frame from then on.
        /// </summary>
        public void MachineStart()
        {
            StateUpdate ticker = Object.FindObjectOfType<StateUpdate>();
            if (ticker == null)
            {
                ticker = new GameObject("StateUpdate").AddComponent<StateUpdate>();
            }
            ticker.updateEvent += Tick;
            if (Current == null && states.Count > 0)
            {
                Current = states[0];
                (Current as State)?.Enter(null);
            }
        }

        /// <summary>
        /// Leaves the current state for the transition's target when the transition starts at the
        /// current state and its condition holds.
        /// </summary>
        public bool SwitchState(Transition transition)
        {
            if (transition.From != Current || !states.Contains(transition.To)) return false;
            if (transition.Condition != null && !transition.Condition()) return false;
            IState from = Current;
            (from as State)?.Exit(transition.To);
            Current = transition.To;
            (Current as State)?.Enter(from);
            return true;
        }

        private void Tick()
        {
            (Current as State)?.Update();
        }
    }
}
