/*
 * Runs one round of the tower game. It owns a Building and a Character model, advances them each
 * frame in Cycle, turns screen taps into hits on the lowest floor, and pushes model state to the
 * views and the UI. _state moves from NotStarted to Prepared when the start button is pressed, to
 * Playing on the first tap, and to GameOver when the character's Die event fires; a restart
 * rebuilds models and views once the UI has finished hiding. Interstitial ads raise and lower a
 * pause counter; while it is above zero the models and views stop, but the UI still refreshes.
 */
using OBTARO.TowerBoxing.Data;
using static OBTARO.TowerBoxing.Data.AnalyticsData;
using OBTARO.TowerBoxing.Data.GameData;
using OBTARO.TowerBoxing.Data.PlayerData;
using OBTARO.TowerBoxing.Gameplay.Models;
using OBTARO.TowerBoxing.Gameplay.Views;
using OBTARO.TowerBoxing.Localisation;
using OBTARO.TowerBoxing.Settings;
using OBTARO.TowerBoxing.UserInterface;
using UnityEngine;
using Tortavel.ToolKit;
using Tortavel.ToolKit.API;

namespace OBTARO.TowerBoxing.Gameplay.Controllers
{
	public class GameplayController : Controller 
	{
		[SerializeField]
		private BuildingView _buildingView;

		[SerializeField]
		private CharacterView _characterView;

		[SerializeField]
		private CharactersCarouselView _charactersCarouselView;

		[SerializeField]
		private BackgroundView _backgroundView;

		[SerializeField]
		private TombView _tombView;

		[SerializeField]
		private UIGameplayController _ui;

		private Building _building;
		private Character _character;

		/// <summary>
		/// One of NotStarted, Prepared, Playing or GameOver; the Prepared, Playing and GameOver
		/// properties read it.
		/// </summary>
		private GameplayState _state;
		/// <summary>
		/// Count of pauses not yet released; Paused is true while it is above zero, and Reset sets
		/// it back to 0.
		/// </summary>
		private int _pause;
		/// <summary>
		/// Set once a block with a balcony has been destroyed this round; a death before that is
		/// recorded as a death on the first obstacle.
		/// </summary>
		private bool _blockWithBalconyDestroyed;

		#region Initialization
		protected override void Init()
		{
			Application.targetFrameRate = 60;

			//Load player data
			PlayerDataManager.Instance.LoadOnStart();
			LocalisationManager.Instance.LocalizeNGUI();

			// Applies the saved mute settings before anything plays.
			if (PlayerDataManager.Instance.SoundMute)
				MasterAudio.MuteBus(AudioLibrary.Instance.MainBus);
			else
				MasterAudio.UnmuteBus(AudioLibrary.Instance.MainBus);

			if (PlayerDataManager.Instance.MusicMute)
				MasterAudio.MutePlaylist();
			else
				MasterAudio.UnmutePlaylist();

			//Set default character if skin was defaulted to something wrong
			if (!GameDataManager.Instance.HasCharacter(PlayerDataManager.Instance.CurrentSkin))
			{
				// A saved skin that is not a known character is replaced by the default, which is
				// granted and then worn, so the character view below gets a valid id.
				PlayerDataManager.Instance.AddSkin(GameDataManager.Instance.DefaultSkinID);
				PlayerDataManager.Instance.WearSkin(GameDataManager.Instance.DefaultSkinID);
			}

			//Init values
			_state = GameplayState.NotStarted;
			_building = new Building(GameplaySettings.FloorsNumber);
			// The character starts facing direction 1; Building treats 1 and -1 as the two sides.
			_character = new Character(1);

			//Init views
			_backgroundView.Init();
			_characterView.Init(_character.Direction, PlayerDataManager.Instance.CurrentSkin);
			_charactersCarouselView.Init();
		
			//Init UI
			float showDelay = _ui.Show(true);

			// The boot-up ad waits until the UI show animation is done, plus half a second.
			StartCoroutine(ShowBootupAdWithDelay(showDelay + 0.5f));

			base.Init();
		}

