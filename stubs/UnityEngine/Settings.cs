// Stand-in for Unity's Gizmos and QualitySettings (the engine is not available here).
namespace UnityEngine
{
	// Gizmos are editor drawing; a player build (and this host) never calls OnDrawGizmos, so nothing is drawn.
	public static class Gizmos
	{
		public static Color color { set { } }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class QualitySettings
	{
		// Nothing renders here, so there is no frame pacing to set.
		public static int vSyncCount { set { } }
	}
}
