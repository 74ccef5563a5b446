/*
 * Immutable description of one shop entry: whether it is a character, its name, id, price, and
 * in-app-purchase and for-sale flags. All are fixed at construction and read back through getters.
 */
namespace OBTARO.TowerBoxing.Data.GameData
{
	public class ShopItem
	{
		bool 			_isCharacter;
		string			_name;
		string			_id;
		int				_price;
		bool			_iap;
		bool			_forSale;
		
		/// <summary>
		/// No checks are made here, so a null name or id or a negative price is stored exactly as
		/// given.
		/// </summary>
		public ShopItem (bool isCharacter, string name, string id, int price, bool iap, bool forSale)
		{
			_isCharacter 	= isCharacter;
			_name 			= name;
			_id 			= id;
			_price 			= price;
			_iap			= iap;
			_forSale		= forSale;
		}

		public bool Character
		{
			get { return _isCharacter; }
		}
		
		public string Name
		{
			get { return _name; }
		}
		
		public string ID
		{
			get { return _id; }
		}
		
		public int Price
		{
			get { return _price; }
		}
		
		public bool IAP
		{
			get { return _iap; }
		}
		
		public bool ForSale
		{
			get { return _forSale; }
		}
	}
}
