using System;

namespace PrireLor.FSM
{
    /// <summary>
    /// A move from one state to another, taken when its condition holds (always, without one).
    /// </summary>
    public class Transition
    {
        public IState From { get; private set; }
        public IState To { get; private set; }
        public Func<bool> Condition { get; private set; }

        public Transition(IState from, IState to, Func<bool> condition)
        {
            From = from;
            To = to;
            Condition = condition;
        }
    }
}
