// The services through the game: the billing stand-in answers unpaid, and only a paid purchase grants the coin bag;
// adverts take turns between the networks that GlobalSettings chose.
using System;
using System.Collections.Generic;
using System.IO;
using OBTARO.TowerBoxing;
using OBTARO.TowerBoxing.Data.PlayerData;
using OBTARO.TowerBoxing.Gameplay.Controllers;
using OBTARO.TowerBoxing.Settings;
using Tortavel.ToolKit.API;
using UnityEngine;
using Xunit;

namespace TowerBoxingTests
{
	public class ServiceTests
	{
		[Fact]
		public void CoinPackIsGrantedOnlyWhenTheStoreIsPaid()
		{
			PlayerDataManager data = Profiles.Fresh();
			GlobalSettings.Instance.Init();
			// The game's controller in a scene of blank placeholders (buttons with their collider and sprite).
			GameObject game = new GameObject("Game");
			game.AddComponent<AdjustCamera>();
			game.AddComponent<GameplayController>();
			SceneLoader.FillReferences(game);
			foreach (UIButton button in game.GetComponentsInChildren<UIButton>(true))
			{
				button.gameObject.AddComponent<BoxCollider2D>();
				button.gameObject.AddComponent<UISprite>();
			}
			// One step of 1/60 s runs the scene once before any purchase is made.
			EngineLoop.Step(1f / 60f);

			List<bool> answers = new List<bool>();
			// Only the paid flag of each finished purchase is recorded, in order.
			Action<StoreItem, bool> listener = (item, paid) => answers.Add(paid);
			APIManager.Instance.Store.PurchaseProcessFinished += listener;
			try
			{
				// Unpaid, the purchase finishes with false and the balance stays at the starting
				// 10.
				APIManager.Instance.Store.PurchaseItem(StoreItemType.CoinsPack);
				Assert.Equal(new List<bool> { false }, answers);
				Assert.Equal(10, data.CoinsBalance);

				// IAP.Paid is static, so it is reset in finally. The paid purchase adds
				// GameplaySettings.CoinsBag, and Load shows the new balance was written to the
				// save.
				IAP.Paid = true;
				APIManager.Instance.Store.PurchaseItem(StoreItemType.CoinsPack);
				Assert.Equal(new List<bool> { false, true }, answers);
				Assert.Equal(10 + GameplaySettings.CoinsBag, data.CoinsBalance);
				Assert.True(data.Load());
				Assert.Equal(10 + GameplaySettings.CoinsBag, data.CoinsBalance);
			}
			finally
			{
				IAP.Paid = false;
				APIManager.Instance.Store.PurchaseProcessFinished -= listener;
				EngineLoop.Clear();
			}
		}

		[Fact]
		public void AdvertsTakeTurnsBetweenTheNetworksAndEachOpensBeforeItCloses()
		{
			EngineLoop.Clear();
			GlobalSettings.Instance.Init();
			List<string> events = new List<string>();
			Action opened = () => events.Add("open"), closed = () => events.Add("close");
			APIManager.Instance.InterstitialsAds.InterstitialOpened += opened;
			APIManager.Instance.InterstitialsAds.InterstitialClosed += closed;
			// Console output is captured to see which network served each advert, and the original
			// writer is put back in finally.
			TextWriter console = Console.Out;
			StringWriter shown = new StringWriter();
			Console.SetOut(shown);
			try
			{
				// Two calls in a row, then 180 steps of 1/60 s (three seconds of engine time) for
				// both adverts to close. The expected open, open, close, close order means the
				// second opens before the first closes.
				APIManager.Instance.InterstitialsAds.ShowBetweenLevelAd();
				APIManager.Instance.InterstitialsAds.ShowBetweenLevelAd();
				for (int i = 0; i < 180; i++)
					EngineLoop.Step(1f / 60f);
			}
			finally
			{
				Console.SetOut(console);
				APIManager.Instance.InterstitialsAds.InterstitialOpened -= opened;
				APIManager.Instance.InterstitialsAds.InterstitialClosed -= closed;
				EngineLoop.Clear();
			}
			Assert.Equal(new List<string> { "open", "open", "close", "close" }, events);
			// One line per network shows the two calls went to different networks in turn.
			Assert.Contains("[ad] Upsight: postlevel_intersticial", shown.ToString());
			Assert.Contains("[ad] Chartboost: postlevel_intersticial", shown.ToString());
		}
	}
}
