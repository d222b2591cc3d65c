/*
 * Request and notify messages for a cash-shop purchase. The request carries a purchase token, a
 * string-to-string purchase info map and a monthly-limit flag. The notify returns the product, a
 * payment result, VIP level and points, a mail count, updated missions and a monthly limit count.
 */
using System;
using System.Collections.Generic;
using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CPurchaseProductFromCashShopRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CPurchaseProductFromCashShopRequest : BaseRequest {

		[JsonProperty(JsonConfig.R01)]
		public string strPurchaseToken;
		[JsonProperty(JsonConfig.R02)]
		public Dictionary<string, string> DicPurchaseInfo = new Dictionary<string, string>();
		[JsonProperty(JsonConfig.R03)]
		public bool bIsMonthlyLimited;

	}
	/**
	 * @see CPurchaseProductFromCashShopNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CPurchaseProductFromCashShopNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public string strProductID;
		/// <summary>
		/// This field and cVIPRewardContentsCntInfo both default to null, so either one may be null
		/// when its key is absent.
		/// </summary>
		[JsonProperty(JsonConfig.N02)]
		public CResultPaymentInfo cResultInfo = null;
		[JsonProperty(JsonConfig.N03)]
		public byte u8VIPLvl = 0;
		[JsonProperty(JsonConfig.N04)]
		public int i32VIPPoint = 0;
		[JsonProperty(JsonConfig.N05)]
		public CVIPRewardContentsCntInfo cVIPRewardContentsCntInfo = null;
		/// <summary>
		/// Defaults to -1 when the key is absent.
		/// </summary>
		[JsonProperty(JsonConfig.N06)]
		public Int16 i16MailCnt = -1;
		[JsonProperty(JsonConfig.N07)]
		public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();
		/// <summary>
		/// Has no initializer, so it is 0 when the key is absent.
		/// </summary>
		[JsonProperty(JsonConfig.N08)]
		public Int16 i16MonthlyLimitCnt;

	}
} // namespace SytaLin
