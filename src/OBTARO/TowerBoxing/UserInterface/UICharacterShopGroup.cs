/*
 * Runs a paged character shop over GameDataManager.ShopItems. Show opens on the player's current
 * skin and subscribes to swipes, and Hide unsubscribes. DisplayCharacter refreshes the labels,
 * icons and buttons for one item and records _index and _purchased. OnBuyButtonClick relies on
 * those two fields to wear an owned skin, start the coin-pack IAP, or spend coins. The Preview and
 * Change events let listeners show the selected skin.
 */
using UnityEngine;
using System;

using Tortavel.ToolKit;
using Tortavel.ToolKit.UserInterface;
using Tortavel.ToolKit.API;
using OBTARO.TowerBoxing.Data;
using OBTARO.TowerBoxing.Data.GameData;
using OBTARO.TowerBoxing.Data.PlayerData;
using OBTARO.TowerBoxing.Localisation;

namespace OBTARO.TowerBoxing.UserInterface
{
	public class UICharacterShopGroup : UIElementsGroup
	{
		//  --------------------------------------------------
		//  Events
		//  --------------------------------------------------
		#region Events
		public event Action Close;
		public event Action<string> PreviewCharacterSkin;
		public event Action<string> ChangeCharacterSkin;
		#endregion  //  Events


		//  --------------------------------------------------
		//  UI
		//  --------------------------------------------------
		#region UI
		public override float Show()
		{
			float ret = base.Show();

			// Stays 0 when the current skin is not in the list, so the shop then opens on the
			// first item.
			int index = 0;
			for (int i=0; i<SimpleSingleton<GameDataManager>.Instance.ShopItems.Count; ++i)
			{
				if (SimpleSingleton<GameDataManager>.Instance.ShopItems[i].ID == SimpleSingleton<PlayerDataManager>.Instance.CurrentSkin)
				{
					index = i;
					break;
				}
			}

			// Paired with the removal in Hide, so swipes page only while the shop is shown.
			EasyTouch.On_SwipeEnd += OnSwipe;

			// DisplayCharacter indexes ShopItems directly, so the list needs at least one item
			// here.
			DisplayCharacter(index);

			return ret;
		}

		public override float Hide()
		{
			float ret = base.Hide();

			EasyTouch.On_SwipeEnd -= OnSwipe;

			return ret;
		}
		#endregion


		void DisplayCharacter(int index)
		{
			ShopItem shopItem = SimpleSingleton<GameDataManager>.Instance.ShopItems[index];

			// An item counts as purchased if the player owns it or it is not for sale. Example:
			// price 500, balance 300, for sale and not owned gives _purchased false and
			// coinsEnough false, so the buy button is disabled.
			_purchased = SimpleSingleton<PlayerDataManager>.Instance.IsSkinPurchased(shopItem.ID) || !shopItem.ForSale;
			bool coinsEnough = SimpleSingleton<PlayerDataManager>.Instance.CoinsBalance >= shopItem.Price;
			if (_purchased)
				coinsEnough = true;
			if (!shopItem.ForSale)
				coinsEnough = false;

			// IAP items are never treated as owned and are always buyable, so their button starts
			// a coins-pack purchase.
			if (shopItem.IAP)
			{
				_purchased = false;
				coinsEnough = true;
			}

			// When status is true, the price and coin icon are hidden and the body shrinks from 38
			// to 25.
			bool status = _purchased || shopItem.IAP;

			// The localized name is used as a format string, with Price as {0}.
			_characterName.text = string.Format(SimpleSingleton<LocalisationManager>.Instance.Get(shopItem.Name, LocalisationPages.Characters), shopItem.Price);
			_characterPrice.text = status ? string.Empty : shopItem.Price.ToString();
			_coinsIcon.enabled = !status;
			_popupBody.height = status ? 25 : 38;
			_iconBuy.enabled = !_purchased;
			_iconUse.enabled = _purchased;

			if (PreviewCharacterSkin != null)
				PreviewCharacterSkin(shopItem.ID);

			// Must be set before the arrow buttons below, which read _index.
			_index = index;

			_buttonBuy.isEnabled = coinsEnough;
			// Icons copy the button sprite's colour after UpdateColor, so they dim together with
			// the button.
			_buttonBuy.UpdateColor(true);
			_iconBuy.color = _buttonBuy.GetComponent<UISprite>().color;
			_iconUse.color = _buttonBuy.GetComponent<UISprite>().color;

			_buttonLeft.isEnabled = _index>0;
			_buttonLeft.UpdateColor(true);
			_buttonLeftIcon.color = _buttonLeft.GetComponent<UISprite>().color;

			// Example: with 5 items, index 4 disables the right arrow.
			_buttonRight.isEnabled = _index<SimpleSingleton<GameDataManager>.Instance.ShopItems.Count-1;
			_buttonRight.UpdateColor(true);
			_buttonRightIcon.color = _buttonRight.GetComponent<UISprite>().color;
		}

