/*
 * Posts a message with a link to Facebook for the social group and reports the outcome through
 * SharingStarted and SharingFinished. Setup starts the SDK with the app id from APISettings. Login
 * and post results come back through FacebookManager events, which Init subscribes before Setup
 * runs.
 */
using System;

namespace Tortavel.ToolKit.API
{
	/// <summary>
	/// Facebook sharing. A share while logged out only logs in: the login raises Initialized and
	/// the caller shares again.
	/// </summary>
	public class FacebookWrapper : APIWrapper<FacebookWrapper>, ISocialWrapperInterface
	{
		#region Events
		public event Action SharingStarted;
		public event Action<bool> SharingFinished;
		#endregion

		#region Init
		protected override void Setup()
		{
			Facebook.init(SimpleSingleton<APISettings>.Instance.FacebookAppID);
		}
		#endregion

		#region Sharing
		public void Share(string text, string link)
		{
			// This path raises no SharingStarted, so the social group sees neither a start nor a
			// finish for a share that only led to a login.
			if (!Facebook.isSessionValid())
			{
				Facebook.login();
				return;
			}

			if (SharingStarted != null) SharingStarted();
			Facebook.postMessage(text, link);
		}
		#endregion

		#region Event Listeners
		protected override void CreateEventListeners()
		{
			FacebookManager.loginSucceededEvent += OnLoginSucceeded;
			FacebookManager.loginFailedEvent += OnLoginFailed;
			FacebookManager.postSucceededEvent += OnPostSucceeded;
			FacebookManager.postFailedEvent += OnPostFailed;
		}

		protected override void RemoveEventListeners()
		{
			FacebookManager.loginSucceededEvent -= OnLoginSucceeded;
			FacebookManager.loginFailedEvent -= OnLoginFailed;
			FacebookManager.postSucceededEvent -= OnPostSucceeded;
			FacebookManager.postFailedEvent -= OnPostFailed;
		}

		private void OnLoginSucceeded()
		{
			ZedLogger.Log("Facebook login", LoggerContext.General);
			// Raised on each successful login, not just the first.
			SendInitializedEvent();
		}

		private void OnLoginFailed(string error)
		{
			// A failed login raises nothing, so a caller waiting for Initialized keeps waiting.
			ZedLogger.Log("Facebook login failed: " + error, LoggerContext.General);
		}

		private void OnPostSucceeded()
		{
			if (SharingFinished != null) SharingFinished(true);
		}

		private void OnPostFailed(string error)
		{
			ZedLogger.Log("Facebook post failed: " + error, LoggerContext.General);
			if (SharingFinished != null) SharingFinished(false);
		}
		#endregion
	}
}
