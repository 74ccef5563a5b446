/*
 * Tracks a player's lifetime counters (best score, game overs, coins collected, characters
 * purchased and blocks destroyed per type) and turns them into achievement unlocks. Each Register
 * method updates one counter, compares it against fixed thresholds and passes an achievement ID
 * read from ScoreSettings to UnlockAchievement. UnlockAchievement acts only the first time it sees
 * an ID: it reports the ID to the score and analytics services, records it in _unlocks and raises
 * AchievementUnlocked. RestoreAchievements replays the recorded IDs to the score service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBTARO.TowerBoxing.Gameplay.Models;
using UnityEngine;
using Tortavel.ToolKit;
using Tortavel.ToolKit.API;
using OBTARO.TowerBoxing.Settings;

namespace OBTARO.TowerBoxing.Data.PlayerData
{
	public class UnlocksData
	{
		[SerializeThis]
		private int _bestScore;
		[SerializeThis]
		private int _gameOvers;
		[SerializeThis]
		private int _coins;
		[SerializeThis]
		private int _charactersPurchased;
		[SerializeThis]
		private List<string> _unlocks;
		[SerializeThis]
		private Dictionary<BlockType, int> _blocksDestroyed;

		/// <summary>
		/// Raised once per newly recorded ID and never for an ID already in _unlocks.
		/// </summary>
		public event System.Action AchievementUnlocked;

		public UnlocksData()
		{
			_bestScore = 0;
			_gameOvers = 0;
			_coins = 0;
			_charactersPurchased = 0;
			_unlocks = new List<string>();

			// Every BlockType passed to RegisterBlockDestruction must be seeded here, because that
			// method indexes the dictionary without checking and an unseeded type throws
			// KeyNotFoundException.
			_blocksDestroyed = new Dictionary<BlockType, int>();
			_blocksDestroyed.Add(BlockType.Generic, 0);
			_blocksDestroyed.Add(BlockType.Restaurant01, 0);
			_blocksDestroyed.Add(BlockType.Restaurant02, 0);
			_blocksDestroyed.Add(BlockType.Cabin, 0);
			_blocksDestroyed.Add(BlockType.Castle, 0);
			_blocksDestroyed.Add(BlockType.Gingerbread, 0);
			_blocksDestroyed.Add(BlockType.Appricot, 0);
			_blocksDestroyed.Add(BlockType.Goggle, 0);
			_blocksDestroyed.Add(BlockType.Pagoda, 0);
			_blocksDestroyed.Add(BlockType.Flappywings, 0);
			_blocksDestroyed.Add(BlockType.Penthouse, 0);
			_blocksDestroyed.Add(BlockType.Armored, 0);
		}

		public void Destroy()
		{
			_unlocks.Clear();
			_unlocks = null;
		}

		/// <summary>
		/// Re-sends each stored ID to the score service without logging analytics, changing the
		/// list or raising AchievementUnlocked.
		/// </summary>
		public void RestoreAchievements()
		{
			foreach (var achievement in _unlocks)
			{
				APIManager.Instance.Score.RestoreAchievement(achievement);
			}
		}

		public void RegisterBlockDestruction(BlockType type)
		{
			// Generic holds the total for all types. Destroying a Cabin adds one to Cabin and one
			// to Generic, while destroying a Generic block adds one to Generic only.
			_blocksDestroyed[type]++;

			if (type != BlockType.Generic)
			{
				_blocksDestroyed[BlockType.Generic]++;
			}

			// Every threshold is rechecked on each call, so once a count is reached
			// UnlockAchievement is called again every time and drops the repeat.
			if (_blocksDestroyed[BlockType.Generic] >= 9999)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementTotalDestruction);
			}

			// The two restaurant types share one threshold, so 4 of one plus 6 of the other
			// reaches 10.
			if (_blocksDestroyed[BlockType.Restaurant01] + _blocksDestroyed[BlockType.Restaurant02] >= 10)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementVegetarian);
			}

			if (_blocksDestroyed[BlockType.Cabin] >= 20)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementNatureBoy);
			}

			if (_blocksDestroyed[BlockType.Castle] >= 30)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementDamselinDistress);
			}

			if (_blocksDestroyed[BlockType.Gingerbread] >= 40)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementSweetTooth);
			}

			if (_blocksDestroyed[BlockType.Appricot] >= 50)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementiSmash);
			}

			if (_blocksDestroyed[BlockType.Goggle] >= 50)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementDestrucdroid);
			}

			if (_blocksDestroyed[BlockType.Pagoda] >= 60)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementHeretic);
			}

			if (_blocksDestroyed[BlockType.Flappywings] >= 70)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementNomoreBirdGames);
			}

			if (_blocksDestroyed[BlockType.Penthouse] >= 80)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementHighSociety);
			}

			if (_blocksDestroyed[BlockType.Armored] >= 90)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementTankBuster);
			}
		}

		public void RegisterScore(int score)
		{
			if (score > _bestScore)
			{
				_bestScore = score;
			}

			// Submits the best score, not the score passed in, and does so on every call.
			APIManager.Instance.Score.SubmitScore(_bestScore, ScoreSettings.Instance.LeaderboardBest);
		
			// The checks are independent, so a first score of 400 unlocks the three lower tiers in
			// one call.
			if (_bestScore >= 111)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementBeginner);
			}

			if (_bestScore >= 222)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementIntermediate);
			}

			if (_bestScore >= 333)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementPro);
			}

			if (_bestScore >= 999)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementGod);
			}
		}

		public void RegisterGameOver()
		{
			_gameOvers++;
		
			if (_gameOvers >= 100)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementKamikaze);
			}
		}

		public void RegisterCharacterPurchase()
		{
			_charactersPurchased++;
		
			if (_charactersPurchased >= 5)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementShopaholic);
			}
		}

		public void RegisterCoinCollection(int numberOfCoins)
		{
			// The threshold applies to the running total, so collecting 60 coins and then 40 coins
			// unlocks it on the second call.
			_coins += numberOfCoins;

			if (_coins >= 100)
			{
				UnlockAchievement(ScoreSettings.Instance.AchievementRockefeller);
			}
		}

		/// <summary>
		/// Has no counter and unlocks on the first call.
		/// </summary>
		public void RegisterDeathOnFirstObstacle()
		{
			UnlockAchievement(ScoreSettings.Instance.AchievementNoob);
		}

		private void UnlockAchievement(string achievement)
		{
			// The _unlocks list is the only record used to drop repeat unlocks, and it is searched
			// linearly.
			if (!_unlocks.Contains(achievement))
			{
				ZedLogger.Log("Unlocking achievement: " + achievement, LoggerContext.General);
				APIManager.Instance.Score.UnlockAchievement(achievement);
				APIManager.Instance.Analytics.LogUnlockAchievement(achievement);
				// The ID is recorded before the event fires, so a handler that leads back to this
				// achievement finds it already unlocked.
				_unlocks.Add(achievement);
			
				if (AchievementUnlocked != null)
				{
					AchievementUnlocked();
				}
			}
			else
			{
				ZedLogger.Log("Achievement is already unlocked: " + achievement, LoggerContext.General);
			}
		}
	}
}
