// Stand-in for Unity's NavMesh, in namespace UnityEngine as the src files use it (the engine is not available here).
namespace UnityEngine
{
	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public static class NavMesh
	{
		// Nothing blocks the way on an open plane: no hit, and the hit position is the target end.
		public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = targetPosition };
			return false;
		}
	}
}
