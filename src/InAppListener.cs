/*
 * Bridges Google in-app billing callbacks to InAppManager and GameMain while enabled. Once billing
 * is supported, it queries the store for shop product IDs containing "com.", queues each owned
 * purchase on InAppManager.Instance.m_listdictPruchaseData and records the returned SKU IDs in
 * _SKU. Consume success or failure drops the matching queued entry, clears both restore flags and
 * stops network loading.
 */
using UnityEngine;
using System.Collections.Generic;
using SytaLin;
using System;

public class InAppListener : MonoBehaviour {

	public static bool _isRestoreConsumProduct = false;
	public static string[] _SKU = null;

	/// <summary>
	/// Each subscription has a matching removal in OnDisable; removing a new delegate works because
	/// delegates compare equal by target and method.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.purchaseSucceededEvent += new System.Action<GooglePurchase>(this.purchaseSucceededEvent);
		GoogleIABManager.purchaseFailedEvent += new System.Action<string>(this.purchaseFailedEvent);
		GoogleIABManager.consumePurchaseSucceededEvent += new System.Action<GooglePurchase>(this.consumePurchaseSucceededEvent);
		GoogleIABManager.consumePurchaseFailedEvent += new System.Action<string>(this.consumePurchaseFailedEvent);
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += new System.Action<string, string>(this.purchaseCompleteAwaitingVerificationEvent);
		GoogleIABManager.billingSupportedEvent += new System.Action(this.billingSupportedEvent);
		GoogleIABManager.billingNotSupportedEvent += new System.Action<string>(this.billingNotSupportedEvent);
		GoogleIABManager.queryInventorySucceededEvent += new System.Action<List<GooglePurchase>, List<GoogleSkuInfo>>(this.queryInventorySucceededEvent);
		GoogleIABManager.queryInventoryFailedEvent += new System.Action<string>(this.queryInventoryFailedEvent);

