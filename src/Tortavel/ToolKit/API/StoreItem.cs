namespace Tortavel.ToolKit.API
{
	/// <summary>
	/// A product of the store: its product id and what it stands for in the game.
	/// </summary>
	public class StoreItem
	{
		public StoreItem(string id, StoreItemType type)
		{
			ID = id;
			Type = type;
		}

		public string ID { get; private set; }
		public StoreItemType Type { get; private set; }

		public override string ToString()
		{
			return Type + " (" + ID + ")";
		}
	}
}
