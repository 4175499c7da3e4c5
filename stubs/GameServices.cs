// Stand-in for the mobile game-services and billing plug-in (UM_GameServiceManager,
// UM_InAppPurchaseManager, their results and SA.Common.Pattern), with only the members Settings
// calls. Game services connect at once and keep what they are sent. Billing connects but no
// payment can be made here: a purchase fails, and nothing is bought unless a test's own call
// marks it so.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

namespace SA.Common.Pattern {
	public abstract class Singleton<T> where T : class, new() {
		static T instance;

		public static T Instance => instance ??= new T();

		protected static void Forget() {
			instance = null;
		}
	}
}

public enum UM_ConnectionState { DISCONNECTED, CONNECTED }

public class UM_BaseResult {
	public bool IsSucceeded;
}

public class UM_PurchaseResult {
	public bool isSuccess;
}

public class UM_BillingConnectionResult {
	public bool isSuccess;
}

public class UM_GameServiceManager : Singleton<UM_GameServiceManager> {
	public static event Action OnPlayerConnected;
	public static event Action OnPlayerDisconnected;

	public UM_ConnectionState ConnectionSate { get; private set; }
	public readonly List<string> achievements = new List<string>();
	public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
	public readonly List<string> screensShown = new List<string>();

	public void Connect() {
		if (ConnectionSate != UM_ConnectionState.CONNECTED) {
			ConnectionSate = UM_ConnectionState.CONNECTED;
			OnPlayerConnected?.Invoke();
		}
	}

	public void UnlockAchievement(string id) {
		if (!achievements.Contains(id)) {
			achievements.Add(id);
		}
	}

	public void SubmitScore(string leaderboardId, long score) {
		scores[leaderboardId] = score;
	}

	public void ResetAchievements() {
		achievements.Clear();
	}

	public void ShowAchievementsUI() {
		screensShown.Add("achievements");
		Debug.Log("game services: achievements shown");
	}

	public void ShowLeaderBoardsUI() {
		screensShown.Add("leaderboards");
		Debug.Log("game services: leaderboards shown");
	}

	internal static void Clear() {
		OnPlayerConnected = null;
		OnPlayerDisconnected = null;
		Forget();
	}
}

public class UM_InAppPurchaseManager : Singleton<UM_InAppPurchaseManager> {
	public static UM_InAppPurchaseManager Client => Instance;

	public event Action<UM_BillingConnectionResult> OnServiceConnected;
	public event Action<UM_PurchaseResult> OnPurchaseFinished;
	public event Action<UM_BaseResult> OnRestoreFinished;

	public bool IsConnected { get; private set; }
	readonly HashSet<string> purchased = new HashSet<string>();

	public void Connect() {
		IsConnected = true;
		OnServiceConnected?.Invoke(new UM_BillingConnectionResult { isSuccess = true });
	}

	public void Purchase(string productId) {
		Debug.Log("billing: no payment can be made here, " + productId + " not bought");
		OnPurchaseFinished?.Invoke(new UM_PurchaseResult { isSuccess = false });
	}

	public void RestorePurchases() {
		OnRestoreFinished?.Invoke(new UM_BaseResult { IsSucceeded = purchased.Count > 0 });
	}

	public bool IsProductPurchased(string productId) {
		return purchased.Contains(productId);
	}

	/// <summary>For a test's own call only: the product counts as bought.</summary>
	public void MarkPurchasedInTest(string productId) {
		purchased.Add(productId);
	}

	internal static void Clear() {
		Forget();
	}
}
