/*
 * Runs an in-app purchase as a round trip with the game server. ConsumPurchase asks the server for
 * a purchase token. Its callback either replays a stored receipt or opens the store purchase with
 * that token as developer payload, and PurchaseProductFromCashShop then sends the receipt back for
 * the server to check. The product, token, receipt data and signature sit in instance fields
 * shared by these callbacks, so a second purchase started before the first ends overwrites them.
 * Outcomes reach listeners through the static PurchaseCompleteEvent.
 */
using UnityEngine;
using System;
using MiniJSON;
using System.Collections.Generic;
using System.Linq;


public class InAppManager : MonoBehaviour
{
	/// <summary>
	/// Used as the file name of the send-payment-info file under the temporary cache path.
	/// </summary>
	private const string SendPaymentKey = "SendPaymentInfo";

    private static InAppManager ms_instance;

	/// <summary>
	/// Raised by both PurchaseComplete and PurchaseError with the server notify and a message; the
	/// message is empty after a successful purchase.
	/// </summary>
	public static event Action<SytaLin.CPurchaseProductFromCashShopNotify, string> PurchaseCompleteEvent;
	/// <summary>
	/// True while a stored receipt is being replayed instead of opening the store.
	/// RestoreConsumProduct sets it, the token callback reads it to pick its path, and
	/// PurchaseProductFromCashShopCallback copies it to InAppListener before consuming the product.
	/// </summary>
	public static bool _isRestorePurchase = false;

	private float m_fPrice;
	private bool m_purchaseType;
	private string m_strProductID = string.Empty;
	private string m_strPurchaseData = string.Empty;
	private string m_strSignature = string.Empty;
    private string m_strPurchaseToken = string.Empty;

	private string m_strSignData= string.Empty;
	private string m_strTxID = string.Empty;
	private string m_strUID = string.Empty;
	private string m_strToUID = string.Empty;

	/// <summary>
	/// Stored receipts, each read with the keys ProductID, PurchaseData and Signature. The token
	/// callback only ever looks at index 0, which is why RestoreConsumProduct moves the chosen
	/// entry to the front.
	/// </summary>
	public List<Dictionary<string, string>> m_listdictPruchaseData = new List<Dictionary<string, string>>();
	private List<string> m_arrSendPaymentInfo = new List<string>();

	/// <summary>
	/// Reuses a component already in the scene if there is one. Otherwise it builds a persistent
	/// GameObject that carries an InAppListener and this manager.
	/// </summary>
	public static InAppManager Instance{
		get{
			if(null == ms_instance){
				ms_instance = FindObjectOfType(typeof(InAppManager)) as InAppManager;

				if(null == ms_instance)
				{
					GameObject obj = new GameObject("InAppManager");
					DontDestroyOnLoad(obj);
					obj.AddComponent<InAppListener>();
					ms_instance = obj.AddComponent<InAppManager>();
				}
			}
			return ms_instance;
		}
	}


    /// <summary>
    /// Starts the billing plugin with the public key and asks whether subscriptions are supported.
    /// </summary>
    public void Init(string[] arryProduct)
    {
        string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        GoogleIAB.init(publicKey);
        GoogleIAB.areSubscriptionsSupported();

    }

	/// <summary>
	/// Records the product, the gift flag and the recipient, then asks the server for a purchase
	/// token. The handler is assigned with '=', so it replaces any handler set before rather than
	/// adding to it.
	/// </summary>
	public void ConsumPurchase(string strProductId, bool isPresent, string toUId){
		ProductID = strProductId;
		PurchaseType = isPresent;		
		ToUID = toUId;

        WebClient.Instance.EventDelegate.OnGeneratePurchaseTokenFromCashShop = new SytaLin.MuhanServer_NotifyHandler.EventHandler_GeneratePurchaseTokenFromCashShop(GeneratePurchaseTokenFromCashShopCallback);
        SytaLin.CGeneratePurchaseTokenFromCashShopRequest request = new SytaLin.CGeneratePurchaseTokenFromCashShopRequest();
        request.strProductID = strProductId;
        request.bIsMonthlyLimited = CheckMonthlyLimitProduct(strProductId);
        WebClient.Instance.Command.GeneratePurchaseTokenFromCashShop(request);        
	}

