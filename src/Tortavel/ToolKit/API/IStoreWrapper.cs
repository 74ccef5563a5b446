/*
 * Store enums and a purchase contract for buying items, restoring purchases and requesting a
 * product list, with events for purchase start, purchase finish with a bool, and receipt of the
 * list.
 */
using System;
using System.Collections.Generic;

namespace Tortavel.ToolKit.API
{
	public enum MultipleAPIUseMode
	{
		OnlyFirst, Cycle, All, Select, None
	}

	public enum StoreItemType
	{
		CoinsPack, RemoveAds, None
	}

	public interface IStoreWrapperInterface
	{
		event Action<StoreItem> PurchaseProcessStarted;

		event Action<StoreItem, bool> PurchaseProcessFinished;

		event Action ProductsListReceivedFromServer;

		void PurchaseItem(StoreItem item);

		void RestorePurchases();

		void GetProductsListFromServer(List<StoreItem> products);
	}

}
