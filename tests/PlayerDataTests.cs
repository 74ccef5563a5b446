// Rules of the player's data: wallet, unlocks, rate-me prompt, the save file and the language cycle.
using System;
using System.IO;
using OBTARO.TowerBoxing.Data.GameData;
using OBTARO.TowerBoxing.Data.PlayerData;
using OBTARO.TowerBoxing.Gameplay.Models;
using OBTARO.TowerBoxing.UserInterface;
using Tortavel.ToolKit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TowerBoxingTests
{
	/// <summary>
	/// Every test that needs a PlayerDataManager goes through this helper. It rewrites static state
	/// (the engine loop and Application.persistentDataPath), so the assembly attribute above keeps
	/// tests running one at a time.
	/// </summary>
	public static class Profiles
	{
		// An empty scene holding the game data a profile reads (a default and a reward character), and a new
		// profile in a new save folder.
		public static PlayerDataManager Fresh()
		{
			EngineLoop.Clear();
			GameDataMonoDB db = new GameObject("GameDataMonoDB").AddComponent<GameDataMonoDB>();
			db.Characters.Add(new CharacterData { Default = true });
			db.Characters.Add(new CharacterData { RateMeReward = true });
			// A GUID folder under the temp path, formatted "N" as 32 hex digits, gives each call
			// its own save folder, so Load never picks up a file written by an earlier test.
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "towerboxing-tests", Guid.NewGuid().ToString("N"));
			// Load must follow the path change because it reads from persistentDataPath. With no
			// file there, the tests below expect a starting profile of 10 coins wearing the
			// default skin.
			PlayerDataManager.Instance.Load();
			return PlayerDataManager.Instance;
		}
	}

	public class PlayerDataTests
	{
		[Fact]
		public void WalletSpendsOnlyWhatItHasAndReportsANegativeSumAsZero()
		{
			PlayerDataWallet wallet = new PlayerDataWallet(5);
			Assert.False(wallet.UseCoins(6));
			Assert.Equal(5, wallet.Balance);
			Assert.True(wallet.UseCoins(5));
			Assert.Equal(0, wallet.Balance);

			// Trace: 0 + 5 - 8 leaves a stored sum of -3, which Balance reports as 0. Adding 10
			// then gives 7 rather than 10.
			wallet.AddCoins(5);
			wallet.AddCoins(-8);
			Assert.Equal(0, wallet.Balance);
			wallet.AddCoins(10);
			Assert.Equal(7, wallet.Balance); // the sum itself is kept
		}

		[Fact]
		public void ScoreThresholdsAreInclusiveNotExclusiveAndUnlockOnce()
		{
			UnlocksData unlocks = new UnlocksData();
			int raised = 0;
			unlocks.AchievementUnlocked += () => raised++;

			// 110 raises nothing and 111 raises one, so the first threshold is 111 and reaching it
			// exactly is enough.
			unlocks.RegisterScore(110);
			Assert.Equal(0, raised);
			unlocks.RegisterScore(111);
			Assert.Equal(1, raised);
			// The jump to 400 raises two at once, so two thresholds lie between 112 and 400 and
			// one call can unlock several.
			unlocks.RegisterScore(400);
			Assert.Equal(3, raised);
			// Lower or repeated scores raise nothing more, because each achievement fires once.
			unlocks.RegisterScore(300);
			unlocks.RegisterScore(400);
			Assert.Equal(3, raised);
			unlocks.RegisterScore(999);
			Assert.Equal(4, raised);
		}

		[Fact]
		public void CountersAccumulateAndEveryBlockCountsTowardsTheTotal()
		{
			ZedLogger.Instance.DisableDevelopmentMode();
			UnlocksData unlocks = new UnlocksData();
			int raised = 0;
			unlocks.AchievementUnlocked += () => raised++;

			// Six of one restaurant and three of the other give 9, one short. Mixing the two types
			// is what shows they count together.
			for (int i = 0; i < 6; i++)
				unlocks.RegisterBlockDestruction(BlockType.Restaurant01);
			for (int i = 0; i < 3; i++)
				unlocks.RegisterBlockDestruction(BlockType.Restaurant02);
			Assert.Equal(0, raised);
			unlocks.RegisterBlockDestruction(BlockType.Restaurant02);
			Assert.Equal(1, raised); // both restaurants share one threshold of 10

			// Generic blocks count only toward the total: 10 restaurant blocks plus 9988 generic
			// is 9998, one below that threshold.
			for (int i = 0; i < 9988; i++)
				unlocks.RegisterBlockDestruction(BlockType.Generic);
			Assert.Equal(1, raised);
			unlocks.RegisterBlockDestruction(BlockType.Generic);
			Assert.Equal(2, raised); // 10 special + 9989 generic reach 9999

			// 60 is below the coin threshold, and one achievement has fired after 60 + 40 + 1 =
			// 101, so amounts accumulate across calls.
			unlocks.RegisterCoinCollection(60);
			Assert.Equal(2, raised);
			unlocks.RegisterCoinCollection(40);
			unlocks.RegisterCoinCollection(1);
			Assert.Equal(3, raised);
		}

		[Fact]
		public void RateMePromptWaitsForSevenEventsAndADayAfterBeingShown()
		{
			Profiles.Fresh();
			RateMeController rate = RateMeController.Instance;
			// Both delays are set explicitly, so the test does not depend on the controller's
			// defaults.
			rate.SetEventsDelay(7);
			rate.SetDisplayDelay(TimeSpan.FromDays(1));

			for (int i = 0; i < 6; i++)
				rate.RegisterEvent();
			Assert.False(rate.ShouldDisplayPopup());
			rate.RegisterEvent();
			Assert.True(rate.ShouldDisplayPopup());
			Assert.False(rate.PopupWasDisplayed());

			// Showing the popup resets the event counter to 0 and starts the one-day wait, so
			// seven new events on the same day are not enough.
			rate.DisplayPopup();
			Assert.True(rate.PopupWasDisplayed());
			Assert.Equal(0, PlayerDataManager.Instance.GetRateMeEventsCounter());
			for (int i = 0; i < 7; i++)
				rate.RegisterEvent();
			Assert.False(rate.ShouldDisplayPopup());
		}

		[Fact]
		public void HighScoreSkipsTheCountButNotTheDelayAndRatingStopsThePrompt()
		{
			Profiles.Fresh();
			RateMeController rate = RateMeController.Instance;
			rate.SetEventsDelay(7);
			rate.SetDisplayDelay(TimeSpan.FromDays(1));

			// On a fresh profile with no events, the result flips between scores 99 and 100.
			Assert.False(rate.PopupWasDisplayedLongTimeAgo(99));
			Assert.True(rate.PopupWasDisplayedLongTimeAgo(100));

			for (int i = 0; i < 7; i++)
				rate.RegisterEvent();
			// Rate clears DisplayRateMePopup, so seven events no longer make the popup due.
			rate.Rate();
			Assert.False(rate.ShouldDisplayPopup());
			Assert.False(PlayerDataManager.Instance.DisplayRateMePopup);
			Assert.True(rate.PopupWasDisplayedLongTimeAgo(100)); // ignores the disable flag

			// Displaying again restarts the one-day wait, so even a score of 100 now gives false:
			// the score skips the event count but not the delay.
			rate.DisplayPopup();
			Assert.False(rate.PopupWasDisplayedLongTimeAgo(100));
		}

		[Fact]
		public void ProfileSurvivesSaveAndLoad()
		{
			PlayerDataManager data = Profiles.Fresh();
			// The default skin comes from the GameDataMonoDB built in Fresh and is owned from the
			// start.
			Assert.Equal(10, data.CoinsBalance);
			string hero = data.CurrentSkin;
			Assert.Equal(GameDataManager.Instance.DefaultSkinID, hero);
			Assert.True(data.IsSkinPurchased(hero));

			data.AddSkin("ninja");
			data.WearSkin("ghost"); // not owned: ignored
			Assert.Equal(hero, data.CurrentSkin);
			data.WearSkin("ninja");
			// Best score keeps the maximum (50) while total score sums (50 + 30 = 80). Coins go
			// from 10, through a refused spend of 11, to 10 - 4 = 6.
			data.RegisterNewScore(50);
			data.RegisterNewScore(30);
			Assert.False(data.UseCoins(11));
			Assert.True(data.UseCoins(4));
			data.SetSoundMute(true);

			// No save call is made, so each change above is expected to reach the file on its own.
			// Load returns true when the file is found and read.
			Assert.True(data.Load());
			Assert.Equal(6, data.CoinsBalance);
			Assert.Equal("ninja", data.CurrentSkin);
			Assert.True(data.IsSkinPurchased(hero));
			Assert.Equal(50, data.BestScore);
			Assert.Equal(80, data.TotalScore);
			Assert.True(data.SoundMute);
			Assert.False(data.MusicMute);
		}

		/// <summary>
		/// The two broken cases are no save file at all and a file whose JSON is cut off midway.
		/// </summary>
		[Theory]
		[InlineData(null)]
		[InlineData("{\"_bestScore\": 12, \"_wallet\": ")]
		public void MissingOrDamagedSaveGivesAFreshProfile(string content)
		{
			PlayerDataManager data = Profiles.Fresh();
			data.AddCoins(5);
			// The truncated text overwrites the save file under its fixed name. The null case
			// points the path at an empty subfolder, so no file is found.
			if (content != null)
				File.WriteAllText(Path.Combine(Application.persistentDataPath, "tb_data_006.sav"), content);
			else
				Application.persistentDataPath = Path.Combine(Application.persistentDataPath, "elsewhere");

			// A failed load resets the profile: the 5 added coins are gone and the balance is back
			// to the starting 10.
			Assert.False(data.Load());
			Assert.Equal(10, data.CoinsBalance);
			Assert.Equal(0, data.BestScore);
		}

		/// <summary>
		/// EN moves on to DE, and PT, last in the cycle, wraps round to EN.
		/// </summary>
		[Theory]
		[InlineData(LanguageCode.EN, LanguageCode.DE)]
		[InlineData(LanguageCode.PT, LanguageCode.EN)]
		public void LanguageCycleMovesOnWrapsAndIsSaved(LanguageCode from, LanguageCode to)
		{
			PlayerDataManager data = Profiles.Fresh();
			LanguageCode before = Language.CurrentLanguage();
			try
			{
				data.ChangeLanguage(from);
				data.CycleLanguages();
				Assert.Equal(to, Language.CurrentLanguage());

				// Switching back by hand before Load shows that the cycled language is restored
				// from the save, not kept from the current setting.
				Language.SwitchLanguage(from);
				Assert.True(data.Load());
				Assert.Equal(to, Language.CurrentLanguage());
			}
			finally
			{
				// The language is global, so it is restored even when an assertion fails.
				Language.SwitchLanguage(before);
			}
		}
	}
}
