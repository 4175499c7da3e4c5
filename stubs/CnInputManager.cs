// Stand-in for the on-screen controls asset (CnControls): reads the engine stand-in's input.
namespace CnControls {
	public static class CnInputManager {
		public static bool GetButtonUp(string buttonName) {
			return UnityEngine.Input.GetButtonUp(buttonName);
		}

		public static float GetAxis(string axisName) {
			return UnityEngine.Input.GetAxis(axisName);
		}
	}
}
