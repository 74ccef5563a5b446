// Stand-in for the Google Play in-app billing plug-in (IAP, IAPProduct, GooglePurchase, GoogleIAB, GoogleIABManager); not the store.
// It answers UNPAID: a purchase fails with "not paid" unless a test has set IAP.Paid.
using System;
using System.Collections.Generic;

public static class IAP
{
	/// <summary>Set only by tests: purchases then go through.</summary>
	public static bool Paid = false;

	private static string _publicKey;
	private static readonly List<GooglePurchase> _purchases = new List<GooglePurchase>();

	public static void init(string publicKey)
	{
		_publicKey = publicKey;
		if (string.IsNullOrEmpty(publicKey))
		{
			if (GoogleIABManager.billingNotSupportedEvent != null) GoogleIABManager.billingNotSupportedEvent("no public key");
		}
		else if (GoogleIABManager.billingSupportedEvent != null)
		{
			GoogleIABManager.billingSupportedEvent();
		}
	}

	public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
	{
		List<IAPProduct> products = new List<IAPProduct>();
		if (_publicKey != null)
		{
			foreach (string sku in androidSkus) products.Add(new IAPProduct(sku));
		}
		completionHandler(products);
	}

	public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
	{
		if (_publicKey == null || !Paid)
		{
			Console.WriteLine("[store] purchase " + productId + ": not paid");
			completionHandler(false, "not paid");
			return;
		}

		// Owned until consumed, as the billing service keeps it.
		_purchases.Add(new GooglePurchase(productId));
		Console.WriteLine("[store] purchase " + productId + ": paid");
		completionHandler(true, productId);
	}

	public static void restoreCompletedTransactions(Action<string> completionHandler)
	{
		foreach (GooglePurchase purchase in androidPurchasedItems) completionHandler(purchase.productId);
	}

	/// <summary>Purchases not consumed yet (a copy, so consuming while walking it is safe).</summary>
	public static List<GooglePurchase> androidPurchasedItems
	{
		get { return new List<GooglePurchase>(_purchases); }
	}

	internal static void Consume(string productId)
	{
		_purchases.RemoveAll(p => p.productId == productId);
	}
}

public class IAPProduct
{
	public string productId;

	public IAPProduct(string productId)
	{
		this.productId = productId;
	}

	public override string ToString()
	{
		return "IAPProduct " + productId;
	}
}

public class GooglePurchase
{
	public string productId;

	public GooglePurchase(string productId)
	{
		this.productId = productId;
	}
}

public static class GoogleIAB
{
	public static void consumeProduct(string sku)
	{
		IAP.Consume(sku);
	}
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
}
