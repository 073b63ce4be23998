// Stand-in for Unity's SceneManager (the engine is not available here): the host builds each scene.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The load happens at the end of the current frame (see EngineHost.Frame).
		public static void LoadScene(string sceneName) { EngineHost.QueueSceneLoad(sceneName); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return EngineHost.QueueSceneLoad(sceneName); }
	}
}
