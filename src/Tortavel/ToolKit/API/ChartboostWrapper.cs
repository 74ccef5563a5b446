/*
 * Shows Chartboost ads for the interstitials group and reports every way an ad ends through one
 * event. Setup reads the app id and signature from APISettings, and the show methods read the
 * placement strings at call time. Dismissal and load failure of interstitials and of the more-apps
 * page all go to OnAdClosed.
 */
using System;

namespace Tortavel.ToolKit.API
{
	/// <summary>
	/// Chartboost interstitials at the bootup and between-level locations of APISettings, and its
	/// more-apps page for more games. A dismissed or failed ad raises InterstitialClosed.
	/// </summary>
	public class ChartboostWrapper : APIWrapper<ChartboostWrapper>, IInterstitialsAdsWrapperInterface
	{
		#region Events
		public event Action InterstitialClosed;
		#endregion

		#region Init
		protected override void Setup()
		{
			// Runs once, from Init, after the listeners are in place.
			Chartboost.init(SimpleSingleton<APISettings>.Instance.ChartboostAppID, SimpleSingleton<APISettings>.Instance.ChartboostAppSignature);
		}
		#endregion

		#region Wrapper Methods
		public void ShowBootupAd()
		{
			Chartboost.showInterstitial(SimpleSingleton<APISettings>.Instance.ChartboostPlacementBootup);
		}

		public void ShowBetweenLevelAd()
		{
			Chartboost.showInterstitial(SimpleSingleton<APISettings>.Instance.ChartboostPlacementInterstitial);
		}

		public void ShowMoreGamesAd()
		{
			Chartboost.showMoreApps();
		}
		#endregion

		#region Event Listeners
		protected override void CreateEventListeners()
		{
			ChartboostManager.didDismissInterstitialEvent += OnAdClosed;
			ChartboostManager.didFailToLoadInterstitialEvent += OnAdClosed;
			ChartboostManager.didDismissMoreAppsEvent += OnAdClosed;
			ChartboostManager.didFailToLoadMoreAppsEvent += OnAdClosed;
		}

		/// <summary>
		/// Must unsubscribe the same four handlers CreateEventListeners adds, or Destroy leaves
		/// them attached.
		/// </summary>
		protected override void RemoveEventListeners()
		{
			ChartboostManager.didDismissInterstitialEvent -= OnAdClosed;
			ChartboostManager.didFailToLoadInterstitialEvent -= OnAdClosed;
			ChartboostManager.didDismissMoreAppsEvent -= OnAdClosed;
			ChartboostManager.didFailToLoadMoreAppsEvent -= OnAdClosed;
		}

		/// <summary>
		/// The location is only logged, so the group cannot tell which ad closed or whether it
		/// failed.
		/// </summary>
		private void OnAdClosed(string location)
		{
			ZedLogger.Log("Chartboost ad closed: " + location, LoggerContext.General);
			if (InterstitialClosed != null) InterstitialClosed();
		}
		#endregion
	}
}
