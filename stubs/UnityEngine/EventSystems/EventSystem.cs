// Stand-in for Unity's EventSystem (the engine is not available here): there is always one.
namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		static readonly EventSystem s_current = new EventSystem();

		public static EventSystem current { get { return s_current; } }

		// Pixels the pointer may move before a press counts as a drag (Unity's default).
		public int pixelDragThreshold = 10;

		// The host has no UI hit test: a press always lands on the scene.
		public bool IsPointerOverGameObject() { return false; }

		public static implicit operator bool(EventSystem system) { return !ReferenceEquals(system, null); }
	}
}
