// Stand-in for Unity's EventSystem (the engine is not available here): there is always one.
namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		static readonly EventSystem s_current = new EventSystem();

		public static EventSystem current { get { return s_current; } }

		// Set by the host: the last pointer press landed on a UI element.
		public static bool pointerOverUI;

		// Pixels the pointer may move before a press counts as a drag (Unity's default).
		public int pixelDragThreshold = 10;

		public bool IsPointerOverGameObject() { return pointerOverUI; }

		public static implicit operator bool(EventSystem system) { return !ReferenceEquals(system, null); }
	}
}