		public void OnPreviousPageButtonClick()
		{
			// Repeats the button bounds check, so swipes cannot page out of range.
			if (_index>0)
				DisplayCharacter(_index-1);
		}

		public void OnNextPageButtonClick()
		{
			if (_index<SimpleSingleton<GameDataManager>.Instance.ShopItems.Count-1)
				DisplayCharacter(_index+1);
		}

		public void OnBuyButtonClick()
		{
			// Reads _index and _purchased as left by the last DisplayCharacter.
			ShopItem shopItem = SimpleSingleton<GameDataManager>.Instance.ShopItems[_index];

			if (_purchased)
			{
				SimpleSingleton<Tortavel.ToolKit.API.APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.Shop, AnalyticsData.Buttons.Select);
				SimpleSingleton<Tortavel.ToolKit.API.APIManager>.Instance.Analytics.LogCustomEvent(AnalyticsData.CustomEvents.SelectCharacter, "character", shopItem.Name);

				// Owned item: raises the change event, wears and saves the skin, then raises Close
				// without calling Hide.
				if (ChangeCharacterSkin != null)
					ChangeCharacterSkin(shopItem.ID);

				SimpleSingleton<PlayerDataManager>.Instance.WearSkin(shopItem.ID);
				SimpleSingleton<PlayerDataManager>.Instance.Save();

				if (Close != null)
					Close();
			}
			else
			{
				if (shopItem.IAP)
				{
					SimpleSingleton<Tortavel.ToolKit.API.APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.Shop, AnalyticsData.Buttons.Buy);
					SimpleSingleton<Tortavel.ToolKit.API.APIManager>.Instance.Analytics.LogCustomEvent(AnalyticsData.CustomEvents.StartCoinsPurchase, "coins_amount", shopItem.Price.ToString());

					// Only starts the store purchase. Nothing here changes _purchased or refreshes
					// the display.
					SimpleSingleton<Tortavel.ToolKit.API.APIManager>.Instance.Store.PurchaseItem(StoreItemType.CoinsPack);
				}
				else
				{
					// If UseCoins returns false, nothing is logged, saved or redisplayed.
					if (SimpleSingleton<PlayerDataManager>.Instance.UseCoins(shopItem.Price))
					{
						SimpleSingleton<Tortavel.ToolKit.API.APIManager>.Instance.Analytics.LogButton(AnalyticsData.Screens.Shop, AnalyticsData.Buttons.Buy);
						SimpleSingleton<Tortavel.ToolKit.API.APIManager>.Instance.Analytics.LogCustomEvent(AnalyticsData.CustomEvents.PurchaseCharacter, "character", shopItem.Name);

						_purchased = true;

						SimpleSingleton<PlayerDataManager>.Instance.AddSkin(shopItem.ID);
						SimpleSingleton<PlayerDataManager>.Instance.WearSkin (shopItem.ID);
						SimpleSingleton<PlayerDataManager>.Instance.Save();

						CharacterData character = SimpleSingleton<GameDataManager>.Instance.GetCharacterWithID(shopItem.ID);
						if (character != null)
							MasterAudio.PlaySound(character.PurchaseSound);

						// Redisplays so the button switches to the use icon, then raises
						// ChangeCharacterSkin.
						DisplayCharacter(_index);

						if (ChangeCharacterSkin != null)
							ChangeCharacterSkin(shopItem.ID);
					}
				}
			}
		}

		void OnSwipe(Gesture gesture)
		{
			// Example: a swipe of 250 with a multiplier of 2 gives 125, which passes the 100
			// threshold. A leftward swipe (negative x) goes to the next item.
			float length = gesture.swipeLength / MonoSingleton<AdjustCamera>.instance.DensityMultiplier;
			if (length > 100f)
			{
				if (gesture.swipeVector.x < 0f)
				{
					OnNextPageButtonClick ();
				}
				else
				{
					OnPreviousPageButtonClick ();
				}
			}
		}

		[SerializeField]	private UILabel _characterName;
		[SerializeField]	private UILabel _characterPrice;
		[SerializeField]	private UILabel _buyButtonLabel;
		[SerializeField]	private UISprite _iconBuy;
		[SerializeField]	private UISprite _iconUse;
		[SerializeField]	private UISprite _popupBody;

		[SerializeField]	private UISprite _coinsIcon;

		[SerializeField]	private UIButton _buttonBuy;
		[SerializeField]	private UIButton _buttonLeft;
		[SerializeField]	private UIButton _buttonRight;

		[SerializeField]	private UISprite _buttonLeftIcon;
		[SerializeField]	private UISprite _buttonRightIcon;

		/// <summary>
		/// State shared between DisplayCharacter and OnBuyButtonClick.
		/// </summary>
		private int _index;
		private bool _purchased;
	}
}
