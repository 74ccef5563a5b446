// Stand-in for the Upsight ads plug-in (Upsight, UpsightManager, UpsightLogLevel); not the ad network.
// A content request shows a placeholder ad (printed) and dismisses it two seconds later.
using System;
using System.Collections.Generic;

public enum UpsightLogLevel
{
	Product
}

public static class Upsight
{
	private static string _token;

	public static void setLogLevel(UpsightLogLevel level)
	{
	}

	public static void init(string token, string secret, string gcmProjectNumber)
	{
		_token = token;
	}

	public static void requestAppOpen()
	{
	}

	public static void preloadContentRequest(string placementID, Dictionary<string, object> options)
	{
		if (_token == null)
			UpsightManager.RaiseFailed(UpsightManager.contentPreloadFailedEvent, placementID);
		else
			UpsightManager.Raise(UpsightManager.contentPreloadSucceededEvent, placementID);
	}

	public static void sendContentRequest(string placementID, bool showsOverlayImmediately, bool shouldAnimate, Dictionary<string, object> options)
	{
		if (_token == null)
		{
			UpsightManager.RaiseFailed(UpsightManager.contentRequestFailedEvent, placementID);
			return;
		}
		UpsightManager.Raise(UpsightManager.contentRequestLoadedEvent, placementID);
		UpsightManager.Raise(UpsightManager.contentWillDisplayEvent, placementID);
		Console.WriteLine("[ad] Upsight: " + placementID);
		UpsightManager.Raise(UpsightManager.contentDidDisplayEvent, placementID);
		UnityEngine.EngineLoop.After(2f, () =>
		{
			Console.WriteLine("[ad] Upsight: " + placementID + " closed");
			if (UpsightManager.contentDismissedEvent != null) UpsightManager.contentDismissedEvent(placementID, "closed");
		});
	}
}

public static class UpsightManager
{
	public static Action<string> contentWillDisplayEvent;
	public static Action<string> contentDidDisplayEvent;
	public static Action<string> contentRequestLoadedEvent;
	public static Action<string, string> contentRequestFailedEvent;
	public static Action<string> contentPreloadSucceededEvent;
	public static Action<string, string> contentPreloadFailedEvent;
	public static Action<string, string> contentDismissedEvent;

	internal static void Raise(Action<string> handler, string placementID)
	{
		if (handler != null) handler(placementID);
	}

	internal static void RaiseFailed(Action<string, string> handler, string placementID)
	{
		if (handler != null) handler(placementID, "not initialised");
	}
}
