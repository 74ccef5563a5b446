/*
 * Holds the player's persistent profile: scores, coin wallet, unlock progress, owned and worn
 * skins, audio mutes, ad and rating-prompt counters, language and the first-launch flag.
 * PlayerDataManager loads and saves whole instances, and its fields carry SerializeThis tags. The
 * constructor builds a fresh profile from GameplaySettings, GameDataManager and GlobalSettings.
 * Skins feed the unlock tracker, so skin changes go through AddSkin rather than the list directly.
 */
using System;
using System.Collections.Generic;


using Tortavel.ToolKit;

using OBTARO.TowerBoxing.Data.GameData;
using OBTARO.TowerBoxing.Gameplay.Models;
using OBTARO.TowerBoxing.Settings;

namespace OBTARO.TowerBoxing.Data.PlayerData
{
	public class PlayerData
	{
		[SerializeThis]
		int						    _bestScore;
		[SerializeThis]
		int						    _totalScore;
		[SerializeThis]
		PlayerDataWallet		    _wallet;
		[SerializeThis]
		UnlocksData				_unlocks;
		[SerializeThis]
		List<string>			    _purchasedSkins;
		[SerializeThis]
		string					    _currentSkin;

		[SerializeThis]
		int						    _interstitialsEvents;

		[SerializeThis]
		bool					    _soundMute;
		[SerializeThis]
		bool					    _musicMute;
		
		[SerializeThis]
		int						    _rateMeEvents;
		[SerializeThis]
		bool					    _rewardedForRating;
		[SerializeThis]
		bool					    _rateMePopupDisplayed;
		[SerializeThis]
		DateTime				    _rateMeLastDisplayTime;
		[SerializeThis]
		bool					    _displayRateMePopup;

		[SerializeThis]
		string					    _language			= "EN";

		[SerializeThis]
		bool						_firstLaunch			= true;
		
		public PlayerData()
		{
			_bestScore 				= 0;

			_totalScore 			= 0;
			// The wallet starts as a ledger holding one transaction worth the starting balance.
			_wallet					= new PlayerDataWallet(GameplaySettings.StartingCoinsBalance);
			// Unlocks must exist before the AddSkin call below, because AddSkin reports the
			// purchase to it.
			_unlocks 				= new UnlocksData();
			_purchasedSkins 		= new List<string>();
			_currentSkin			= GameDataManager.Instance.DefaultSkinID;
			// Granting the default skin counts as one character purchase in the unlock data.
			AddSkin(GameDataManager.Instance.DefaultSkinID);
			// The interstitial counter starts at the configured offset rather than zero.
			_interstitialsEvents	= GlobalSettings.Instance.InterstitialsLevelsOffset;

			_soundMute				= false;
			_musicMute				= false;

			_rateMeEvents			= 0;
			// Holds a fixed far-past time until RegisterRateMeDate records the first real display
			// in UTC.
			_rateMeLastDisplayTime	= new DateTime(1900, 1, 1, 1, 1, 1);
			_rewardedForRating		= false;
			_displayRateMePopup		= true;
			_firstLaunch			= true;
			_rateMePopupDisplayed	= false;
		}
		
		/// <summary>
		/// Empties and drops the wallet, unlocks and skin list. Any later AddSkin, Wallet or
		/// Unlocks use on this instance fails, so it must be discarded afterwards, as
		/// PlayerDataManager.Load does.
		/// </summary>
		public void Destroy()
		{
			_wallet.Destroy();
			_wallet					= null;
			_unlocks.Destroy();
			_unlocks				= null;
			_purchasedSkins.Clear();
			_purchasedSkins			= null;
		}

		/// <summary>
		/// Ignores duplicates, so only the first add of an id raises the character-purchase count.
		/// </summary>
		public void AddSkin(string id)
		{
			if (!_purchasedSkins.Contains(id))
			{
				_purchasedSkins.Add(id);

				_unlocks.RegisterCharacterPurchase();
			}
		}
		
		/// <summary>
		/// Silently ignores ids that are not owned, leaving the current skin unchanged.
		/// </summary>
		public void WearSkin(string id)
		{
			if (IsSkinPurchased(id))
			{
				_currentSkin 		= id;
			}
		}
		
		public bool IsSkinPurchased(string id)
		{
			return _purchasedSkins.Contains(id);
		}
		
		public int BestScore
		{
			get { return _bestScore; }
			set { _bestScore = value; }
		}
		
		public int TotalScore
		{
			get { return _totalScore; }
			set { _totalScore = value; }
		}
		
		public PlayerDataWallet Wallet
		{
			get { return _wallet; }
		}
		
		public UnlocksData Unlocks
		{
			get { return _unlocks; }
		}
		
		public string CurrentSkin
		{
			// A null skin, for example from loaded data lacking one, is repaired on read by
			// wearing and owning the default skin, so this getter can change state.
			get
			{
				if (_currentSkin == null)
				{
					_currentSkin 	= GameDataManager.Instance.DefaultSkinID;
					AddSkin(GameDataManager.Instance.DefaultSkinID);
				}

				return _currentSkin;
			}
		}
		
		public bool SoundMute
		{
			get { return _soundMute; }
			set { _soundMute = value; }
		}
		
		public bool MusicMute
		{
			get { return _musicMute; }
			set { _musicMute = value; }
		}

		public bool FirstLaunch
		{
			get { return _firstLaunch; }
			set { _firstLaunch = value; }
		}
		
		public void RegisterInterstitialsEvent()
		{
			_interstitialsEvents++;
		}
		
		public void ResetInterstititalsEvents()
		{
			_interstitialsEvents = 0;
		}
		
		public int InterstitialsEvents
		{
			get { return _interstitialsEvents; }
		}
		
		public void RegisterRateMeEvent()
		{
			_rateMeEvents++;
		}

		public void ResetRateMeEventsCounter()
		{
			_rateMeEvents = 0;
		}

		public void RegisterRateMeDate()
		{
			_rateMePopupDisplayed 	= true;
			_rateMeLastDisplayTime 	= DateTime.UtcNow;
		}
		
		public void DontDisplayRateMePopup()
		{
			_displayRateMePopup 	= false;
		}

		public void RewardForRating()
		{
			_rewardedForRating 		= true;
		}
		
		public bool RewardedForRating
		{
			get { return _rewardedForRating; }
		}
		
		public bool RateMePopupDisplayed
		{
			get { return _rateMePopupDisplayed; }
		}
		
		public int RateMeEventsCounter
		{
			get { return _rateMeEvents; }
		}
		
		public DateTime RateMeDisplayDate
		{
			get { return _rateMeLastDisplayTime; }
		}
		
		public bool DisplayRateMePopup
		{
			get { return _displayRateMePopup; }
		}

		/// <summary>
		/// Example: LanguageCode.DE is stored as "DE".
		/// </summary>
		public void ChangeLangauge(LanguageCode newLanguage)
		{
			_language				= newLanguage.ToString().ToUpper();
		}

		public LanguageCode GetCurrentLanguage()
		{
			return LocalizationSettings.GetLanguageEnum(_language);
		}
	}
}
