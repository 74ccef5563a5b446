/*
 * Drives the game's screen flow: it registers its UI groups with the base controller, keeps the
 * active screen in one state field, and switches screens by showing one set of groups and hiding
 * others while logging each screen or popup to analytics. Button handlers and child-group events
 * come in from the UI, and the controller either changes screens itself or re-raises them as its
 * own events for game logic to handle. Score and coin values arrive through UpdateData, and the
 * score is cached for share messages. Sound and music mute toggles go through the audio system,
 * are saved to player data, and are mirrored onto the mute buttons of two groups.
 */
using System;
using System.Collections;
using OBTARO.TowerBoxing.Data;
using OBTARO.TowerBoxing.Data.PlayerData;
using OBTARO.TowerBoxing.Localisation;
using OBTARO.TowerBoxing.Settings;
using UnityEngine;
using Tortavel.ToolKit;
using Tortavel.ToolKit.API;
using Tortavel.ToolKit.UserInterface;

namespace OBTARO.TowerBoxing.UserInterface
{
	/// <summary>
	/// Overrides the base controller's Init, Cycle and listener hooks, calling the base version in
	/// each so the base's own behaviour still runs.
	/// </summary>
	public class UIGameplayController : UIController
	{
		#region Events
		/// <summary>
		/// Raised for both the main menu start button and the game over restart button; like every
		/// event here, it is raised only when it has subscribers.
		/// </summary>
		public event Action StartGame;
		public event Action<string> ChangeCharacterSkin;
		public event Action<string> PreviewCharacterSkin;
		public event Action ShopOpen;
		public event Action ShopClose;
		public event Action RateMePopupClose;
		public event Action AwardPopupClose;
		public event Action BackToMainMenu;
		/// <summary>
		/// Carries the direction value from touch detection through unchanged.
		/// </summary>
		public event Action<int> ScreenTap;
		#endregion

		#region Data
		// Groups:
		[SerializeField] public UIPermanentGroup _permanentUI;
		[SerializeField] public UIElementsGroup _logoUI;
		[SerializeField] public UIMainMenuGroup _mainMenuUI;
		[SerializeField] public UIOptionsGroup _optionsUI;
		[SerializeField] public UICreditsGroup _creditsUI;
		[SerializeField] public UIElementsGroup _tutorialUI;
		[SerializeField] public UIGameplayGroup _gameplayUI;
		[SerializeField] public UIGameOverGroup _gameoverUI;
		[SerializeField] public UICharacterShopGroup _characterShopUI;
		[SerializeField] public UIRateMePopupGroup _rateMeUI;
		[SerializeField] public UICharacterAwardGroup _characterAwardUI;
		/// <summary>
		/// Shown instead of the other award group only for GooglePlay builds.
		/// </summary>
		[SerializeField] public UICharacterAwardAndroidGroup _characterAwardAndroidUI;
		[SerializeField] public UIQuitConfirmPopup _quitConfirmUI;
		[SerializeField] public UITouchDetection _touchDetection;
		/// <summary>
		/// Not registered through AddGroup like the other groups; Init initialises it directly, and
		/// it is shown and hidden only by the more games methods.
		/// </summary>
		[SerializeField] public UIMoreGamesScreen _moreGamesScreen;
		
		
		// General:
		private UIState _state;
		/// <summary>
		/// Last score given to UpdateData; the share handlers put it into their messages and
		/// analytics events.
		/// </summary>
		private int _currentScore;
		#endregion

		#region Constructor
		public UIGameplayController() : base() {}
		#endregion

		#region Init and Cycle
		protected override void Init()
		{
			// Show calls Init every time, so this guard makes later calls return at once.
			if (Initialized) return;

			AddGroup(_permanentUI);
			AddGroup(_logoUI);
			AddGroup(_mainMenuUI);
			AddGroup(_optionsUI);
			AddGroup(_tutorialUI);
			AddGroup(_gameplayUI);
			AddGroup(_gameoverUI);
			AddGroup(_characterShopUI);
			AddGroup(_rateMeUI);
			AddGroup(_characterAwardUI);
			AddGroup(_characterAwardAndroidUI);
			AddGroup(_creditsUI);
			AddGroup(_quitConfirmUI);
			
			// Must run here because this screen is not part of the group list added above.
			_moreGamesScreen.Init();
			
			// Syncs both sets of mute buttons with the audio system's current state before
			// anything is shown.
			UpdateMuteButtons();
			_optionsUI.UpdateLanguageButton(Language.CurrentLanguage());
			
			// Sets the starting state before base.Init runs.
			SetState(UIState.MainMenu);
			
			base.Init();
		}
		
