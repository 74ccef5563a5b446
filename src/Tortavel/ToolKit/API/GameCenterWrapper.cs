/*
 * Provides the score-service interface for the IOS platform on top of the generic APIWrapper base.
 * Setup and RequestAuthorisation both go through Login. LoggedIn reports the private Enabled
 * property, which returns false.
 */
#define IOS
using UnityEngine;

namespace Tortavel.ToolKit.API
{
	public class GameCenterWrapper : APIWrapper<GameCenterWrapper>, IScoreWrapperInterface
	{
		#region Init & Destroy

		public GameCenterWrapper()
		{
		}

		protected override void Setup ()
		{
			Login();
		}
		

		#endregion


        #region IScoreWrapperInterface

		/// <summary>
		/// Calls the same Login that Setup runs, so initial setup and a later authorisation request
		/// follow one path.
		/// </summary>
		public void RequestAuthorisation()
		{
			Login();
		}

		public void Login()
		{

        }

        public void Logout()
        {
        }

        public void UnlockAchievement(string achievementID)
		{
		}
		
		public void RestoreAchievement(string achievementID)
		{
		}

		public void SubmitScore(int score, string leaderboardID)
		{
		}

		public void DisplayAchievementsList()
		{
		}

		public void DisplayLeaderboardsList()
		{
		}

		public void DisplayDefaultView()
		{
		}

		public bool HasNotifications
		{
			// This property returns true no matter what the login state is.
			get { return true; }
		}

        public bool LoggedIn
        {
            // Enabled returns false, so LoggedIn is false for every instance.
            get { return Enabled; }
        }

        private bool Enabled
        {
            get { return false; }
        }

        #endregion  


        #region IAPIInterface


		protected override void CreateEventListeners ()
        {

		}
		
		protected override void RemoveEventListeners ()
		{
		}

		#endregion
	}
}
