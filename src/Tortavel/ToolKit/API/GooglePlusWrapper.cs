/*
 * Adapts Google Play Games sharing to the social-wrapper interface: Share raises SharingStarted,
 * then either opens the share dialog or, when the player isn't signed in, immediately raises
 * SharingFinished(false). The dialog's result comes back through GPGManager.finishedSharingEvent,
 * which is subscribed and unsubscribed through the base class's listener hooks, and is turned into
 * SharingFinished with a success flag.
 */
#define DEVELOPMENT
using UnityEngine;
using System;

namespace Tortavel.ToolKit.API {
    public class GooglePlusWrapper : APIWrapper<GooglePlusWrapper>, ISocialWrapperInterface
    {
		#region EVENTS
		public event System.Action SharingStarted;
		public event Action<bool> SharingFinished;
		#endregion

		public GooglePlusWrapper() {}

        #region INIT
		protected override void Setup() {}
        #endregion


        #region SHARING
        public void Share(string text, string link) {
			SendSharingStartedEvent();

			if (this.CanShare) {
				PlayGameServices.showShareDialog(text, link);
			} else {
				SendSharingFailedEvent();
			}
        }
        #endregion


		#region EVENT LISTENERS
		protected override void CreateEventListeners(){
			GPGManager.finishedSharingEvent += OnSharingFinished;
		}

		protected override void RemoveEventListeners(){
			GPGManager.finishedSharingEvent -= OnSharingFinished;
		}

		private void OnSharingFinished(string message){
			ZedLogger.Log("OnGooglePlusSharingFinished: " + message, LoggerContext.General);

			// A null, empty or whitespace-only message counts as success; any other text is
			// treated as an error message and reports failure.
			if (message != null) message = message.TrimEnd();
			if (message == null || message.Length < 1) {
				SendSharingSuccessEvent();
			} else {
				SendSharingFailedEvent();
			}
		}
		#endregion


		#region SEND PUBLIC EVENTS
		private void SendSharingSuccessEvent(){
			if (SharingFinished != null) SharingFinished(true);
		}

		private void SendSharingFailedEvent(){
			if (SharingFinished != null) SharingFinished(false);
		}

		private void SendSharingStartedEvent(){
			if (SharingStarted != null) SharingStarted();
		}
		#endregion


		#region GETTERS/SETTERS
		public bool CanShare {
			get { return PlayGameServices.isSignedIn(); }
		}
		#endregion
    }
}
