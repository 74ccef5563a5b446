/*
 * Serves the score group through Google Play Game Services. Setup starts nothing, and sign-in
 * happens only when Login calls authenticate. Each successful authentication raises Initialized,
 * which ScoreAPIGroup forwards as its own Initialized.
 */
namespace Tortavel.ToolKit.API
{
	/// <summary>
	/// Leaderboards and achievements on Google Play Game Services. The player signs in when asked;
	/// each sign-in raises Initialized. Scores and achievements sent while signed out are dropped.
	/// </summary>
	public class GoogleGameServicesWrapper : APIWrapper<GoogleGameServicesWrapper>, IScoreWrapperInterface
	{
		#region Init
		protected override void Setup()
		{
		}
		#endregion

		#region IScoreWrapperInterface
		public void Login()
		{
			PlayGameServices.authenticate();
		}

		public void Logout()
		{
			PlayGameServices.signOut();
		}

		public void UnlockAchievement(string achievementID)
		{
			// LoggedIn asks the SDK on every call, so a sign-out takes effect at once and later
			// unlocks are skipped without notice.
			if (LoggedIn) PlayGameServices.unlockAchievement(achievementID);
		}

		public void RestoreAchievement(string achievementID)
		{
			// A restore is sent by unlocking again, so it has the same sign-in guard.
			UnlockAchievement(achievementID);
		}

		public void SubmitScore(int score, string leaderboardID)
		{
			// The SDK takes the leaderboard id first, then the score.
			if (LoggedIn) PlayGameServices.submitScore(leaderboardID, score);
		}

		public void DisplayDefaultView()
		{
			if (LoggedIn) PlayGameServices.showLeaderboards();
		}

		public bool LoggedIn
		{
			get { return PlayGameServices.isSignedIn(); }
		}
		#endregion

		#region Event Listeners
		protected override void CreateEventListeners()
		{
			GPGManager.authenticationSucceededEvent += OnAuthenticationSucceeded;
		}

		protected override void RemoveEventListeners()
		{
			GPGManager.authenticationSucceededEvent -= OnAuthenticationSucceeded;
		}

		private void OnAuthenticationSucceeded(string playerID)
		{
			ZedLogger.Log("Google Game Services signed in: " + playerID, LoggerContext.General);
			SendInitializedEvent();
		}
		#endregion
	}
}