		protected override void Cycle(float deltaTime)
		{
			base.Cycle(deltaTime);

			// Each state handles Escape the same way as its on-screen back or close control; Game,
			// RateMe and CharacterAward states ignore the key.
			if (UnityEngine.Input.GetKeyDown(KeyCode.Escape)) // This is used for escape event on Android platform external back button
			{
				switch (State)
				{
					case UIState.MainMenu:
						ShowQuitConfirmPopup();
						break;
					case UIState.QuitConfirm:
						HideQuitConfirmPopup();
						break;
					case UIState.Options:
						// Goes through the button handler, so an Escape press is also logged as
						// the options OK button.
						OnOptionsCloseButtonClick();
						break;
					case UIState.Credits:
						HideCredits();
						break;
					case UIState.Shop:
						HideShop();
						break;
					case UIState.GameOver:
						OnGameOverBackButtonClick();
						break;
				}
			}
		}
		#endregion

		#region State props
		private void SetState(UIState newState)
		{
			_state = newState;
		}
		
		public UIState State
		{
			get
			{
				return _state;
			}
		}
		#endregion
		
		#region Show/Hide methods
		/// <summary>
		/// Returns the largest of the values returned by the groups' Show calls. With firstLaunch,
		/// the main menu, logo, fade and permanent groups are shown and the state becomes MainMenu;
		/// otherwise only the fade and permanent groups are shown and the state becomes Game.
		/// </summary>
		public float Show(bool firstLaunch)
		{
			Init();
			// Runs on every call, so input is unblocked even when Init returned early.
			UnblockAllInput();
			
			if (firstLaunch)
			{
				SetState(UIState.MainMenu);
				SimpleSingleton<APIManager>.Instance.Analytics.LogScreen(AnalyticsData.Screens.MainMenu);
				return Mathf.Max(new []{_mainMenuUI.Show(), _logoUI.Show(), _fadeInGroup.Show(), _permanentUI.Show()});
			}

			SetState(UIState.Game);
			SimpleSingleton<APIManager>.Instance.Analytics.LogScreen(AnalyticsData.Screens.Gameplay);
			return Mathf.Max(_fadeInGroup.Show(), _permanentUI.Show());
		}

		public void ShowMainMenu()
		{
			SetState(UIState.MainMenu);
			SimpleSingleton<APIManager>.Instance.Analytics.LogScreen(AnalyticsData.Screens.MainMenu);
			_mainMenuUI.Show();
			_tutorialUI.Hide();
			_gameplayUI.Hide();
		}

		public void ShowGameplayUI()
		{
			SetState(UIState.Game);
			SimpleSingleton<APIManager>.Instance.Analytics.LogScreen(AnalyticsData.Screens.Gameplay);
			// Switches the playlist to the main theme clip; the game over screen switches it to
			// the gameplay theme clip.
			MasterAudio.TriggerPlaylistClip(SimpleSingleton<AudioLibrary>.Instance.MusicMainTheme);
			_mainMenuUI.Hide();
			_optionsUI.Hide();
			_creditsUI.Hide();
			_logoUI.Hide();
			_tutorialUI.Show();
			_gameplayUI.Show();
		}
		
		public void ShowGameOverScreen()
		{
			SetState(UIState.GameOver);
			SimpleSingleton<APIManager>.Instance.Analytics.LogScreen(AnalyticsData.Screens.GameOver);
			MasterAudio.TriggerPlaylistClip(SimpleSingleton<AudioLibrary>.Instance.MusicGameplayTheme);
			_gameoverUI.Show();
			_mainMenuUI.Hide();
			_optionsUI.Hide();
			_creditsUI.Hide();
			_tutorialUI.Hide();
			_gameplayUI.Hide();
			// Saves player data one second later through a coroutine, while the game over group is
			// already showing.
			StartCoroutine(SavePlayerDataWithDelay(1.0f));
		}
		
		public void ShowShop()
		{
			SetState(UIState.Shop);
			SimpleSingleton<APIManager>.Instance.Analytics.LogScreen(AnalyticsData.Screens.Shop);
			_mainMenuUI.Hide();
			_optionsUI.Hide();
			_creditsUI.Hide();
			_logoUI.Hide();
			_gameoverUI.Hide();
			_characterShopUI.Show();
			
			// Raised after the shop group is shown, so subscribers see the shop as open.
			if (ShopOpen != null)
				ShopOpen();
		}
		
