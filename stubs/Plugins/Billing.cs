// Stands in for Prime31's Google In-App Billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo): nothing is paid.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class GooglePurchase
{
	public string productId { get; private set; }
	public string originalJson { get; private set; }
	public string signature { get; private set; }

	public GooglePurchase(string productId, string developerPayload)
	{
		this.productId = productId;
		originalJson = JsonConvert.SerializeObject(new { orderId = "test-order-" + productId, productId = productId, developerPayload = developerPayload });
		// The signature is empty here, while a Google Play purchase carries a Base64 signature of
		// originalJson.
		signature = string.Empty;
	}
}

public class GoogleSkuInfo
{
	public string productId { get; private set; }

	public GoogleSkuInfo(string productId)
	{
		this.productId = productId;
	}
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

/// <summary>
/// The store answers unpaid: a purchase fails, nothing is owned and nothing can be consumed. Only a
/// test may set testPurchasesSucceed, after which a purchase succeeds and is owned until consumed.
/// </summary>
public static class GoogleIAB
{
	const string NotPaid = "The purchase was not paid";
	static readonly List<GooglePurchase> mOwned = new List<GooglePurchase>();

	public static bool testPurchasesSucceed;

	public static void init(string publicKey)
	{
		// Raised at once, inside init and whatever the key; the Prime31 plug-in raises it later,
		// after the store connection is set up.
		GoogleIABManager.billingSupportedEvent?.Invoke();
	}

	public static void areSubscriptionsSupported()
	{
	}

	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(mOwned), skus.Select(sku => new GoogleSkuInfo(sku)).ToList());
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		if (!testPurchasesSucceed)
		{
			GoogleIABManager.purchaseFailedEvent?.Invoke(NotPaid);
			return;
		}
		GooglePurchase purchase = new GooglePurchase(sku, developerPayload);
		mOwned.Add(purchase);
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent?.Invoke(purchase.originalJson, purchase.signature);
		GoogleIABManager.purchaseSucceededEvent?.Invoke(purchase);
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase = mOwned.FirstOrDefault(owned => owned.productId == sku);
		if (purchase == null)
		{
			GoogleIABManager.consumePurchaseFailedEvent?.Invoke("Item not owned: " + sku);
			return;
		}
		mOwned.Remove(purchase);
		GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(purchase);
	}
}
