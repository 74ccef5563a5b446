// The store through the game: the billing stand-in answers unpaid, and only a paid purchase grants the coin bag.
using System.Collections.Generic;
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
			EngineLoop.Step(1f / 60f);

			List<bool> answers = new List<bool>();
			System.Action<StoreItem, bool> listener = (item, paid) => answers.Add(paid);
			APIManager.Instance.Store.PurchaseProcessFinished += listener;
			try
			{
				APIManager.Instance.Store.PurchaseItem(StoreItemType.CoinsPack);
				Assert.Equal(new List<bool> { false }, answers);
				Assert.Equal(10, data.CoinsBalance);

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
	}
}
