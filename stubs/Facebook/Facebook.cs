// Stand-in for the Facebook plug-in (Facebook, FacebookManager); not the network.
// Logs in locally and records posts (Posts).
using System;
using System.Collections.Generic;

public static class Facebook
{
	public static readonly List<string> Posts = new List<string>();

	private static string _appId;
	private static bool _loggedIn = false;

	public static void init(string appId)
	{
		_appId = appId;
	}

	public static bool isSessionValid()
	{
		return _loggedIn;
	}

	/// <summary>
	/// Login succeeds at once, with no prompt and no network, whenever init was called; the real
	/// plug-in shows the Facebook login, which can fail or be cancelled.
	/// </summary>
	public static void login()
	{
		if (_appId == null)
		{
			if (FacebookManager.loginFailedEvent != null) FacebookManager.loginFailedEvent("not initialised");
			return;
		}
		_loggedIn = true;
		Console.WriteLine("[facebook] logged in");
		if (FacebookManager.loginSucceededEvent != null) FacebookManager.loginSucceededEvent();
	}

	public static void postMessage(string message, string link)
	{
		if (!_loggedIn)
		{
			if (FacebookManager.postFailedEvent != null) FacebookManager.postFailedEvent("not logged in");
			return;
		}
		UnityEngine.EngineLoop.After(1f, () =>
		{
			Posts.Add(message);
			Console.WriteLine("[post] Facebook: " + message + " " + link);
			if (FacebookManager.postSucceededEvent != null) FacebookManager.postSucceededEvent();
		});
	}
}

public static class FacebookManager
{
	public static Action loginSucceededEvent;
	public static Action<string> loginFailedEvent;
	public static Action postSucceededEvent;
	public static Action<string> postFailedEvent;
}
