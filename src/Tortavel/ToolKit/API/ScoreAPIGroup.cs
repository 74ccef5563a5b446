/*
 * Passes score and achievement calls to the wrappers Choose returns, and forwards each wrapper's
 * Initialized as the group's own.
 */
using System;

namespace Tortavel.ToolKit.API
{
	/// <summary>
	/// Leaderboards and achievements. Initialized is raised when a score service signs in.
	/// </summary>
	public class ScoreAPIGroup : APIGroup<IScoreWrapperInterface>
	{
		public event Action Initialized;

		public void Login()
		{
			// In Cycle mode every call here moves Choose on: with two wrappers, Login reaches the
			// first and a following SubmitScore the second.
			foreach (IScoreWrapperInterface wrapper in Choose()) wrapper.Login();
		}

		public void Logout()
		{
			foreach (IScoreWrapperInterface wrapper in Choose()) wrapper.Logout();
		}

		public void SubmitScore(int score, string leaderboardID)
		{
			foreach (IScoreWrapperInterface wrapper in Choose()) wrapper.SubmitScore(score, leaderboardID);
		}

		public void UnlockAchievement(string achievementID)
		{
			foreach (IScoreWrapperInterface wrapper in Choose()) wrapper.UnlockAchievement(achievementID);
		}

		public void RestoreAchievement(string achievementID)
		{
			foreach (IScoreWrapperInterface wrapper in Choose()) wrapper.RestoreAchievement(achievementID);
		}

		public void DisplayDefaultView()
		{
			foreach (IScoreWrapperInterface wrapper in Choose()) wrapper.DisplayDefaultView();
		}

		public bool LoggedIn
		{
			get
			{
				// Checks every chosen wrapper directly rather than through Choose, so it ignores
				// the mode and leaves the Cycle position alone; with no wrappers it is false.
				foreach (IScoreWrapperInterface wrapper in Wrappers)
				{
					if (wrapper.LoggedIn) return true;
				}
				return false;
			}
		}

		#region Event Listeners
		protected override void AttachWrapper(IScoreWrapperInterface wrapper)
		{
			// Subscribed before the wrapper's Init, so a sign-in during Init is still forwarded.
			wrapper.Initialized += OnInitialized;
		}

		protected override void DetachWrapper(IScoreWrapperInterface wrapper)
		{
			wrapper.Initialized -= OnInitialized;
		}

		private void OnInitialized()
		{
			if (Initialized != null) Initialized();
		}
		#endregion
	}
}