		protected override void Destroy()
		{
			base.Destroy();
			_building.Destroy();
		}
		#endregion

		#region Game loop
		protected override void Cycle(float deltaTime)
		{
			// While paused, models, attacks and views all stop, but the UI block below still runs.
			if (!Paused)
			{
				base.Cycle(deltaTime);
				
				if (Playing)
				{
					// The timer drains only while Playing; the building takes the level to space
					// out special blocks.
					_character.Update(deltaTime);
					_building.Update(deltaTime, _character.Level);
				}
				
				// A tap queued by OnScreenTap is consumed here at most once per frame;
				// Character.Attack clears the flag and returns the tapped direction.
				if (_character.PreparedForAttack)
				{
					Attack(_character.Attack());
				}

				// i is the floor index, with 0 as the lowest floor, so the view places each block
				// by its order in the array.
				int i = 0;
				foreach (Block block in _building.Blocks)
					_buildingView.UpdateBlock(block.ID, i++, block.Health, block.Direction, block.HasBalcony, block.HasCoin, block.GraphicsName, block.Type);
				
				_buildingView.Draw(deltaTime);
				_characterView.Draw(deltaTime, _character.Direction);
				_backgroundView.Draw(deltaTime);
			}

			//Update UI
			_ui.UpdateData(_character.TimerBar, _character.Score, PlayerDataManager.Instance.BestScore, PlayerDataManager.Instance.TotalScore, 
				PlayerDataManager.Instance.CoinsBalance);
		}
		#endregion

		#region Game actions
		/// <summary>
		/// Turns the character to the tapped side, checks for a balcony hit, collects any coin,
		/// hits the lowest floor, then checks again against the floor that has moved down.
		/// </summary>
		private void Attack(int direction)
		{
			if (!_character.Alive)
				return;

			_character.ChangeDirection(direction);

			// Example: the character turns to 1 while the lowest block has a balcony and direction
			// -1; the character is killed and the block is not hit.
			if (!CheckCollision())
			{
				_characterView.Attack();
				CheckCoinCollision();

				bool attacked = false;

				// Returns null when the block still has hits left (special blocks need 2 or 3), so
				// only the final hit counts.
				Block block = _building.AttackFirstFloor();
				if (block != null)
				{
					if (block.HasBalcony)
						_blockWithBalconyDestroyed = true;

					if (block.Special)
						MasterAudio.PlaySound(AudioLibrary.Instance.SoundHitFloor);

					_buildingView.RemoveBlock(block.ID, direction, block.Special);
					PlayerDataManager.Instance.RegisterBlockDestruction(block.Type);
					attacked = true;
					block = null;
				}

				//Need to check it again, just in case that the character was killed
				if (!CheckCollision())
				{
					// The floors have shifted down, so the new lowest floor may have killed the
					// character; score and timer credit are given only if it is still alive.
					if (attacked)
						_character.RegisterBlockRemoval();

					// Picks up a coin on the floor that has just moved down.
					CheckCoinCollision();
				}
			}
		}

		/// <summary>
		/// A coin is collected only when the lowest floor's direction matches the side the
		/// character faces.
		/// </summary>
		private void CheckCoinCollision()
		{
			if (_building.FirstFloorHasCoin && _building.FirstFloorDirection == _character.Direction)
			{
				MasterAudio.PlaySound(AudioLibrary.Instance.SoundCoin);
				_character.CollectCoin();
				_building.RemoveCoinsFromFirstFloor();
				_buildingView.CollectCoinOnBlock(_building.FirstFloorID);
			}
		}

		/// <summary>
		/// Kills the character when the lowest floor has a balcony whose direction is the negative
		/// of the character's direction, and returns true so no hit is made.
		/// </summary>
		private bool CheckCollision()
		{
			if (_building.FirstFloorHasBalcony && _building.FirstFloorDirection == -_character.Direction)
			{
				_character.Kill(false);

				return true;
			}

			return false;
		}
		#endregion
		
