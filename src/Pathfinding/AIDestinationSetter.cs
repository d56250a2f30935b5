using UnityEngine;

namespace Pathfinding {
	/// <summary>
	/// Sets the destination of an AI to the position of a specified object.
	/// This component should be attached to a GameObject together with a movement script such as AIPath, RichAI or AILerp.
	/// This component will then make the AI move towards the <see cref="target"/> set on this component.
	///
	/// See: <see cref="Pathfinding.IAstarAI.destination"/>
	///
	/// [Open online documentation to see images]
	/// </summary>
	[UniqueComponent(tag = "ai.destination")]
	[HelpURL("http://arongranberg.com/astar/docs/class_pathfinding_1_1_a_i_destination_setter.php")]
	public class AIDestinationSetter : VersionedMonoBehaviour {
		/// <summary>
		/// The object that the AI should move to.
		/// This class will wire up fields A, B and C to point to this transform, and the semantic value of the fields depends on the movement script you are using.
		/// If in doubt: With the AIPath script it is not necessary to set anything, with both the AILerp and RichAI scripts it is recommended to use the A field.
		///
		/// Below is a table with details about which fields are used by what components by default. The fields are specific to each component and cannot be accessed directly using e.g. <see cref="Pathfinding.IAstarAI.destination"/>.
		///
		/// [Open online documentation to see images]
		/// </summary>
		public Transform target;

		/// <summary>
		/// The AI is looked up in OnEnable, so a movement script added later is only found after
		/// this component is re-enabled.
		/// </summary>
		IAstarAI ai;

		void OnEnable () {
			ai = GetComponent<IAstarAI>();

			// Update the destination right before searching for a path as well.
			// This is enough in theory, but this script will also update the destination every
			// frame as the destination is used for debugging and may be used for other things by other
			// scripts as well. So it makes sense that it is up to date every frame.
			if (ai != null) ai.onSearchPath += Update;
		}

		void OnDisable () {
			// This mirrors the subscription in OnEnable, so a disabled component no longer
			// receives path-search callbacks.
			if (ai != null) ai.onSearchPath -= Update;
		}

		/// <summary>Updates the AI's destination every frame</summary>
		void Update () {
			// With no target the last destination stays unchanged.
			if (target != null && ai != null) ai.destination = target.position;
		}
	}
}
