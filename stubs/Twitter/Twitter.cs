// Stand-in for the Twitter plug-in (Twitter, TwitterManager); not the network.
// Logs in locally and records posts (Posts).
using System;
using System.Collections.Generic;

public static class Twitter
{
	public static readonly List<string> Posts = new List<string>();

	private static string _consumerKey;
	private static bool _loggedIn = false;

	public static void init(string consumerKey, string consumerSecret)
	{
		// The secret is ignored here, whereas the real plug-in needs it to sign its requests; only
		// the key is kept, and showLoginDialog checks just that it was set.
		_consumerKey = consumerKey;
	}

	public static bool isLoggedIn()
	{
		return _loggedIn;
	}

	public static void showLoginDialog()
	{
		if (_consumerKey == null)
		{
			if (TwitterManager.loginFailedEvent != null) TwitterManager.loginFailedEvent("not initialised");
			return;
		}
		_loggedIn = true;
		Console.WriteLine("[twitter] logged in");
		if (TwitterManager.loginSucceededEvent != null) TwitterManager.loginSucceededEvent("player");
	}

	public static void postStatusUpdate(string status)
	{
		if (!_loggedIn)
		{
			if (TwitterManager.postFailedEvent != null) TwitterManager.postFailedEvent("not logged in");
			return;
		}
		UnityEngine.EngineLoop.After(1f, () =>
		{
			Posts.Add(status);
			Console.WriteLine("[post] Twitter: " + status);
			if (TwitterManager.postSucceededEvent != null) TwitterManager.postSucceededEvent();
		});
	}
}

public static class TwitterManager
{
	public static Action<string> loginSucceededEvent;
	public static Action<string> loginFailedEvent;
	public static Action postSucceededEvent;
	public static Action<string> postFailedEvent;
}
