using UnityEngine;

namespace beffio.OneMinuteGUI {
	/// <summary>
	/// Shows and hides the parts of the in-game menu that the game scripts ask for.
	/// </summary>
	public class InGameMenuManager : MonoBehaviour {
		/// <summary>
		/// Each method only toggles its object, so a field left unassigned makes its method throw.
		/// Scenes.MenuManager assigns all six.
		/// </summary>
		public GameObject ballControls;
		public GameObject strokeLimit;
		public GameObject buyButton;
		public GameObject gameServiceButtons;
		public GameObject purchaseSuccess;
		public GameObject purchaseFailed;

		public void hideBallControls () {
			ballControls.SetActive(false);
		}

		public void showStrokeLimit () {
			strokeLimit.SetActive(true);
		}

		public void hideBuyButton () {
			buyButton.SetActive(false);
		}

		public void showBuyButton () {
			buyButton.SetActive(true);
		}

		public void GameServiceConnected () {
			gameServiceButtons.SetActive(true);
		}

		public void GameServiceDisconnected () {
			gameServiceButtons.SetActive(false);
		}

		public void showPurchaseSuccess () {
			purchaseSuccess.SetActive(true);
		}

		public void showPurchaseFailed () {
			purchaseFailed.SetActive(true);
		}
	}
}
