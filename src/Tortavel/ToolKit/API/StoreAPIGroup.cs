using System;
using System.Collections.Generic;

namespace Tortavel.ToolKit.API
{
	/// <summary>
	/// In-app purchases of the items APISettings.StoreItems lists.
	/// </summary>
	public class StoreAPIGroup : APIGroup<IStoreWrapperInterface>
	{
		public event Action<StoreItem, bool> PurchaseProcessFinished;

		public void PurchaseItem(StoreItemType type)
		{
			foreach (StoreItem item in Items)
			{
				if (item.Type != type) continue;
				foreach (IStoreWrapperInterface wrapper in Choose()) wrapper.PurchaseItem(item);
				return;
			}
			ZedLogger.Log("No store item of type " + type, LoggerContext.General);
		}

		public StoreItem GetItemWithID(string id)
		{
			foreach (StoreItem item in Items)
			{
				if (item.ID == id) return item;
			}
			return null;
		}

		private List<StoreItem> Items
		{
			get
			{
				List<StoreItem> items = new List<StoreItem>();
				foreach (KeyValuePair<StoreItemType, string> pair in SimpleSingleton<APISettings>.Instance.StoreItems)
				{
					items.Add(new StoreItem(pair.Value, pair.Key));
				}
				return items;
			}
		}

		#region Event Listeners
		/// <summary>
		/// The product list is asked for when the wrapper is chosen; a wrapper not yet enabled
		/// keeps it until billing is ready.
		/// </summary>
		protected override void AttachWrapper(IStoreWrapperInterface wrapper)
		{
			wrapper.PurchaseProcessFinished += OnPurchaseProcessFinished;
			wrapper.GetProductsListFromServer(Items);
		}

		protected override void DetachWrapper(IStoreWrapperInterface wrapper)
		{
			wrapper.PurchaseProcessFinished -= OnPurchaseProcessFinished;
		}

		private void OnPurchaseProcessFinished(StoreItem item, bool result)
		{
			if (PurchaseProcessFinished != null) PurchaseProcessFinished(item, result);
		}
		#endregion
	}
}