    /// <summary>
    /// Continues a purchase once the server has answered the token request.
    /// </summary>
    void GeneratePurchaseTokenFromCashShopCallback(SytaLin.CGeneratePurchaseTokenFromCashShopNotify notify)
	{		
        if(notify.Result)
        {
            PurchaseToken = notify.strPurchaseToken;
            // Restore path: the receipt at index 0 is sent straight to the server and the store is
            // not opened.
            if (m_listdictPruchaseData.Count > 0 && _isRestorePurchase)
            {
                Dictionary<string, string> dict = m_listdictPruchaseData[0];
                string productId = dict["ProductID"];
                // If the front receipt is for another product, nothing more happens and the
                // restore flag stays set.
                if (productId == ProductID)
                {
                    PurchaseData = dict["PurchaseData"];
                    Signatrue = dict["Signature"];
                    PurchaseProductFromCashShop();
                }

            } else {
                // Normal path: the server token becomes the store developer payload, so the
                // receipt that comes back can be tied to this request.
                _isRestorePurchase = false;
                string developerPayload = notify.strPurchaseToken;
                GoogleIAB.purchaseProduct(ProductID, developerPayload);
				MuhanDefine.Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("INAPP", "TRY", "TRY < " + ProductID + " >", 0));	
            }
        }
        else
        {
            // When a restore fails, the stored receipt for this product is dropped.
            if (m_listdictPruchaseData.Count > 0 && _isRestorePurchase)
            {
                InAppListener.RemoveListDictPurchaseData(ProductID);
            }
            
            string strMsg = string.Empty;

            // Only this error code gets its own text. Any other code leaves the message empty, and
            // PurchaseError then swaps in a generic message.
            if (notify.ErrorCode == (int)SytaLin.eErrorCode.eErrorCode_Failed_ExistSameAttrTypeBuff)
            {
                strMsg = Localization.instance.Get("eErrorCode_Failed_ExistSameAttrTypeBuff");
            }
            PurchaseError(strMsg);
        }
	}

    /// <summary>
    /// Sends the receipt and signature for the current ProductID to the server and shows the
    /// network loading indicator until the reply comes. The monthly-limit flag is worked out again
    /// here and not carried over from the token request.
    /// </summary>
    public void PurchaseProductFromCashShop()
    {
        GameMain.GetGameMain().StartNetworkLoading();

        WebClient.Instance.EventDelegate.OnPurchaseProductFromCashShop = new SytaLin.MuhanServer_NotifyHandler.EventHandler_PurchaseProductFromCashShop(PurchaseProductFromCashShopCallback);
        SytaLin.CPurchaseProductFromCashShopRequest request = new SytaLin.CPurchaseProductFromCashShopRequest();
        request.strPurchaseToken = PurchaseToken;
        request.bIsMonthlyLimited = CheckMonthlyLimitProduct(ProductID);
        request.DicPurchaseInfo.Add("PurchaseData", PurchaseData);
        request.DicPurchaseInfo.Add("AppID", "YOUR_ANDROID_PACKAGE_NAME");
        request.DicPurchaseInfo.Add("ProductID", ProductID);
        request.DicPurchaseInfo.Add("Signature", Signatrue);
        WebClient.Instance.Command.PurchaseProductFromCashShop(request);
    }

	/// <summary>
	/// An index past the end returns without doing anything. The chosen entry is moved to the
	/// front, so the list [A, B, C] with index 2 becomes [C, A, B]. A restore is never a gift, so
	/// no recipient is passed.
	/// </summary>
	public void RestoreConsumProduct(int index) 
	{
		if( index >= m_listdictPruchaseData.Count )
			return;
		_isRestorePurchase = true;
		
		Dictionary<string, string> dict = m_listdictPruchaseData[index];
		
		if(index > 0){
			m_listdictPruchaseData.RemoveAt(index);
			m_listdictPruchaseData.Insert(0, dict);
		}
		
		ProductID = dict["ProductID"];
		bool isPresent = false;
		string toUid = string.Empty;
		ConsumPurchase (ProductID, isPresent, toUid);
	}

	/// <summary>
	/// Linear scan of the monthly shop table; it returns true on the first product ID that matches.
	/// </summary>
	public static bool CheckMonthlyLimitProduct(string product)
	{
		foreach(var monthlyShop in StaticData.Instance.GetMonthlyShop)
		{
			if(monthlyShop.ProductID == product)
			{
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// Success consumes the product in the store and reports revenue as GetCostForWon() / 100.0, so
    /// 1200 is sent as 12.0. A duplicated receipt is only consumed, with no message. Any other
    /// failure queries the store inventory again and shows a retry message. In every case the
    /// restore flag is cleared and the event is raised.
    /// </summary>
    void PurchaseProductFromCashShopCallback( SytaLin.CPurchaseProductFromCashShopNotify notify)
    {
		string strMsg = string.Empty;

		if(notify.Result)
		{
		    InAppListener._isRestoreConsumProduct = _isRestorePurchase;
			
		    GoogleIAB.consumeProduct(Instance.ProductID);
			
		    var kItem = StaticData.Instance.GetCashShopItemData(ProductID);
			
		    if (kItem.HasValue)
		    {
		        // PurchaseData is parsed as a JSON object. A receipt without an "orderId" key
		        // throws at the lookup below.
		        var dict = Json.Deserialize(PurchaseData) as Dictionary<string, object>;

		        MuhanDefine.Define.Instance.SendGoogleAnalyticsEcommerce(
		            new TransactionHitBuilder()
		                .SetTransactionID(dict["orderId"].ToString())
		                .SetAffiliation(kItem.Value.CodeName)
		                .SetRevenue(kItem.Value.GetCostForWon() / 100.0)
		                .SetTax(0.0)
		                .SetShipping(0.0)
		                .SetCurrencyCode("USD"),
		            new ItemHitBuilder()
		                .SetTransactionID(dict["orderId"].ToString())
		                .SetName(kItem.Value.CodeName)
		                .SetSKU(kItem.Value.ProductID)
		                .SetCategory(kItem.Value.Type.ToString())
		                .SetPrice(kItem.Value.GetCostForWon() / 100.0)
		                .SetQuantity(1)
		                .SetCurrencyCode("USD"));
		    }
			
			MuhanDefine.Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("INAPP", "SUCCEEDED", "Succeeded < " + ProductID + " >", 0));			
		}else if(notify.ErrorCode == (int)SytaLin.EOperationErrorCode.Failed_DuplicatedReceipt)
		{
			strMsg = string.Empty;
			GoogleIAB.consumeProduct(Instance.ProductID);
		}else{
			InAppListener.RequestQueryInventory();
			strMsg = Localization.instance.Get("ShopPurchaseRetry");
			MuhanDefine.Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("INAPP", "RETRYEVENT", "PurchaseProductFromCashShopCallback Failed", 0));			
		}
		
		_isRestorePurchase = false;
		PurchaseComplete(notify, strMsg);
    }

    /// <summary>
    /// Rounds up to the next multiple of iRound by integer division: IntRound(1234, 10) = 1243 / 10
    /// * 10 = 1240, and 1230 stays 1230.
    /// </summary>
    int IntRound(int iValue, int iRound)
    {
        return (iValue + (iRound-1)) / iRound * iRound;
    }

	/// <summary>
	/// Picks a rounding step by size: up to 9999 rounds to 10, up to 99999 to 100, up to 999999 to
	/// 1000, and anything larger returns -1. For example, 56789 becomes 56888 / 100 * 100 = 56800.
	/// </summary>
	int IntRoundSports(int ivalue)
	{
	    if(9999	>= ivalue)
	    {
	        return  IntRound(ivalue, 10);
	    }
	    else if(99999 >= ivalue)
	    {
	        return  IntRound(ivalue, 100);
	    }
	    else if(999999 >= ivalue)
	    {
	        return  IntRound(ivalue, 1000);
	    }
	    else
	    {
	        return  -1;
	    }
	}

	/// <summary>
	/// Builds a failed notify with ErrorCode 0. A message containing "User cancel" is replaced by
	/// the localized cancel text. A message of zero or one character is replaced by the generic
	/// text for code 0, and any other message is passed on unchanged.
	/// </summary>
	public void PurchaseError( string errorMsg )
	{
		_isRestorePurchase = false;
		
		SytaLin.CPurchaseProductFromCashShopNotify notify = new SytaLin.CPurchaseProductFromCashShopNotify();
		notify.Result = false;
		notify.ErrorCode = 0;
		
		if(errorMsg.Contains("User cancel")){
			errorMsg = Localization.instance.Get("eErrorCode_Canceled");
		}else if(errorMsg.Length <= 1){
			errorMsg = UIPopupPanel.GetErrorMsg(notify.ErrorCode);
		}
		
		PurchaseCompleteEvent(notify, errorMsg);
	}
	
	public void PurchaseComplete( SytaLin.CPurchaseProductFromCashShopNotify notify, string errorMsg )
	{
		PurchaseCompleteEvent(notify, errorMsg);
	}

	string GetPruchaseDataFilePath()
	{
		string fileName = "PurcahseFaileData";
		return System.IO.Path.Combine(Application.temporaryCachePath, fileName);
	}

	string GetSendPaymentInfoFilePath()
	{
		string fileName = SendPaymentKey;
		return System.IO.Path.Combine(Application.temporaryCachePath, fileName);
	}

	public string PurchaseData{
		get{
			return m_strPurchaseData;
		}
		set{
			m_strPurchaseData = value;
		}
	}

	public string Signatrue{
		get{
			return m_strSignature;
		}
		set{
			m_strSignature = value;
		}
	}

	public string ProductID{
		get{
			return m_strProductID;
		}
		set{
			m_strProductID = value;
		}
	}

	public float Price{
		get{
			return m_fPrice;
		}
		set{
			m_fPrice = value;
		}
	}

	public string SignData{
		get{
			return m_strSignData;
		}
		set{
			m_strSignData = value;
		}
	}

	public string TxID{
		get{
			return m_strTxID;
		}
		set{
			m_strTxID = value;
		}
	}

	/// <summary>
	/// Holds the gift flag passed to ConsumPurchase; ToUID holds the matching recipient.
	/// </summary>
	public bool PurchaseType{
		get{
			return m_purchaseType;
		}
		set{
			m_purchaseType = value;
		}
	}

	public string ToUID{
		get{
			return m_strToUID;
		}
		set{
			m_strToUID = value;
		}
	}

    string PurchaseToken
    {
        get
        {
            return m_strPurchaseToken;
        }
        set
        {
            m_strPurchaseToken = value;
        }
    }

	string UID{
		get{
			return m_strUID;
		}
		set{
			m_strUID = value;
		}
	}

	/// <summary>
	/// True while any stored receipt is waiting to be replayed.
	/// </summary>
	public bool isValidationFaileData()
	{
		if(m_listdictPruchaseData.Count > 0)
			return true;

		return false;
	}

	/// <summary>
	/// Returns true while unsent payment info is held in memory. Otherwise it deletes the
	/// payment-info file, so a false result also leaves no file behind.
	/// </summary>
	public bool isSendPaymentInfoFaileData()
	{
		if(m_arrSendPaymentInfo.Count > 0)
			return true;

		string filePath = GetSendPaymentInfoFilePath();
		if( System.IO.File.Exists( filePath ) )
		{
			System.IO.File.Delete(filePath);
		}

		return false;
	}

	/// <summary>
	/// Same file clean-up as above, but the check is against the stored receipt list.
	/// </summary>
	public bool isSendPaymentInfo()
	{
		if(m_listdictPruchaseData.Count > 0)
			return true;

		string filePath = GetSendPaymentInfoFilePath();
		if( System.IO.File.Exists( filePath ) )
		{
			System.IO.File.Delete(filePath);
		}
		return false;
	}

	public void SetURL(string baseAddress) 
	{
    }
}
