/*
 * Main menu that shows the iOS or the Android button set, chosen by build type. In Google Play
 * builds it also runs the Google sign-in UI. The score button raises DisplayScore when logged in
 * and opens a sign-in popup otherwise; the Google+ button logs in or opens a sign-out popup. The
 * button colours show the login state, which is polled about once a second while visible,
 * refreshed on Score.Initialized and set directly after logout. In other builds the Google
 * handlers return at once and the score button raises DisplayScore directly.
 */
namespace OBTARO.TowerBoxing.UserInterface
{
	using OBTARO.TowerBoxing.Settings;
	using Tortavel.ToolKit;
	using Tortavel.ToolKit.API;
	using Tortavel.ToolKit.UserInterface;
	using System;
	using UnityEngine;
	
	
	public class UIMainMenuGroup : UIElementsGroup
	{

		[SerializeField]
		private Transform _buttonsIOS;

		[SerializeField]
		private Transform _buttonsAndroid;
		
		[SerializeField]
		private UIButton _googlePlusButton;

		[SerializeField]
		private UISprite _googlePlusButtonIcon;

		[SerializeField]
		private UIElement _popupGooglePlusSignIn;

		[SerializeField]
		private UIElement _popupGooglePlusSignOut;

		/// <summary>
		/// Seconds since the last login-state poll.
		/// </summary>
		private float _checkTimer;
		
		/// <summary>
		/// Set only in Google Play builds, so Cycle polls only there and only while the menu is
		/// shown.
		/// </summary>
		private bool _visible;
		
		public event Action DisplayScore;

		private bool GooglePlusEnabled {
			get {
				return SimpleSingleton<GlobalSettings>.Instance.BuildType == BuildType.GooglePlay;
			}
		}

		public override void Init() {
			// Any build type other than GooglePlay gets the iOS button set.
			switch (SimpleSingleton<GlobalSettings>.Instance.BuildType)
			{
				case BuildType.GooglePlay:
					this._buttonsIOS.gameObject.SetActive(false);
					this._buttonsAndroid.gameObject.SetActive(true);
					break;
				case BuildType.iOSAppStore:
				default:
					this._buttonsIOS.gameObject.SetActive(true);
					this._buttonsAndroid.gameObject.SetActive(false);
					break;
			}

			base.Init();

			this._popupGooglePlusSignIn.Init();
			this._popupGooglePlusSignOut.Init();

			if (this.GooglePlusEnabled)
			{
				// The current state is applied now, and the Initialized subscription updates the
				// button again when login completes later.
				SimpleSingleton<APIManager>.Instance.Score.Initialized += this.OnLoginIn;
				this.UpdateGooglePlusButton(SimpleSingleton<APIManager>.Instance.Score.LoggedIn);
			}
		}
		
		public override void Cycle(float deltaTime) {
			base.Cycle(deltaTime);
			
			if (!this._visible || !this.GooglePlusEnabled) {
				return;
			}
			
			this._checkTimer += deltaTime;
			
			// The poll runs once more than 1 s has built up; the timer then resets to 0, dropping
			// any extra time.
			if (this._checkTimer > 1f) {
				this.UpdateGooglePlusButton(SimpleSingleton<APIManager>.Instance.Score.LoggedIn);
				this._checkTimer = 0f;
			}
		}

		public override float Show() {
			float result = base.Show();

			if (this.GooglePlusEnabled)
			{
				this._visible = true;
			}
			
			return result;
		}
		
		public override float Hide() {
			float result = base.Hide();
			
			if (this.GooglePlusEnabled)
			{
				// Both popups close with the menu, so neither is left open.
				this._popupGooglePlusSignIn.Hide();
				this._popupGooglePlusSignOut.Hide();
				
				this._visible = false;
			}

			return result;
		}

		/// <summary>
		/// In Google Play builds, scores open only when logged in; otherwise the sign-in popup
		/// appears first.
		/// </summary>
		public void OnScoreButtonClick()
		{
			if (this.GooglePlusEnabled)
			{
				if (SimpleSingleton<APIManager>.Instance.Score.LoggedIn)
				{
					if (this.DisplayScore != null)
					{
						DisplayScore();
					}
				}
				else
				{
					this._popupGooglePlusSignIn.Show();
				}
			}
			else
			{
				if (this.DisplayScore != null)
				{
					DisplayScore();
				}
			}
		}

		public void OnGooglePlusButtonClick()
		{
			if (!this.GooglePlusEnabled)
			{
				return;
			}
			
			if (SimpleSingleton<APIManager>.Instance.Score.LoggedIn)
			{
				this._popupGooglePlusSignOut.Show();
			}
			else
			{
				SimpleSingleton<APIManager>.Instance.Score.Login();
			}
		}
		
		public void OnSignInPopupCancelButtonClick()
		{
			if (!this.GooglePlusEnabled)
			{
				return;
			}

			this._popupGooglePlusSignIn.Hide();
		}
		
		public void OnSignInPopupSignInButtonClick()
		{
			if (!this.GooglePlusEnabled)
			{
				return;
			}

			this._popupGooglePlusSignIn.Hide();
			
			// The login state is checked again because it may have changed while the popup was
			// open.
			if (!SimpleSingleton<APIManager>.Instance.Score.LoggedIn)
			{
				SimpleSingleton<APIManager>.Instance.Score.Login();
			}
		}

		public void OnSignOutPopupOkButtonClick()
		{
			if (!this.GooglePlusEnabled)
			{
				return;
			}

			this._popupGooglePlusSignOut.Hide();
		}
		
		public void OnSignOutPopupSignOutButtonClick()
		{
			if (!this.GooglePlusEnabled)
			{
				return;
			}

			this._popupGooglePlusSignOut.Hide();
			if (SimpleSingleton<APIManager>.Instance.Score.LoggedIn)
			{
				SimpleSingleton<APIManager>.Instance.Score.Logout();
				
				// Updates the colours at once instead of waiting for the next poll.
				this.UpdateGooglePlusButton(false);
			}
		}

		private void OnLoginIn()
		{
			this.UpdateGooglePlusButton(SimpleSingleton<APIManager>.Instance.Score.LoggedIn);
		}

		private void UpdateGooglePlusButton(bool signedIn)
		{
			// Signed in gives a white button with a red icon; signed out gives the reverse.
			Color32 standardRed = new Color32(221, 75, 57, 255);
			Color32 invertedColor = new Color32(255, 255, 255, 255);
			
			// All four state colours are the same, so hover and press do not change the look;
			// UpdateColor(true) applies the change immediately.
			this._googlePlusButton.defaultColor = this._googlePlusButton.hover = this._googlePlusButton.disabledColor = this._googlePlusButton.pressed = signedIn ? invertedColor : standardRed;
			this._googlePlusButtonIcon.color = signedIn ? standardRed : invertedColor;
			this._googlePlusButton.UpdateColor(true);
		}
	}
}