		#region Listeners
		/// <summary>
		/// Every subscription here has a matching unsubscription in RemoveEventListeners; both
		/// lists must change together.
		/// </summary>
		protected override void CreateEventListeners()
		{
			base.CreateEventListeners();

			_character.Die += OnCharacterDeath;
			_character.LevelUp += OnCharacterLevelUp;

			_ui.StartGame += OnStartGame;
			_ui.ChangeCharacterSkin += OnChangeCharacterSkin;
			_ui.PreviewCharacterSkin += OnPreviewCharacterSkin;
			_ui.ShopOpen += OnShopOpen;
			_ui.ShopClose += OnShopClose;
			_ui.RateMePopupClose += OnRateMePopupClose;
			_ui.AwardPopupClose += OnAwardPopupClose;
			_ui.BackToMainMenu += OnBackToMainMenu;
			_ui.ScreenTap += OnScreenTap;

			_characterView.DeathAnimationComplete += OnDeathAnimationComplete;

			//Listeners
			SimpleSingleton<APIManager>.Instance.InterstitialsAds.InterstitialOpened += OnInterstitialOpen;
			SimpleSingleton<APIManager>.Instance.InterstitialsAds.InterstitialClosed += OnInterstitialClose;
            SimpleSingleton<APIManager>.Instance.Score.Initialized += OnScoreAPIInitalized;
			SimpleSingleton<APIManager>.Instance.Store.PurchaseProcessFinished += OnPurchaseProcessFinished;
		}

		protected override void RemoveEventListeners()
		{
			base.RemoveEventListeners();

			_character.Die -= OnCharacterDeath;
			_character.LevelUp -= OnCharacterLevelUp;

			_ui.StartGame -= OnStartGame;
			_ui.ChangeCharacterSkin -= OnChangeCharacterSkin;
			_ui.PreviewCharacterSkin -= OnPreviewCharacterSkin;
			_ui.ShopOpen -= OnShopOpen;
			_ui.ShopClose -= OnShopClose;
			_ui.RateMePopupClose -= OnRateMePopupClose;
			_ui.AwardPopupClose -= OnAwardPopupClose;
			_ui.BackToMainMenu -= OnBackToMainMenu;
			_ui.ScreenTap -= OnScreenTap;

			_characterView.DeathAnimationComplete -= OnDeathAnimationComplete;

			//Listeners
			SimpleSingleton<APIManager>.Instance.InterstitialsAds.InterstitialOpened -= OnInterstitialOpen;
			SimpleSingleton<APIManager>.Instance.InterstitialsAds.InterstitialClosed -= OnInterstitialClose;
            SimpleSingleton<APIManager>.Instance.Score.Initialized -= OnScoreAPIInitalized;
			SimpleSingleton<APIManager>.Instance.Store.PurchaseProcessFinished -= OnPurchaseProcessFinished;
		}

		/// <summary>
		/// The first tap after Prepared both starts the round and falls through to queue an attack,
		/// so it also hits the tower.
		/// </summary>
		private void OnScreenTap(int direction)
		{
			if (Prepared)
				StartPlaying();

			if (!Playing)
				return;

			if (Paused)
				return;

			_character.PrepareForAttack(direction);
		}

		/// <summary>
		/// timer is true when the time ran out and false for a balcony hit. Stats are saved and the
		/// state set to GameOver before the death animation starts; the popups follow in
		/// OnDeathAnimationComplete.
		/// </summary>
		private void OnCharacterDeath(bool timer)
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogCustomEvent(CustomEvents.GameOver, "score", _character.Score.ToString());

			if (!_blockWithBalconyDestroyed)
				PlayerDataManager.Instance.RegisterDeathOnFirstObstacle();

			PlayerDataManager.Instance.RegsiterGameOver();
			PlayerDataManager.Instance.RegisterNewScore(_character.Score);
			FinishPlaying();

			_characterView.Kill(timer);
		}