		InAppManager.PurchaseCompleteEvent += new System.Action<CPurchaseProductFromCashShopNotify, string>(this.PurchaseComplete);
	}

	void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent -= new System.Action<GooglePurchase>(this.purchaseSucceededEvent);
		GoogleIABManager.purchaseFailedEvent -= new System.Action<string>(this.purchaseFailedEvent);
		GoogleIABManager.consumePurchaseSucceededEvent -= new System.Action<GooglePurchase>(this.consumePurchaseSucceededEvent);
		GoogleIABManager.consumePurchaseFailedEvent -= new System.Action<string>(this.consumePurchaseFailedEvent);
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= new System.Action<string, string>(this.purchaseCompleteAwaitingVerificationEvent);
		GoogleIABManager.billingSupportedEvent -= new System.Action(this.billingSupportedEvent);
		GoogleIABManager.billingNotSupportedEvent -= new System.Action<string>(this.billingNotSupportedEvent);
		GoogleIABManager.queryInventorySucceededEvent -= new System.Action<List<GooglePurchase>, List<GoogleSkuInfo>>(this.queryInventorySucceededEvent);
		GoogleIABManager.queryInventoryFailedEvent -= new System.Action<string>(this.queryInventoryFailedEvent);

		InAppManager.PurchaseCompleteEvent -= new System.Action<CPurchaseProductFromCashShopNotify, string>(this.PurchaseComplete);
	}

	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		// The purchase argument is unused here; the purchase data and signature are stored on
		// InAppManager by purchaseCompleteAwaitingVerificationEvent.
		InAppManager.Instance.PurchaseProductFromCashShop();
	}

	private void purchaseFailedEvent(string error)
	{
		InAppManager.Instance.PurchaseError(error);

		// Reports the failure to analytics with category INAPP and action FAILED after
		// InAppManager handles the error.
		MuhanDefine.Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("INAPP", "FAILED", "FILED : " + error, 0));
	}

	public static void RemoveListDictPurchaseData(string product)
	{
		// Only the head of the queue is checked: with queue [A, B], removing B leaves both. An
		// empty queue is a no-op.
		if (InAppManager.Instance.m_listdictPruchaseData.Count > 0)
		{
			Dictionary<string, string> data = InAppManager.Instance.m_listdictPruchaseData[0];
			string productID = data["ProductID"];
			if (productID == product)
			{
				InAppManager.Instance.m_listdictPruchaseData.RemoveAt(0);
			}
		}
	}

	private void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		GameMain.GetGameMain().NoticRestoreConsumeProduct(purchase.productId);

		RemoveListDictPurchaseData(purchase.productId);

		// Clearing both restore flags and the loading indicator ends the restore step, as the
		// failure path below also does.
		InAppManager._isRestorePurchase = false;
		_isRestoreConsumProduct = false;
		GameMain.GetGameMain().StopNetworkLoading();
	}

	private void consumePurchaseFailedEvent(string error)
	{
		// The failure callback gives only an error string, so the product is taken from
		// InAppManager.Instance.ProductID.
		RemoveListDictPurchaseData(InAppManager.Instance.ProductID);

		InAppManager._isRestorePurchase = false;
		_isRestoreConsumProduct = false;
		GameMain.GetGameMain().StopNetworkLoading();

		InAppManager.Instance.PurchaseError(string.Empty);
	}

	private void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		// Keeps the raw purchase JSON and signature on the manager for later verification.
		InAppManager.Instance.PurchaseData = purchaseData;
		InAppManager.Instance.Signatrue = signature;
	}

	public static void RequestQueryInventory()
	{
		List<string> listSKU = new List<string>();

		// Collects store SKUs from the cash shop, special shop and hot deal tables; entries whose
		// ProductID lacks "com." are left out of the query.
		for (int i = 0; i < StaticData.Instance.GetCashShop.Count; ++i)
		{
			if (StaticData.Instance.GetCashShop[i].ProductID.Contains("com."))
				listSKU.Add(StaticData.Instance.GetCashShop[i].ProductID);
		}

		for (int i = 0; i < StaticData.Instance.GetSpecialShop.Count; ++i)
		{
			if (StaticData.Instance.GetSpecialShop[i].ProductID.Contains("com."))
				listSKU.Add(StaticData.Instance.GetSpecialShop[i].ProductID);
		}

		for (int i = 0; i < StaticData.Instance.GetHotDeal.Count; ++i)
		{
			if(StaticData.Instance.GetHotDeal[i].ProductID.Contains("com.") )
				listSKU.Add(StaticData.Instance.GetHotDeal[i].ProductID);
		}
			
		GoogleIAB.queryInventory(listSKU.ToArray());
	}

	private void billingSupportedEvent()
	{
		// Inventory is queried only once billing is confirmed supported.
		RequestQueryInventory();
	}

	private void billingNotSupportedEvent(string error)
	{
	}

	private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		// Each owned purchase is appended as a dictionary keyed PurchaseData, Signature, ProductID
		// and signdata, the shape RemoveListDictPurchaseData reads; repeated queries append again
		// without deduplication.
		for (int i = 0; i < purchases.Count; i++)
		{
			Dictionary<string, string> dictPruchaseData = new Dictionary<string, string>();

			dictPruchaseData.Add("PurchaseData", purchases[i].originalJson);
			dictPruchaseData.Add("Signature", purchases[i].signature);
			dictPruchaseData.Add("ProductID", purchases[i].productId);
			dictPruchaseData.Add("signdata", string.Empty);

			InAppManager.Instance.m_listdictPruchaseData.Add(dictPruchaseData);
		}

		// _SKU is replaced, not merged, holding only the SKUs returned by the latest query.
		_SKU = new string[skus.Count];
		for (int i = 0; i < skus.Count; i++)
		{
			_SKU[i] = skus[i].productId;
		}
	}

	private void queryInventoryFailedEvent(string error)
	{
	}

	private void KakaoSendPaymentInfoError(string strPrice)
	{

	}

	private void PurchaseComplete(CPurchaseProductFromCashShopNotify notify, string errorMsg)
	{

	}
}
