/*
 * Singleton front for the player profile: construction creates the file reader and immediately
 * loads, so every member can assume a profile exists. Mutators forward to PlayerData. Wallet
 * spends, audio, language and first-launch changes save at once, while scores, coin pickups,
 * skins, game overs and rating rewards stay in memory until a later Save. Load swaps in a fresh or
 * stored profile and pushes its language to LocalisationManager.
 */
using System;

using Tortavel.ToolKit;
using Tortavel.ToolKit.Data;
using Tortavel.ToolKit.Data.Adapters;

using OBTARO.TowerBoxing.Gameplay.Models;
using OBTARO.TowerBoxing.Localisation;

namespace OBTARO.TowerBoxing.Data.PlayerData
{
	public class PlayerDataManager : SimpleSingleton<PlayerDataManager>
	{
		/// <summary>
		/// Changing this name makes existing saves unreachable, so Load would start a new profile.
		/// </summary>
		private const string						datafilename 			= "tb_data_006.sav";
		
		private PlayerData							_data;
		private DataReader
				<PlayerData, 
				SerializedPersistentFileAdapter>	_dataReader;

		public PlayerDataManager()
		{
			Initialize();	
		}
		
		public void LoadOnStart()
		{
		}
		
		/// <summary>
		/// The reader is created only once. Load then guarantees _data is non-null.
		/// </summary>
		private void Initialize()
		{
			if (_dataReader == null)
			{
				_dataReader 			= new DataReader
												<PlayerData, 
												SerializedPersistentFileAdapter>();
			}

			Load();
		}
		
		#region Setting Data
		/// <summary>
		/// Example: best 120 and score 90 adds 90 to the total and leaves best at 120. Nothing is
		/// saved here.
		/// </summary>
		public void RegisterNewScore(int score)
		{
			_data.Unlocks.RegisterScore(score);
			_data.TotalScore 			+= score; 
			if (score > _data.BestScore)
			{
				_data.BestScore 		= score;
			}
		}
		
		public void RegisterBlockDestruction(BlockType type)
		{
			_data.Unlocks.RegisterBlockDestruction(type);
		}
		
		public void RegisterDeathOnFirstObstacle()
		{
			_data.Unlocks.RegisterDeathOnFirstObstacle();
		}
		
		/// <summary>
		/// Unlike AddCoins, this counts the coin for unlocks and does not save.
		/// </summary>
		public void AddCoin()
		{
			_data.Unlocks.RegisterCoinCollection(1);
			_data.Wallet.AddCoins(1);
		}
		
		public void AddCoins(int coins)
		{
			_data.Wallet.AddCoins(coins);
			Save();
		}

		/// <summary>
		/// Saves only when the spend succeeded, and passes the wallet's result back.
		/// </summary>
		public bool UseCoins(int value)
		{
			bool procesResult 		= _data.Wallet.UseCoins(value);
			if (procesResult)
			{
				Save();
			}
			
			return procesResult;
		}
		
		public void AddSkin(string id)
		{
			_data.AddSkin(id);
		}
		
		public void WearSkin(string id)
		{
			_data.WearSkin(id);
		}
		
		public void RegsiterGameOver()
		{
			_data.RegisterInterstitialsEvent();

			_data.Unlocks.RegisterGameOver();
		}
		
		public void SetSoundMute(bool state)
		{
			_data.SoundMute 			= state;
			Save();
		}
		
		public void SetMusicMute(bool state)
		{
			_data.MusicMute 			= state;
			Save();
		}
		
		public void RestoreUnlocks()
		{
			_data.Unlocks.RestoreAchievements();
		}

		public bool FirstLaunch
		{
			get { return _data.FirstLaunch; }
		}

		public void RegisterFirstLaunch()
		{
			_data.FirstLaunch 			= false;
			Save();
		}
		#endregion

		#region Getting Data

		public int TotalScore
		{
			get { return _data.TotalScore; }
		}
		
		public int BestScore
		{
			get { return _data.BestScore; }
		}

		public int CoinsBalance
		{
			get { return _data.Wallet.Balance; }
		}
		
		public string CurrentSkin
		{
			get { return _data.CurrentSkin; }
		}
		
		public bool IsSkinPurchased(string id)
		{
			return _data.IsSkinPurchased(id);
		}
		
