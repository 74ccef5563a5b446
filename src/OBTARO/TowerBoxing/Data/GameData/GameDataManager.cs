/*
 * Builds the game's character and shop lists once, at construction, from the character entries in
 * GameDataMonoDB, skipping disabled ones, and offers linear lookups over them. The shop list
 * always starts with the coin-bag item, then has one item per enabled character in database order,
 * and ends with a coming-soon item. Lookups by ID return null when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;
using Tortavel.ToolKit;

namespace OBTARO.TowerBoxing.Data.GameData {
	public class GameDataManager : SimpleSingleton<GameDataManager> {
		private List<CharacterData> _characters;
		private List<ShopItem> _shopItems;
		private string _defaultCharacterID;
		private string _rewardCharacterID;

		public GameDataManager() {Initialize();}
		private void Initialize(){
			_shopItems = new List<ShopItem>();
			_shopItems.Add(new ShopItem(false, "LABEL_BUY_COINS", "char_iap_goldbag", GameplaySettings.CoinsBag, true, true));
			_characters = new List<CharacterData>();
			foreach(CharacterData c in MonoSingleton<GameDataMonoDB>.instance.Characters){
				if (c.Enabled) {
					// If several enabled entries are flagged default or reward, the last one in
					// database order wins; if none is, the ID stays null and the matching getter
					// returns null.
					if (c.Default) _defaultCharacterID = c.ID;
					if (c.RateMeReward) _rewardCharacterID = c.ID;
					_characters.Add(c);
					_shopItems.Add(new ShopItem(true, c.Name, c.ID, c.Price, false, true));
				}
			}
			_shopItems.Add(new ShopItem(false, "LABEL_COMING_SOON", "char_coming_soon", 0, false, false));
		}	

		
		public List<CharacterData> Characters { get{ return _characters; } }
		public List<ShopItem> ShopItems{ get{ return _shopItems; } }

		public bool HasCharacter(string id){
			foreach(CharacterData c in Characters){
				if(c.ID.Equals(id)) return true;
			}
			return false;
		}

		public string DefaultSkinID { get{ return _defaultCharacterID; } }

		public CharacterData GetDefaultCharacter(){ return GetCharacterWithID(DefaultSkinID); }
		public CharacterData GetRewardCharacter(){ return GetCharacterWithID(_rewardCharacterID); }
		public CharacterData GetCharacterWithID(string id){
			foreach(CharacterData c in _characters){
				if(c.ID.Equals(id)) return c;
			}
			return null;
		}

		public ShopItem GetShopItemWithID(string id){
			foreach(ShopItem c in _shopItems){
				if(c.ID.Equals(id)) return c;
			}
			return null;
		}
	}
}
