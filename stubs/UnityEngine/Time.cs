// Stand-in for Unity's Time (the engine is not available here); EngineHost.Frame advances it.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			deltaTime = dt;
			realtimeSinceStartup += dt;
		}
		internal static void Reset()
		{
			deltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}
}
