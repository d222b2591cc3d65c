// Stands in for the ad, analytics and native-bridge plug-ins (Unity Ads, TnkAd, Google Analytics hits, NativeBinding, Prime31 Etcetera's web view, DisplayMetricsAndroid): nothing shows and every ad plays to its end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool allowPrecache;

		public static bool isSupported
		{
			get { return true; }
		}

		public static void Initialize(string appId, bool testMode)
		{
		}

		public static bool isReady(string zoneId)
		{
			// Always true here, while Unity Ads gives false until an ad for that zone has loaded.
			return true;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			// The callback runs at once, inside Show; Unity Ads calls it only after the shown ad
			// closes.
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}

namespace TnkAd
{
	public class Plugin
	{
		static readonly Plugin mInstance = new Plugin();

		public static Plugin Instance
		{
			get { return mInstance; }
		}

		public void applicationStarted()
		{
		}

		public void actionCompleted()
		{
		}

		public void actionCompleted(string actionName)
		{
		}

		public void setUserName(string userName)
		{
		}

		public void prepareInterstitialAd(string logicName)
		{
		}

		public void showInterstitialAd()
		{
		}
	}
}

public class GAEvent
{
	public GAEvent(string category, string action, string label = null, int value = 0)
	{
		Category = category;
		Action = action;
		Label = label;
		Value = value;
	}

	public string Category { get; private set; }
	public string Action { get; private set; }
	public string Label { get; private set; }
	public int Value { get; private set; }
}

public class TransactionHitBuilder
{
	public string TransactionID { get; private set; }
	public double Revenue { get; private set; }
	public string CurrencyCode { get; private set; }

	public TransactionHitBuilder SetTransactionID(string transactionID) { TransactionID = transactionID; return this; }
	public TransactionHitBuilder SetAffiliation(string affiliation) { return this; }
	public TransactionHitBuilder SetRevenue(double revenue) { Revenue = revenue; return this; }
	public TransactionHitBuilder SetTax(double tax) { return this; }
	public TransactionHitBuilder SetShipping(double shipping) { return this; }
	public TransactionHitBuilder SetCurrencyCode(string currencyCode) { CurrencyCode = currencyCode; return this; }
}

public class ItemHitBuilder
{
	public string SKU { get; private set; }

	public ItemHitBuilder SetTransactionID(string transactionID) { return this; }
	public ItemHitBuilder SetName(string name) { return this; }
	public ItemHitBuilder SetSKU(string sku) { SKU = sku; return this; }
	public ItemHitBuilder SetCategory(string category) { return this; }
	public ItemHitBuilder SetPrice(double price) { return this; }
	public ItemHitBuilder SetQuantity(long quantity) { return this; }
	public ItemHitBuilder SetCurrencyCode(string currencyCode) { return this; }
}

public static class NativeBinding
{
	public static void ShowProgressDialog(bool show)
	{
	}

	public static void CopyUID(string uid)
	{
	}
}

public static class EtceteraAndroid
{
	public static void inlineWebViewShow(string url, int x, int y, int width, int height)
	{
	}

	public static void inlineWebViewClose()
	{
	}
}

public static class DisplayMetricsAndroid
{
	public static float Density
	{
		get { return 1f; }
	}

	public static float ScaledDensity
	{
		get { return 1f; }
	}
}
