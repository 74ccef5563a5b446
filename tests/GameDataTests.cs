// Rules of the game data: the shop's order and the lookups of characters and shop items.
using System.Collections.Generic;
using OBTARO.TowerBoxing.Data.GameData;
using UnityEngine;
using Xunit;

namespace TowerBoxingTests
{
	public class GameDataTests
	{
		/// <summary>
		/// Runs EngineLoop.Clear before making the GameDataMonoDB, so each call starts a new
		/// database; characters are appended in the order given.
		/// </summary>
		private static List<CharacterData> Database(params CharacterData[] characters)
		{
			EngineLoop.Clear();
			GameDataMonoDB db = new GameObject("GameDataMonoDB").AddComponent<GameDataMonoDB>();
			db.Characters.AddRange(characters);
			return db.Characters;
		}

		[Fact]
		public void ShopListsTheCoinBagThenEnabledCharactersThenComingSoon()
		{
			CharacterData a = new CharacterData { Default = true }, off = new CharacterData { Enabled = false };
			CharacterData b = new CharacterData { Price = 50 };
			Database(a, off, b);
			List<string> ids = new List<string>();
			foreach (ShopItem item in new GameDataManager().ShopItems)
				ids.Add(item.ID);

			// Expected order: coin bag, then enabled characters in database order with off left
			// out, then the coming-soon entry.
			Assert.Equal(new List<string> { "char_iap_goldbag", a.ID, b.ID, "char_coming_soon" }, ids);
			GameDataManager data = new GameDataManager();
			Assert.True(data.ShopItems[0].IAP);
			Assert.Equal(GameplaySettings.CoinsBag, data.ShopItems[0].Price);
			// Index 2 is b, since the coin bag is 0 and a is 1, so b's price of 50 must carry
			// over.
			Assert.True(data.ShopItems[2].Character);
			Assert.Equal(50, data.ShopItems[2].Price);
			Assert.False(data.ShopItems[3].ForSale);
		}

		[Fact]
		public void LookupsSkipDisabledCharactersAndTheLastMarkedOneWins()
		{
			CharacterData first = new CharacterData { Default = true }, reward = new CharacterData { RateMeReward = true };
			CharacterData last = new CharacterData { Default = true };
			CharacterData off = new CharacterData { Enabled = false, Default = true, RateMeReward = true };
			// first and last are both marked Default and last comes later, so it must win; off is
			// marked everything but disabled, so no lookup may return it.
			Database(first, reward, last, off);
			GameDataManager data = new GameDataManager();

			Assert.Equal(last.ID, data.DefaultSkinID);
			Assert.Same(last, data.GetDefaultCharacter());
			Assert.Same(reward, data.GetRewardCharacter());
			Assert.True(data.HasCharacter(first.ID));
			Assert.False(data.HasCharacter(off.ID));
			Assert.Null(data.GetCharacterWithID(off.ID));
			Assert.Null(data.GetShopItemWithID(off.ID));
			// Four characters were given and the disabled one is dropped, which leaves three.
			Assert.Equal(3, data.Characters.Count);

			// A new database whose only character carries no marks, so the default and reward
			// lookups must now give null.
			Database(new CharacterData());
			data = new GameDataManager();
			Assert.Null(data.DefaultSkinID);
			Assert.Null(data.GetDefaultCharacter());
			Assert.Null(data.GetRewardCharacter());
		}
	}
}
