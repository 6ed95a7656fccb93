// Stand-in for UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode): scenes are the ones HeadlessEngine.RegisterScene describes; a load happens at the start of the next frame.
using UnityEngine;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			int i = HeadlessEngine.s_ActiveScene;
			return new Scene { buildIndex = i, name = i < 0 ? null : HeadlessEngine.s_Scenes[i].name };
		}

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { LoadSceneAsync(sceneBuildIndex, mode); }
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { LoadSceneAsync(sceneName, mode); }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
		{
			return HeadlessEngine.LoadScene(sceneBuildIndex, mode == LoadSceneMode.Additive);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			// Only an exact scene name matches here, while Unity's SceneManager also accepts a
			// scene's path.
			int i = HeadlessEngine.s_Scenes.FindIndex(s => s.name == sceneName);
			if (i < 0)
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			return LoadSceneAsync(i, mode);
		}
	}
}
