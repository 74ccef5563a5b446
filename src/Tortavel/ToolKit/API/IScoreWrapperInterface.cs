namespace Tortavel.ToolKit.API
{
	public interface IScoreWrapperInterface : IAPIWrapperInterface
	{
		void Login();
		void Logout();

		void UnlockAchievement(string achievementID);
		/// <summary>
		/// Sends an achievement unlocked earlier again, e.g. after a new sign-in.
		/// </summary>
		void RestoreAchievement(string achievementID);
		void SubmitScore(int score, string leaderboardID);

		void DisplayDefaultView();

		bool LoggedIn { get; }
	}
}