		private void OnCharacterLevelUp(int newLevel)
		{
			MasterAudio.PlaySound(AudioLibrary.Instance.SoundLevelUp);
			_ui.ShowLevelUpPopup(newLevel);
		}

		private void OnDeathAnimationComplete()
		{
			// The event is registered before the rate-me checks below read the controller's state.
			RateMeController.Instance.RegisterEvent();

			if (RateMeController.Instance.ShouldDisplayPopup() || RateMeController.Instance.PopupWasDisplayedLongTimeAgo(_character.Score))
				DisplayRateMeOrAwardPopup();
			else
			    _ui.ShowGameOverScreen();
		}

		private void OnStartGame()
		{
			// After a game over, the restart goes straight to Prepared rather than to the main
			// menu.
			if (GameOver)
				Restart(false);
			else
				PrepareForPlaying();
		}

		/// <summary>
		/// Changes the worn skin in both views, while a preview changes only the carousel.
		/// </summary>
		private void OnChangeCharacterSkin(string id)
		{
            _characterView.ChangeSkin(id);
			_charactersCarouselView.ChangeSkin(id);
		}

		private void OnPreviewCharacterSkin(string id)
		{
			_charactersCarouselView.ChangeSkin(id);
		}

		/// <summary>
		/// Pauses and also schedules an unpause after 2.5 s. If the close event also comes, the
		/// clamp in Unpause absorbs the extra call: 1 → 0 → -1, clamped to 0.
		/// </summary>
		private void OnInterstitialOpen()
		{
			Pause();
			StartCoroutine(UnpauseWithDelay(2.5f));
		}
		
		private void OnInterstitialClose()
		{
			Unpause();
		}

        private void OnScoreAPIInitalized()
        {
            PlayerDataManager.Instance.RestoreUnlocks();
        }

		/// <summary>
		/// Only a successful CoinsPack purchase credits coins here; other item types are only
		/// logged.
		/// </summary>
		private void OnPurchaseProcessFinished(StoreItem item, bool result)
		{
			ZedLogger.Log("Purchase finished: " + item.Type + " = " + result);

			if (result)
			{
				switch (item.Type)
				{
				case StoreItemType.CoinsPack:
					SimpleSingleton<APIManager>.Instance.Analytics.LogCustomEvent(CustomEvents.FinishCoinsPurchase, "coins_amount", GameplaySettings.CoinsBag.ToString());
					PlayerDataManager.Instance.AddCoins(GameplaySettings.CoinsBag);
					break;
				}
			}
		}

		private void OnShopOpen()
		{
			_buildingView.Hide();
			_characterView.Hide();
			_charactersCarouselView.Show();
		}

		private void OnShopClose()
		{
			// Closing the shop after a game over restarts to the main menu; otherwise it brings
			// back the views that OnShopOpen hid.
			if (GameOver)
				Restart(true);
			else
			{
				_buildingView.Show();
				_characterView.Show();
				_charactersCarouselView.Hide();
			}
		}

		private void OnRateMePopupClose()
		{
			_ui.ShowGameOverScreen();
		}

		private void OnAwardPopupClose()
		{
			DisplayRateMePopup();
		}

		private void OnBackToMainMenu()
		{
			Restart(true);
		}

		/// <summary>
		/// The reward character is granted at most once. Google Play builds show the award or go
		/// straight to game over. Other builds also require that the reward skin has not been
		/// bought, and show the rate-me popup instead.
		/// </summary>
		private void DisplayRateMeOrAwardPopup()
		{
			string reward = GameDataManager.Instance.GetRewardCharacter().ID;

			if (GlobalSettings.Instance.BuildType == BuildType.GooglePlay)
			{
                if (!PlayerDataManager.Instance.RewardedForRating)
                {
                    PlayerDataManager.Instance.RewardForRating(reward);
                    _ui.ShowAwardPopup();
                }
                else
                    _ui.ShowGameOverScreen();
                    
			}
			else
			{
				if (!PlayerDataManager.Instance.RewardedForRating && !PlayerDataManager.Instance.IsSkinPurchased(reward))
				{
					PlayerDataManager.Instance.RewardForRating(reward);
					_ui.ShowAwardPopup();
				}
				else
				{
					RateMeController.Instance.DisplayPopup();
					_ui.ShowRateMePopup();
				}
			}
		}

