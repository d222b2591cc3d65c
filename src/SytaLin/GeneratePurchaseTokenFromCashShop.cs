using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CGeneratePurchaseTokenFromCashShopRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CGeneratePurchaseTokenFromCashShopRequest : BaseRequest {

		/// <summary>
		/// Stays null when the key is absent. The notify returns the token that a later
		/// CPurchaseProductFromCashShopRequest sends back.
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public string strProductID;
		[JsonProperty(JsonConfig.R02)]
		public bool bIsMonthlyLimited;

	}
	/**
	 * @see CGeneratePurchaseTokenFromCashShopNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CGeneratePurchaseTokenFromCashShopNotify : BaseNotify {

		/// <summary>
		/// This token is what CPurchaseProductFromCashShopRequest.strPurchaseToken expects.
		/// </summary>
		[JsonProperty(JsonConfig.N01)]
		public string strPurchaseToken;

	}
} // namespace SytaLin
