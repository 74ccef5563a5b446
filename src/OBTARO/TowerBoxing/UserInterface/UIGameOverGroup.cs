/*
 * Game-over screen that shows the score figures and lays out the social share buttons. It also
 * remembers which network a share was started for, so the matching button shows progress and the
 * result. A share click stores the network and raises an event that outside code handles. The
 * API's SharingStarted and SharingFinished events then update that button, and the finish resets
 * the choice to None. Show resets the buttons and starts a coroutine that waits for the show delay
 * before maybe showing an interstitial ad.
 */
namespace OBTARO.TowerBoxing.UserInterface
{
	using OBTARO.TowerBoxing.Data.PlayerData;
	using Tortavel.ToolKit;
	using Tortavel.ToolKit.API;
	using Tortavel.ToolKit.UserInterface;
	using System;
	using System.Collections;
	using UnityEngine;
	
	
	public class UIGameOverGroup : UIElementsGroup
	{
	
		[SerializeField]
		private UILabel _scoreLabel;
	
		[SerializeField]
		private UILabel _bestScoreLabel;
	
		[SerializeField]
		private UILabel _totalScoreLabel;
	
		[SerializeField]
		private UIButtonShare _facebookButton;
	
		[SerializeField]
		private UIButtonShare _twitterButton;
	
		[SerializeField]
		private UIButtonShare _googlePlayButton;

		/// <summary>
		/// None means no share is in progress, and the started and finished handlers then leave
		/// every button alone.
		/// </summary>
		private SocialMedia _currentSocialMedia = SocialMedia.None;

		/// <summary>
		/// These events carry no data; subscribers do the actual sharing.
		/// </summary>
		public event Action ShareOnFacebook;
		public event Action ShareOnTwitter;
		public event Action ShareOnGooglePlus;

		public override void Init() {
			base.Init();
			// The buttons are reset here and again on every Show.
			this.ResetSocialButtons();
			
			SimpleSingleton<TwitterWrapper>.Instance.Initialized += this.OnTwitterLogin;
			SimpleSingleton<FacebookWrapper>.Instance.Initialized += this.OnFacebookLogin;
			
			SimpleSingleton<APIManager>.Instance.Social.SharingStarted += this.OnSharingStarted;
			SimpleSingleton<APIManager>.Instance.Social.SharingFinished += this.OnSharingFinished;
		}

		public void UpdateData(int score, int bestScore, int totalScore)
		{
			// Each label is optional; a missing one is skipped.
			if (this._scoreLabel != null)
			{
				this._scoreLabel.text = score.ToString();
			}
			if (this._bestScoreLabel != null)
			{
				this._bestScoreLabel.text = bestScore.ToString();
			}
			if (this._totalScoreLabel != null)
			{
				this._totalScoreLabel.text = totalScore.ToString();
			}
		}

		public override float Show() {
			float delay = base.Show();

			this.ResetSocialButtons();
			
			// Stops any interstitial wait left from an earlier Show, so repeated Shows start only
			// one; this stops every coroutine on this behaviour.
			this.StopAllCoroutines();
			
			this.StartCoroutine(this.ShowInterstitialWithDelay(delay));
					
			return delay;
		}

		private IEnumerator ShowInterstitialWithDelay(float delay)
		{
			yield return new WaitForSeconds(delay);
			
			// The interstitial is shown only when the player data flag RewardedForRating is true.
			if (SimpleSingleton<PlayerDataManager>.Instance.RewardedForRating)
			{
				SimpleSingleton<APIManager>.Instance.InterstitialsAds.ShowBetweenLevelAd();
			}
		}

		public void OnFacebookShareButtonClick()
		{
			this._currentSocialMedia = SocialMedia.Facebook;
			if (this.ShareOnFacebook != null)
			{
				this.ShareOnFacebook();
			}
		}
		
		public void OnTwitterShareButtonClick()
		{
			this._currentSocialMedia = SocialMedia.Twitter;
			if (this.ShareOnTwitter != null)
			{
				this.ShareOnTwitter();
			}
		}
		
		public void OnGooglePlusShareButtonClick()
		{
			this._currentSocialMedia = SocialMedia.GooglePlus;
			if (this.ShareOnGooglePlus != null)
			{
				this.ShareOnGooglePlus();
			}
		}

		private void ResetSocialButtons()
		{
			bool canShareGoogle = SimpleSingleton<GooglePlusWrapper>.Instance.CanShare;
			
			this._googlePlayButton.UpdateState(canShareGoogle);
			this._facebookButton.UpdateState(true);
			this._twitterButton.UpdateState(true);
			
			// With Google sharing there are three buttons 20 wide, spaced 22 apart; without it
			// there are two buttons 26 wide, spaced 28 apart.
			int socialButtonWidth = canShareGoogle ? 20 : 26;
			int socialButtonOffset = socialButtonWidth + 2;
			this._googlePlayButton.SetWidth(socialButtonWidth);
			this._facebookButton.SetWidth(socialButtonWidth);
			this._twitterButton.SetWidth(socialButtonWidth);
			
			if (canShareGoogle)
			{
				// offset * 2 / 2 equals the offset, so with 22 the buttons sit at -22, 0 and 22,
				// centred on the middle one.
				int centerGap = socialButtonOffset * 2 / 2;
				
				this._googlePlayButton.transform.localPosition = new Vector2(socialButtonOffset * 0 - centerGap, 0f);
				this._facebookButton.transform.localPosition = new Vector2(socialButtonOffset * 1 - centerGap, 0f);
				this._twitterButton.transform.localPosition = new Vector2(socialButtonOffset * 2 - centerGap, 0f);
			}
			else
			{
				// With an offset of 28 the gap is 14, which puts the two buttons at -14 and 14.
				int centerGap = socialButtonOffset / 2;
				
				this._facebookButton.transform.localPosition = new Vector2(socialButtonOffset * 0 - centerGap, 0f);
				this._twitterButton.transform.localPosition = new Vector2(socialButtonOffset * 1 - centerGap, 0f);
			}
		}

		/// <summary>
		/// There is no default case, so a start with None changes no button.
		/// </summary>
		private void OnSharingStarted()
		{
			switch (this._currentSocialMedia)
			{
				case SocialMedia.Facebook:
					this._facebookButton.SetInProcess();
					break;
				case SocialMedia.Twitter:
					this._twitterButton.SetInProcess();
					break;
				case SocialMedia.GooglePlus:
					this._googlePlayButton.SetInProcess();
					break;
			}
		}
		
		private void OnSharingFinished(bool result)
		{
			switch (this._currentSocialMedia)
			{
				case SocialMedia.Facebook:
					this._facebookButton.SetResult(result);
					break;
				case SocialMedia.Twitter:
					this._twitterButton.SetResult(result);
					break;
				case SocialMedia.GooglePlus:
					this._googlePlayButton.SetResult(result);
					break;
			}
			// Resetting to None means a later finish event without a new click changes nothing.
			this._currentSocialMedia = SocialMedia.None;
		}
		
		/// <summary>
		/// When the Twitter wrapper finishes initializing, this acts as a Twitter share click: it
		/// selects Twitter and raises ShareOnTwitter. The Facebook handler below does the same for
		/// Facebook.
		/// </summary>
		private void OnTwitterLogin()
		{
			this.OnTwitterShareButtonClick();
		}

		private void OnFacebookLogin()
		{
			this.OnFacebookShareButtonClick();
		}
	}
}
