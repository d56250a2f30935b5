using System;
using UnityEngine;

namespace PrireLor.FSM
{
    /// <summary>
    /// Runs updateEvent every frame; state machines add their ticks to it.
    /// </summary>
    public class StateUpdate : MonoBehaviour
    {
        public Action updateEvent;

        private void Update()
        {
            if (updateEvent != null) updateEvent();
        }
    }
}
