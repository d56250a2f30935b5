using UnityEngine;

namespace Pathfinding {
	/// <summary>
	/// Sets the destination of an AI to the position of a specified object.
	/// This component should be attached to a GameObject together with a movement script such as AIPath, RichAI or AILerp.
	/// This component will then make the AI point to the positions as set in the <see cref="targets"/> array.
	///
	/// See: <see cref="Pathfinding.IAstarAI.destination"/>
	///
	/// [Open online documentation to see images]
	/// </summary>
	[UniqueComponent(tag = "ai.destination")]
	[HelpURL("http://arongranberg.com/astar/docs/class_pathfinding_1_1_patrol.php")]
	public class Patrol : VersionedMonoBehaviour {
		/// <summary>The object that the AI should move to.</summary>
		public Transform[] targets;

		public float delay;

		int index;

		IAstarAI agent;

		/// <summary>
		/// Infinity means no switch is scheduled.
		/// </summary>
		float switchTime = float.PositiveInfinity;

		protected override void Awake () {
			base.Awake();

			agent = GetComponent<IAstarAI>();
		}

		void Update () {
			if (targets.Length == 0) return;

			bool search = false;

			// The delay starts once, on arrival. The infinity check stops later frames from
			// pushing the switch time back.
			if (agent.reachedEndOfPath && !agent.pathPending && float.IsPositiveInfinity(switchTime)) {
				switchTime = Time.time + delay;
			}

			if (Time.time >= switchTime) {
				index++;
				search = true;
				switchTime = float.PositiveInfinity;
			}

			// Wraps the index around, so with 3 targets an index of 3 becomes 0.
			index = index % targets.Length;
			// The destination is refreshed every frame so moving targets are followed. A new path
			// is requested only when the target switches.
			agent.destination = targets[index].position;
			if (search) agent.SearchPath();
		}
	}
}
