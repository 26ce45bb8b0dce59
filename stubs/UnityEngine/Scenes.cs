// Stand-in for the Unity engine: scene loading, sync and async.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal int steps;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Holds only a name; Unity's Scene also has path, buildIndex and isLoaded.
	/// </summary>
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = Engine.scene };
		public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName, true);
		public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestLoad(sceneName, false);
	}
}
