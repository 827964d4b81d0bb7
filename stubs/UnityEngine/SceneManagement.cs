// Stand-in for the UnityEngine.SceneManagement API (not Unity's code): scenes are build methods
// the host registers (EngineHost.AddScene); a load takes effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name) { this.name = name; }

		public string name { get; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			int index = EngineHost.scenes.FindIndex(s => s.name == sceneName);
			if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
			else EngineHost.pendingScene = index;
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= EngineHost.scenes.Count) Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
			else EngineHost.pendingScene = sceneBuildIndex;
		}

		public static Scene GetActiveScene()
		{
			int i = EngineHost.currentScene;
			return new Scene(i < 0 ? "" : EngineHost.scenes[i].name);
		}
	}
}
