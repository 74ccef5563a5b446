// Stand-in for the Chartboost ads plug-in (Chartboost, ChartboostManager); not the ad network.
// Showing prints a placeholder ad and dismisses it two seconds later.
using System;

public static class Chartboost
{
	private static string _appId;

	/// <summary>
	/// The signature is ignored here, and any app id that is not null counts as set up; the real
	/// plug-in hands both values to the Chartboost SDK.
	/// </summary>
	public static void init(string appId, string appSignature)
	{
		_appId = appId;
	}

	public static void showInterstitial(string location)
	{
		Show(location, ChartboostManager.didDismissInterstitialEvent, ChartboostManager.didFailToLoadInterstitialEvent);
	}

	public static void showMoreApps()
	{
		Show("more apps", ChartboostManager.didDismissMoreAppsEvent, ChartboostManager.didFailToLoadMoreAppsEvent);
	}

	private static void Show(string location, Action<string> dismissed, Action<string> failed)
	{
		if (_appId == null)
		{
			if (failed != null) failed(location);
			return;
		}
		Console.WriteLine("[ad] Chartboost: " + location);
		UnityEngine.EngineLoop.After(2f, () =>
		{
			Console.WriteLine("[ad] Chartboost: " + location + " closed");
			if (dismissed != null) dismissed(location);
		});
	}
}

public static class ChartboostManager
{
	public static Action<string> didDismissInterstitialEvent;
	public static Action<string> didFailToLoadInterstitialEvent;
	public static Action<string> didDismissMoreAppsEvent;
	public static Action<string> didFailToLoadMoreAppsEvent;
}
