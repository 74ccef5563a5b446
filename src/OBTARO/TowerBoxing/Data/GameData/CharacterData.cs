/*
 * Holds one character's serialized settings: identity, default and enabled flags, display name,
 * price, sprite animation, rate-me reward flag and purchase sound, each exposed through a
 * property.
 */
using UnityEngine;
using System;

namespace OBTARO.TowerBoxing.Data.GameData {
	[Serializable]
	public class CharacterData {
		[SerializeField] private string _id;
		[SerializeField] private bool _default;
		[SerializeField] private bool _enabled;
		[SerializeField] private string _nameString;
		[SerializeField] private int _price;
		[SerializeField] private tk2dSpriteAnimation _animation;	
		[SerializeField] private bool _rateMeReward;
		[SerializeField] private string _purchaseSound;

		/// <summary>
		/// These defaults apply to newly created entries; values serialized by Unity overwrite
		/// them.
		/// </summary>
		public CharacterData(){
			// Each new instance gets a fresh GUID with its hyphens stripped, leaving 32 hex
			// digits; ID has no setter, so only serialized data replaces it.
			_id = Guid.NewGuid().ToString().Replace("-", string.Empty);
			_nameString = "no name";
			_price = 0;
			_animation = null;
			_enabled = true;
			_rateMeReward = false;
			_default = false;
			_purchaseSound = string.Empty;
		}


		public string ID { get{ return _id; } }
		public bool Enabled { get{ return _enabled; } set{ _enabled = value; } }
		public bool Default { get{ return _default; } set{ _default = value; } }
		public string Name { get{ return _nameString; } set{ _nameString = value; } }
		public int Price { get{ return _price; } set{ _price = value; } }
		public tk2dSpriteAnimation Animation { get{ return _animation; } set{ _animation = value; } }
		public bool RateMeReward { get{ return _rateMeReward; } set{ _rateMeReward = value; } }
		public string PurchaseSound { get{ return _purchaseSound; } set{ _purchaseSound = value; } }
	}
}
