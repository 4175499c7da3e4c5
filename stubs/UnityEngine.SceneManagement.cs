// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): scenes are not files here. A
// load destroys every object not kept with DontDestroyOnLoad, then the host's builder makes the
// named scene's objects, and their scripts wake once all are made.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		/// <summary>Host side: makes the objects of the scene with this name.</summary>
		public static Action<string> builder;
		static Scene active;

		public static Scene GetActiveScene() {
			return active;
		}

		public static void LoadScene(string sceneName) {
			foreach (GameObject o in World.objects.ToList()) {
				if (!o.kept && o.transform.parent == null) {
					o.DestroyTree();
				}
			}
			active = new Scene { name = sceneName };
			Host.Build(() => builder?.Invoke(sceneName));
		}

		internal static void Clear() {
			active = new Scene();
		}
	}
}