		/// <summary>
		/// Always returns to the main menu and logo, whichever screen opened the shop; the shop's
		/// own Close event and the Escape key also end here.
		/// </summary>
		public void HideShop()
		{
			SetState(UIState.MainMenu);
			SimpleSingleton<APIManager>.Instance.Analytics.LogScreen(AnalyticsData.Screens.MainMenu);
			_mainMenuUI.Show();
			_logoUI.Show();
			_characterShopUI.Hide();
			if (ShopClose != null)
				ShopClose();
		}
		
		public void ShowRateMePopup()
		{
			SetState(UIState.RateMe);
			SimpleSingleton<APIManager>.Instance.Analytics.LogPopup(AnalyticsData.Popups.RateMe);
			_rateMeUI.Show();
			_tutorialUI.Hide();
			_gameplayUI.Hide();
		}

		public void ShowAwardPopup()
		{
			SetState(UIState.CharacterAward);
			SimpleSingleton<APIManager>.Instance.Analytics.LogPopup(AnalyticsData.Popups.CharacterAward);
			// BuildType.GooglePlay uses the Android award group; iOSAppStore and any other build
			// type use the default group.
			switch (SimpleSingleton<GlobalSettings>.Instance.BuildType)
			{
				case BuildType.GooglePlay:
					_characterAwardAndroidUI.Show();
					break;
				
				case BuildType.iOSAppStore:
				default:
					_characterAwardUI.Show();
					break;
			}
			
			_tutorialUI.Hide();
			_gameplayUI.Hide();
		}

		public void HideTutorial()
		{
			_tutorialUI.Hide();
		}

		public void ShowOptions()
		{
			SetState(UIState.Options);
			SimpleSingleton<APIManager>.Instance.Analytics.LogScreen(AnalyticsData.Screens.Options);
			_optionsUI.Show();
			_creditsUI.Hide();
		}
		
		/// <summary>
		/// Sets the state back to MainMenu but, unlike HideShop, logs no screen.
		/// </summary>
		public void HideOptions()
		{
			SetState(UIState.MainMenu);
			_optionsUI.Hide();
			_creditsUI.Hide();
		}
		
		public void ShowCredits()
		{
			SetState(UIState.Credits);
			SimpleSingleton<APIManager>.Instance.Analytics.LogScreen(AnalyticsData.Screens.Credits);
			_creditsUI.Show();
			_optionsUI.Hide();
		}
		
		public void HideCredits()
		{
			SetState(UIState.MainMenu);
			_creditsUI.Hide();
		}
		
		/// <summary>
		/// Leaves State unchanged, so Escape behaves as it would on the screen underneath.
		/// </summary>
		public void ShowMoreGamesScreen()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogScreen(AnalyticsData.Screens.MoreGames);
			_moreGamesScreen.Show();
		}

