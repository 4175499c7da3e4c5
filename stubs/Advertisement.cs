// Stand-in for Unity's ad service (UnityEngine.Advertisements): always ready; showing an ad says so.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static int shown;

		public static bool IsReady() {
			return true;
		}

		public static void Show() {
			shown++;
			Debug.Log("ad shown");
		}
	}
}