		/// <summary>
		/// Constant, not read from saved data.
		/// </summary>
		public bool AdsEnabled
		{
			get { return true; }
		}
		
		public bool SoundMute
		{
			get { return _data.SoundMute; }
		}
		
		public bool MusicMute
		{
			get { return _data.MusicMute; }
		}
		
		public int GetInterstitialsEvents()
		{
			return _data.InterstitialsEvents;
		}
		
		public void ResetInterstititalsEvents()
		{
			_data.ResetInterstititalsEvents();
		}
		
		public void RegisterRateMeEvent()
		{
			_data.RegisterRateMeEvent();
		}
		
		public void ResetRateMeEventsCounter()
		{
			_data.ResetRateMeEventsCounter();
		}
		
		public void RegisterRateMeDate()
		{
			_data.RegisterRateMeDate();
		}
		
		public void DontDisplayRateMePopup()
		{
			_data.DontDisplayRateMePopup();
		}

		public bool RewardedForRating
		{
			get { return _data.RewardedForRating; }
		}

		/// <summary>
		/// Grants the skin before flagging the reward. Neither step is saved here.
		/// </summary>
		public void RewardForRating(string skinID)
		{
			AddSkin(skinID);
			_data.RewardForRating();
		}
		
		public int GetRateMeEventsCounter()
		{
			return _data.RateMeEventsCounter;
		}
		
		public DateTime GetRateMeDisplayDate()
		{
			return _data.RateMeDisplayDate;
		}
		
		public bool DisplayRateMePopup
		{
			get { return _data.DisplayRateMePopup; }
		}
		
		public bool RateMePopupDisplayed
		{
			get { return _data.RateMePopupDisplayed; }
		}

		/// <summary>
		/// The stored language and the localisation manager change first. The profile is saved
		/// before NGUI labels are refreshed.
		/// </summary>
		public void ChangeLanguage(LanguageCode languageCode)
		{
			_data.ChangeLangauge(languageCode);
			LocalisationManager.Instance.ChangeLanguage(languageCode);
			Save();

			LocalisationManager.Instance.LocalizeNGUI();
		}

		public void CycleLanguages()
		{
			ChangeLanguage(GetNextLangauge(_data.GetCurrentLanguage()));
		}

		/// <summary>
		/// Cycles through a fixed order. Example: ES gives PT, PT wraps to EN, and any code not in
		/// the list gives EN.
		/// </summary>
		private LanguageCode GetNextLangauge(LanguageCode code)
		{
			LanguageCode[] langaugeList = {LanguageCode.EN, LanguageCode.DE, LanguageCode.FR, LanguageCode.IT, LanguageCode.ES, LanguageCode.PT};
			for (int i = 0; i < langaugeList.Length; i++)
			{
				if (langaugeList[i] == code)
				{
					if (i < langaugeList.Length-1)
					{
						return langaugeList[i+1];
					}
					else
					{
						return langaugeList[0];
					}
				}
			}

			return langaugeList[0];
		}
		#endregion

		#region Persistance
		public bool Save()
		{
			return _dataReader.Save(_data, datafilename);
		}
		
		/// <summary>
		/// The handler is detached before the old profile is destroyed, so the replaced instance is
		/// not left subscribed. Returns true only when the file was read. Otherwise it builds a new
		/// profile, taking its language from Language.CurrentLanguage(), and does not save it.
		/// </summary>
		public bool Load()
		{
			if (_data != null)
			{
				_data.Unlocks.AchievementUnlocked 			-= OnAchievementUnlocked;
				_data.Destroy();
				_data 				= null;
			}

			_data				= _dataReader.Load(datafilename);
			bool returnValue 	= false;

			if (_data == null)
			{
				ZedLogger.Log("Can't load player data. Creating new one instead.", LoggerContext.General);
				_data 			= new PlayerData();
				_data.ChangeLangauge(Language.CurrentLanguage());
				_data.Unlocks.AchievementUnlocked 			+= OnAchievementUnlocked;
				returnValue 	= false;
			}
			else
			{
				_data.Unlocks.AchievementUnlocked 			+= OnAchievementUnlocked;
				returnValue 	= true;
			}

			// Both paths apply the profile's stored language.
			LocalisationManager.Instance.ChangeLanguage(_data.GetCurrentLanguage());

			return returnValue;
		}
		#endregion
		
		private void OnAchievementUnlocked()
		{
		}
	}
}