		public void HideMoreGamesScreen()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogScreen(AnalyticsData.Screens.MainMenu);
			_moreGamesScreen.Hide();
		}

		/// <summary>
		/// Sends coins to the permanent group, timer and score to the gameplay group, and score,
		/// best and total to the game over group, so each screen shows current values before it
		/// appears.
		/// </summary>
		public void UpdateData(float timer, int score, int bestScore, int totalScore, int coins)
		{
			_currentScore = score;
			_permanentUI.UpdateData(coins);
			_gameplayUI.UpdateData(timer, score);
			_gameoverUI.UpdateData(score, bestScore, totalScore);
		}

		public void ShowQuitConfirmPopup()
		{
			// The QuitConfirm state lets a second Escape press close this popup.
			SetState(UIState.QuitConfirm);
			_quitConfirmUI.Show();
		}

		public void HideQuitConfirmPopup()
		{
			SetState(UIState.MainMenu);
			_quitConfirmUI.Hide();
		}

		/// <summary>
		/// Only forwards the level to the gameplay group; the state does not change.
		/// </summary>
		public void ShowLevelUpPopup(int newLevel)
		{
			_gameplayUI.ShowLevelUp(newLevel);
		}
		#endregion

		#region Event handling
		/// <summary>
		/// Each subscription here has a matching removal in RemoveEventListeners; both award groups
		/// share one close handler.
		/// </summary>
		protected override void CreateEventListeners()
		{
			base.CreateEventListeners();
			
			_mainMenuUI.DisplayScore += OnDisplayScore;
			_gameoverUI.ShareOnFacebook += OnShareOnFacebook;
			_gameoverUI.ShareOnTwitter += OnShareOnTwitter;
			_gameoverUI.ShareOnGooglePlus += OnShareOnGooglePlus;
			_characterShopUI.Close += OnCharacterShopClose;
			_characterShopUI.ChangeCharacterSkin += OnChangeCharacterSkin;
			_characterShopUI.PreviewCharacterSkin += OnPreviewCharacterSkin;
			_rateMeUI.Close += OnRateMePopupClose;
			_characterAwardUI.Close += OnCharacterAwardClose;
			_characterAwardAndroidUI.Close += OnCharacterAwardClose;
			_touchDetection.ScreenTap += OnScreenTap;
		}

		/// <summary>
		/// Must mirror CreateEventListeners exactly, or a handler stays attached to a child group.
		/// </summary>
		protected override void RemoveEventListeners()
		{
			base.RemoveEventListeners();
			
			_mainMenuUI.DisplayScore -= OnDisplayScore;
			_gameoverUI.ShareOnFacebook -= OnShareOnFacebook;
			_gameoverUI.ShareOnTwitter -= OnShareOnTwitter;
			_gameoverUI.ShareOnGooglePlus -= OnShareOnGooglePlus;
			_characterShopUI.Close -= OnCharacterShopClose;
			_characterShopUI.ChangeCharacterSkin -= OnChangeCharacterSkin;
			_characterShopUI.PreviewCharacterSkin -= OnPreviewCharacterSkin;
			_rateMeUI.Close -= OnRateMePopupClose;
			_characterAwardUI.Close -= OnCharacterAwardClose;
			_characterAwardAndroidUI.Close -= OnCharacterAwardClose;
			_touchDetection.ScreenTap -= OnScreenTap;
		}
		
		private void OnChangeCharacterSkin(string id)
		{
			if (ChangeCharacterSkin != null)
				ChangeCharacterSkin(id);
		}
		
		private void OnPreviewCharacterSkin(string id)
		{
			if (PreviewCharacterSkin != null)
				PreviewCharacterSkin(id);
		}

		/// <summary>
		/// Closing the shop from its own close control runs the same path as the Escape key.
		/// </summary>
		private void OnCharacterShopClose()
		{
			HideShop();
		}

		private void OnRateMePopupClose()
		{
			if (RateMePopupClose != null)
				RateMePopupClose();
		}
		
		private void OnCharacterAwardClose()
		{
			if (AwardPopupClose != null)
				AwardPopupClose();
		}

		private void OnScreenTap(int direction)
		{
			if (ScreenTap != null)
				ScreenTap(direction);
		}
		
		/// <summary>
		/// Opens the score service's default view after logging the main menu score button.
		/// </summary>
		private void OnDisplayScore()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.MainMenu, AnalyticsData.Buttons.Score);
			SimpleSingleton<APIManager>.Instance.Score.DisplayDefaultView();
		}
		
		private void OnShareOnFacebook()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.GameOver, AnalyticsData.Buttons.FacebookScoreShare);
			SimpleSingleton<APIManager>.Instance.Analytics.LogCustomEvent(AnalyticsData.CustomEvents.ShareScore, "media", "facebook", "score", _currentScore.ToString());
			// If the build type is neither iOSAppStore nor GooglePlay, text and url stay empty and
			// Share is still called with those empty values.
			string text = string.Empty;
			string url = string.Empty;
			switch (SimpleSingleton<GlobalSettings>.Instance.BuildType)
			{
				case BuildType.iOSAppStore:
					// The localized template gets the current score as its first format argument;
					// for example, a score of 42 fills the placeholder with "42".
					text = string.Format(SimpleSingleton<LocalisationManager>.Instance.Get("LABEL_SHARE_SCORE_FACEBOOK_IOS", LocalisationPages.General), _currentScore.ToString());
					url = "http://app.example/ios";
					break;
				
				case BuildType.GooglePlay:
					text = string.Format(SimpleSingleton<LocalisationManager>.Instance.Get("LABEL_SHARE_SCORE_FACEBOOK_ANDROID", LocalisationPages.General), _currentScore.ToString());
					url = "http://app.example/android";
					break;
			}
			// Logs the final share text before it is handed to the social service.
			ZedLogger.Log(text, LoggerContext.General);
			SimpleSingleton<APIManager>.Instance.Social.Share(text, url, SocialMedia.Facebook);
		}
		
		/// <summary>
		/// Same flow as the Facebook share, with Twitter label keys and SocialMedia.Twitter.
		/// </summary>
		private void OnShareOnTwitter()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.GameOver, AnalyticsData.Buttons.TwitterScoreShare);
			SimpleSingleton<APIManager>.Instance.Analytics.LogCustomEvent(AnalyticsData.CustomEvents.ShareScore, "media", "twitter", "score", _currentScore.ToString());
			
			string text = string.Empty;
			string url = string.Empty;
			switch (SimpleSingleton<GlobalSettings>.Instance.BuildType)
			{
				case BuildType.iOSAppStore:
					text = string.Format(SimpleSingleton<LocalisationManager>.Instance.Get("LABEL_SHARE_SCORE_TWITTER_IOS", LocalisationPages.General), _currentScore.ToString());
					url = "http://app.example/ios";
					break;
				
				case BuildType.GooglePlay:
					text = string.Format(SimpleSingleton<LocalisationManager>.Instance.Get("LABEL_SHARE_SCORE_TWITTER_ANDROID", LocalisationPages.General), _currentScore.ToString());
					url = "http://app.example/android";
					break;
			}
			ZedLogger.Log(text, LoggerContext.General);
			SimpleSingleton<APIManager>.Instance.Social.Share(text, url, SocialMedia.Twitter);
		}
		
		/// <summary>
		/// Same flow as the other shares, with Google Plus analytics values and
		/// SocialMedia.GooglePlus, but using the Facebook label keys.
		/// </summary>
		private void OnShareOnGooglePlus()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.GameOver, AnalyticsData.Buttons.GooglePlusScoreShare);
			SimpleSingleton<APIManager>.Instance.Analytics.LogCustomEvent(AnalyticsData.CustomEvents.ShareScore, "media", "google plus", "score", _currentScore.ToString());
			
			string text = string.Empty;
			string url = string.Empty;
			switch (SimpleSingleton<GlobalSettings>.Instance.BuildType)
			{
				case BuildType.iOSAppStore:
					text = string.Format(SimpleSingleton<LocalisationManager>.Instance.Get("LABEL_SHARE_SCORE_FACEBOOK_IOS", LocalisationPages.General), _currentScore.ToString());
					url = "http://app.example/ios";
					break;
				
				case BuildType.GooglePlay:
					text = string.Format(SimpleSingleton<LocalisationManager>.Instance.Get("LABEL_SHARE_SCORE_FACEBOOK_ANDROID", LocalisationPages.General), _currentScore.ToString());
					url = "http://app.example/android";
					break;
			}
			
			ZedLogger.Log(text, LoggerContext.General);
			SimpleSingleton<APIManager>.Instance.Social.Share(text, url, SocialMedia.GooglePlus);
		}
		
		// Button Events:
		public void OnStartButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.MainMenu, AnalyticsData.Buttons.Start);
			if (StartGame != null)
				StartGame();
		}
		
		/// <summary>
		/// Raises the same StartGame event as the start button; only the logged screen differs.
		/// </summary>
		public void OnRestartButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.GameOver, AnalyticsData.Buttons.Start);
			if (StartGame != null)
				StartGame();
		}
		
		public void OnShopButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.MainMenu, AnalyticsData.Buttons.Shop);
			ShowShop();
		}
		
		public void OnShopButtonFromGameOverScreenClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.GameOver, AnalyticsData.Buttons.Shop);
			ShowShop();
		}
		
		/// <summary>
		/// The four mute handlers come in pairs that differ only in the screen sent to analytics;
		/// each pair shares one toggle helper.
		/// </summary>
		public void OnMuteSoundButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.Gameplay, AnalyticsData.Buttons.MuteSound);
			ToggleSoundMute();
		}
		
		public void OnMuteMusicButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.Gameplay, AnalyticsData.Buttons.MuteMusic);
			ToggleMusicMute();
		}
		
		public void OnMuteSoundOptionsButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.Options, AnalyticsData.Buttons.MuteSound);
			ToggleSoundMute();
		}
		
		public void OnMuteMusicOptionsButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.Options, AnalyticsData.Buttons.MuteMusic);
			ToggleMusicMute();
		}
		
		/// <summary>
		/// Raises an event and changes no screen here; BackToMainMenu subscribers must bring the
		/// menu back.
		/// </summary>
		public void OnGameOverBackButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.GameOver, AnalyticsData.Buttons.Back);
			if (BackToMainMenu != null)
				BackToMainMenu();
		}
		
		public void OnOptionsButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.MainMenu, AnalyticsData.Buttons.Options);
			ShowOptions();
		}
		
		public void OnOptionsCloseButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.Options, AnalyticsData.Buttons.OK);
			HideOptions();
		}
		
		public void OnCreditsButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.Options, AnalyticsData.Buttons.Credits);
			ShowCredits();
		}
		
		public void OnLanguageButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.Options, AnalyticsData.Buttons.ChangeLanguage);
			// Player data advances the language first, and the button then reads the result from
			// Language.CurrentLanguage.
			SimpleSingleton<PlayerDataManager>.Instance.CycleLanguages();
			_optionsUI.UpdateLanguageButton(Language.CurrentLanguage());
		}
		
		public void OnMoreGamesButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.MainMenu, AnalyticsData.Buttons.MoreGames);
			// GooglePlay builds show an interstitial ad, iOSAppStore builds show the in-app
			// screen, and other build types only log the click.
			switch (SimpleSingleton<GlobalSettings>.Instance.BuildType)
			{
				case BuildType.GooglePlay:
					SimpleSingleton<APIManager>.Instance.InterstitialsAds.ShowMoreGamesAd();
					break;
				
				case BuildType.iOSAppStore:
					ShowMoreGamesScreen();
					break;
			}
		}
		
		public void OnCreditsCloseButtonClick()
		{
			HideCredits();
		}

		public void OnMoreGamesBackButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.MoreGames, AnalyticsData.Buttons.Back);
			HideMoreGamesScreen();
		}
		#endregion

		#region Helper methods
		/// <summary>
		/// Flips the main bus mute, then reads the bus again and saves that value. For example, a
		/// muted bus is unmuted, isMuted now reads false, and SetSoundMute(false) is stored.
		/// </summary>
		private void ToggleSoundMute()
		{
			if (MasterAudio.GrabBusByName(SimpleSingleton<AudioLibrary>.Instance.MainBus).isMuted)
				MasterAudio.UnmuteBus(SimpleSingleton<AudioLibrary>.Instance.MainBus);
			else
				MasterAudio.MuteBus(SimpleSingleton<AudioLibrary>.Instance.MainBus);
			// Saving the value read after the toggle keeps player data matched to the bus's actual
			// state.
			SimpleSingleton<PlayerDataManager>.Instance.SetSoundMute(MasterAudio.GrabBusByName(SimpleSingleton<AudioLibrary>.Instance.MainBus).isMuted);
			UpdateMuteButtons();
		}
		
		/// <summary>
		/// Same toggle, save and refresh pattern as the sound helper, applied to playlist muting.
		/// </summary>
		private void ToggleMusicMute()
		{
			if (MasterAudio.PlaylistsMuted)
				MasterAudio.UnmutePlaylist();
			else
				MasterAudio.MutePlaylist();
			SimpleSingleton<PlayerDataManager>.Instance.SetMusicMute(MasterAudio.PlaylistsMuted);
			UpdateMuteButtons();
		}
		
		/// <summary>
		/// Passes the negated mute flags, so true means the sound or music is audible; the gameplay
		/// and options groups always get the same pair.
		/// </summary>
		private void UpdateMuteButtons()
		{
			_gameplayUI.UpdateMuteButtonState(!MasterAudio.GrabBusByName(SimpleSingleton<AudioLibrary>.Instance.MainBus).isMuted, !MasterAudio.PlaylistsMuted);
			_optionsUI.UpdateMuteButtonState(!MasterAudio.GrabBusByName(SimpleSingleton<AudioLibrary>.Instance.MainBus).isMuted, !MasterAudio.PlaylistsMuted);
		}
		
		/// <summary>
		/// WaitForSeconds counts scaled game time, and Unity stops the coroutine if this object is
		/// disabled or destroyed before the delay ends, in which case Save does not run.
		/// </summary>
		private IEnumerator SavePlayerDataWithDelay(float delay)
		{
			yield return new WaitForSeconds(delay);
			SimpleSingleton<PlayerDataManager>.Instance.Save();
		}
		#endregion
	}
}
