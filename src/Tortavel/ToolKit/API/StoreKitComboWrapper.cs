/*
 * Drives in-app purchases through the IAP plugin behind the store-wrapper interface, staying
 * disabled until Google billing reports support or a product list arrives. While disabled,
 * purchases and restores are ignored and a product-list request is only remembered;
 * OnBillingSupportedEvent enables the wrapper and replays it. A received product list raises
 * ProductsListReceivedFromServer and SendInitializedEvent, then consumes any purchases the plugin
 * already reports and announces them as finished. One purchase is tracked at a time, and its
 * completion callback reports success or failure for that item.
 */
#define DEVELOPMENT
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Tortavel.ToolKit.API {
    public class StoreKitComboWrapper : APIWrapper<StoreKitComboWrapper>, IStoreWrapperInterface
    {
		#region EVENTS
		public event Action<StoreItem> PurchaseProcessStarted;
		public event Action<StoreItem, bool> PurchaseProcessFinished;
		public event System.Action ProductsListReceivedFromServer;
		#endregion


		#region CLASS METHODS
		public StoreKitComboWrapper() {}

		/// <summary>
		/// purchaseCompleted reports whatever item this holds and then clears it, so it tracks only
		/// the latest PurchaseItem call.
		/// </summary>
		private StoreItem _itemToPurchase = null;
		private bool _enabled = false;
		private List<StoreItem> _productsRequestCache = null; 
		#endregion


		#region INIT
		protected override void Setup() {
			ZedLogger.Log("Init StoreKitComboWrapper: "+ SimpleSingleton<APISettings>.Instance.StorePublicKey, LoggerContext.General);
			IAP.init(SimpleSingleton<APISettings>.Instance.StorePublicKey);
		}
		#endregion
		
		
		#region PURCHASING
		public void PurchaseItem(StoreItem item) {
			// Returns without raising any event while disabled.
			if (!Enabled) return;

			_itemToPurchase = item;
			if (PurchaseProcessStarted != null) PurchaseProcessStarted(_itemToPurchase);
			IAP.purchaseConsumableProduct(item.ID, purchaseCompleted);
		}

		public void RestorePurchases() {
			if (!Enabled) return;
			IAP.restoreCompletedTransactions(restorePurchase);
		}

		public void GetProductsListFromServer(List<StoreItem> products) {
			if (Enabled) {
				string[] productIdentifiers = new string[products.Count];
				for (int i=0; i<products.Count; ++i) {
					productIdentifiers[i] = products[i].ID;
				}
				IAP.requestProductData(productIdentifiers, productIdentifiers, productListReceivedEvent);
			} else {
				// Each call while disabled replaces the remembered list rather than adding to it.
				_productsRequestCache = products;
				ZedLogger.Log("GetProductsListFromServer on android: " + _productsRequestCache, LoggerContext.General);
			}
		}
        #endregion


		#region EVENT LISTENERS
		protected override void CreateEventListeners(){
			GoogleIABManager.billingSupportedEvent += OnBillingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += OnBillingNotSupportedEvent;
		}

		protected override void RemoveEventListeners(){
			GoogleIABManager.billingSupportedEvent -= OnBillingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent -= OnBillingNotSupportedEvent;
		}

		private void productListReceivedEvent(List<IAPProduct> productList) {
			// A null list neither raises events nor enables the wrapper, but the earlier purchases
			// below are still checked.
			if (productList != null) {
				ZedLogger.Log("productListReceivedEvent. total products received: " + productList.Count, LoggerContext.General);
				foreach (IAPProduct product in productList) {
					ZedLogger.Log(product.ToString() + "\n", LoggerContext.General);
				}

				SendProductsListReceivedEvent();
				Enable();
			}


			//check for previous purchases that we might have missed
			if (IAP.androidPurchasedItems != null && IAP.androidPurchasedItems.Count > 0) {
				foreach (var purchase in IAP.androidPurchasedItems) {
					ZedLogger.Log("Previous android purchase: " + purchase.productId, LoggerContext.General);
					// Each earlier purchase is consumed first; it is reported as a successful
					// finish only if the store knows its ID.
					GoogleIAB.consumeProduct(purchase.productId);

					//provide to player purchased item
					StoreItem item = SimpleSingleton<APIManager>.Instance.Store.GetItemWithID(purchase.productId);
					if (item != null) SendPurchaseProcessFinishedEvent(item, true);
				}
			}
		}
		
		private void restorePurchase(string purchase) {
			ZedLogger.Log("restorePurchase: " + purchase, LoggerContext.General);
		}


		private void purchaseCompleted(bool result, string product) {
			ZedLogger.Log("purchaseCompleted for product \"" + product + "\": " + result, LoggerContext.General);
			SendPurchaseProcessFinishedEvent(_itemToPurchase, result);
			_itemToPurchase = null;
		}


		private void OnBillingSupportedEvent() {
			ZedLogger.Log("OnBillingSupportedEvent", LoggerContext.General);
			// Enable must come first, so the replayed request is sent to the server instead of
			// being cached again.
			Enable();
			GetProductsListFromServer(_productsRequestCache);
		}

		private void OnBillingNotSupportedEvent(string error) {
			ZedLogger.Log("OnBillingNotSupportedEvent: " + error, LoggerContext.General);
		}
		#endregion


		#region SEND PUBLIC EVENTS
		private void SendProductsListReceivedEvent(){
			if (ProductsListReceivedFromServer != null) ProductsListReceivedFromServer();
			// The arrival of the product list doubles as the wrapper's initialization signal from
			// the base class.
			SendInitializedEvent();
		}

		private void SendPurchaseProcessFinishedEvent(StoreItem item, bool result){
			if (PurchaseProcessFinished != null) PurchaseProcessFinished(item, result);
		}
		#endregion

		
		#region GETTERS/SETTERS
		/// <summary>
		/// Nothing here sets this back to false once Enable has run.
		/// </summary>
		public bool Enabled {
			get {
				return _enabled;
			}
		}

		public void Enable(){
			_enabled = true;
		}
		#endregion
    }
}
