/*
 * Posts tweets for the social group and reports the outcome through SharingStarted and
 * SharingFinished. Setup starts the SDK with the consumer key and secret from APISettings. Login
 * and post results arrive through TwitterManager events, which Init subscribes before Setup.
 */
using System;

namespace Tortavel.ToolKit.API
{
	/// <summary>
	/// Twitter sharing; the link goes at the end of the tweet. A share while logged out only logs
	/// in: the login raises Initialized and the caller shares again.
	/// </summary>
	public class TwitterWrapper : APIWrapper<TwitterWrapper>, ISocialWrapperInterface
	{
		#region Events
		public event Action SharingStarted;
		public event Action<bool> SharingFinished;
		#endregion

		#region Init
		protected override void Setup()
		{
			Twitter.init(SimpleSingleton<APISettings>.Instance.TwitterConsumerKey, SimpleSingleton<APISettings>.Instance.TwitterConsumerSecret);
		}
		#endregion

		#region Sharing
		public void Share(string text, string link)
		{
			// Returns after showing the login dialog without raising SharingStarted, so the group
			// sees no start or finish for this call.
			if (!Twitter.isLoggedIn())
			{
				Twitter.showLoginDialog();
				return;
			}

			if (SharingStarted != null) SharingStarted();
			// A null or empty link posts the text alone; otherwise one space joins them, so text
			// "Hi" and link "l" give "Hi l".
			Twitter.postStatusUpdate(string.IsNullOrEmpty(link) ? text : text + " " + link);
		}
		#endregion

		#region Event Listeners
		protected override void CreateEventListeners()
		{
			TwitterManager.loginSucceededEvent += OnLoginSucceeded;
			TwitterManager.loginFailedEvent += OnLoginFailed;
			TwitterManager.postSucceededEvent += OnPostSucceeded;
			TwitterManager.postFailedEvent += OnPostFailed;
		}

		protected override void RemoveEventListeners()
		{
			TwitterManager.loginSucceededEvent -= OnLoginSucceeded;
			TwitterManager.loginFailedEvent -= OnLoginFailed;
			TwitterManager.postSucceededEvent -= OnPostSucceeded;
			TwitterManager.postFailedEvent -= OnPostFailed;
		}

		private void OnLoginSucceeded(string username)
		{
			ZedLogger.Log("Twitter login: " + username, LoggerContext.General);
			// Raised on each successful login, telling the caller it can share again.
			SendInitializedEvent();
		}

		private void OnLoginFailed(string error)
		{
			// Nothing is raised on a failed login.
			ZedLogger.Log("Twitter login failed: " + error, LoggerContext.General);
		}

		private void OnPostSucceeded()
		{
			if (SharingFinished != null) SharingFinished(true);
		}

		private void OnPostFailed(string error)
		{
			ZedLogger.Log("Twitter post failed: " + error, LoggerContext.General);
			if (SharingFinished != null) SharingFinished(false);
		}
		#endregion
	}
}
