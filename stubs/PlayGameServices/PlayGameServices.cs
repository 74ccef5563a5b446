// Stand-in for the Google Play Game Services plug-in (PlayGameServices, GPGManager); not the service.
// Signs in locally and keeps the best score per leaderboard and the unlocked achievements in memory.
using System;
using System.Collections.Generic;

public static class PlayGameServices
{
	private static bool _signedIn = false;
	private static readonly Dictionary<string, long> _scores = new Dictionary<string, long>();
	private static readonly List<string> _achievements = new List<string>();

	public static void authenticate()
	{
		// Sign-in succeeds at once here, and the success event fires before this call returns,
		// whereas the real service signs in asynchronously and can fail.
		_signedIn = true;
		Console.WriteLine("[gpg] signed in");
		if (GPGManager.authenticationSucceededEvent != null) GPGManager.authenticationSucceededEvent("player");
	}

	public static void signOut()
	{
		_signedIn = false;
		Console.WriteLine("[gpg] signed out");
	}

	public static bool isSignedIn()
	{
		return _signedIn;
	}

	public static void submitScore(string leaderboardId, long score)
	{
		if (!_signedIn) return;
		long best;
		if (!_scores.TryGetValue(leaderboardId, out best) || score > best) _scores[leaderboardId] = score;
	}

	public static void unlockAchievement(string achievementId)
	{
		if (!_signedIn || _achievements.Contains(achievementId)) return;
		_achievements.Add(achievementId);
		Console.WriteLine("[gpg] achievement unlocked: " + achievementId);
	}

	public static void showLeaderboards()
	{
		if (!_signedIn) return;
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, long> pair in _scores) lines.Add(pair.Key + " best " + pair.Value);
		Console.WriteLine("[gpg] leaderboards: " + (lines.Count > 0 ? string.Join(", ", lines) : "no scores"));
	}

	public static void showShareDialog(string text, string url)
	{
		if (!_signedIn)
		{
			if (GPGManager.finishedSharingEvent != null) GPGManager.finishedSharingEvent("not signed in");
			return;
		}
		UnityEngine.EngineLoop.After(1f, () =>
		{
			Console.WriteLine("[post] Google+: " + text + " " + url);
			if (GPGManager.finishedSharingEvent != null) GPGManager.finishedSharingEvent(null);
		});
	}
}

public static class GPGManager
{
	public static Action<string> authenticationSucceededEvent;
	/// <summary>Null on success, otherwise the error.</summary>
	public static Action<string> finishedSharingEvent;
}