		/// <summary>
		/// Runs after the award popup closes; Google Play builds never show the rate-me popup here.
		/// </summary>
		private void DisplayRateMePopup()
		{
            if ((RateMeController.Instance.ShouldDisplayPopup() || RateMeController.Instance.PopupWasDisplayedLongTimeAgo(_character.Score))
                && GlobalSettings.Instance.BuildType != BuildType.GooglePlay)
            {
                RateMeController.Instance.DisplayPopup();
                _ui.ShowRateMePopup();
            }
            else
                _ui.ShowGameOverScreen();
		}
		#endregion

		#region Managing game state
		private void PrepareForPlaying()
		{
			_state = GameplayState.Prepared;
			_ui.ShowGameplayUI();
		}

		private void StartPlaying()
		{
			_state = GameplayState.Playing;
			_ui.HideTutorial();
		}

		private void FinishPlaying()
		{
			_state = GameplayState.GameOver;
		}

		private void ResetState()
		{
			_state = GameplayState.NotStarted;
		}

		private bool Prepared 
		{
			get { return _state == GameplayState.Prepared; }
		}

		private bool Playing 
		{
			get { return _state == GameplayState.Playing; }
		}

		private bool GameOver 
		{
			get { return _state == GameplayState.GameOver; }
		}
		#endregion

		#region Game management
		private System.Collections.IEnumerator ShowBootupAdWithDelay(float delay)
		{
			yield return new WaitForSeconds(delay);

			// On first launch the launch is only recorded and no ad is shown.
			if (PlayerDataManager.Instance.FirstLaunch)
				PlayerDataManager.Instance.RegisterFirstLaunch();
			else
				SimpleSingleton<APIManager>.Instance.InterstitialsAds.ShowBootupAd();			
		}

		private void Restart(bool fromMainMenu)
		{
			// _ui.Hide returns the length of its hide animation, so the reset waits until the UI
			// is hidden.
			StartCoroutine(RestartWithDelay(_ui.Hide(), fromMainMenu));
		}

		private System.Collections.IEnumerator RestartWithDelay(float delay, bool fromMainMenu)
		{
			yield return new WaitForSeconds(delay);
			
			Reset();
			
			_ui.Show(fromMainMenu);
			
			// From the main menu the state goes back to NotStarted to wait for the start button;
			// otherwise it goes to Prepared, so the next tap starts play.
			if (fromMainMenu)
				ResetState();
			else
				PrepareForPlaying();
		}

		/// <summary>
		/// Clears the round: pause counter, balcony flag, character stats, a freshly generated
		/// tower, and all views.
		/// </summary>
		private void Reset()
		{
			_pause = 0;
			_blockWithBalconyDestroyed = false;

			_character.Reset();
			_building.Reset();

			_backgroundView.Reskin();
			_buildingView.Reset();
			
			_charactersCarouselView.Reset();
			_characterView.Reset(_character.Direction);
		}

		public void Pause()
		{
			// The counter rises only while Playing, but input is blocked in every state.
			if (Playing)
				_pause++;

			_ui.BlockAllInput();
		}

		public void Unpause()
		{
			_pause--;

			// The clamp keeps extra Unpause calls, such as an ad close after the delayed unpause,
			// from leaving a negative count.
			if (_pause < 0)
				_pause = 0;

			_ui.UnblockAllInput();
		}

		public bool Paused
		{
			get { return _pause > 0; }
		}

		private System.Collections.IEnumerator UnpauseWithDelay(float delay)
		{
			yield return new WaitForSeconds(delay);
			Unpause();
		}
		#endregion
	}
}
