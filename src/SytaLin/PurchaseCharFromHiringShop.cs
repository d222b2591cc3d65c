/*
 * Request and notify messages for buying a character from the hiring shop. The request names a tab
 * and a repurchase flag. The notify returns the hired character, a payment result, money, updated
 * missions and free-gacha info.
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
	 * @see CPurchaseCharFromHiringShopRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CPurchaseCharFromHiringShopRequest : BaseRequest {

		[JsonProperty(JsonConfig.R01)]
		public int i32TabID = 0;
		[JsonProperty(JsonConfig.R02)]
		public Boolean bIsRePurchase;

	}
	/**
	 * @see CPurchaseCharFromHiringShopNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CPurchaseCharFromHiringShopNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public CRecvCharInfo cHiringCharInfo = new CRecvCharInfo();
		/// <summary>
		/// Null by default, unlike cHiringCharInfo, so readers must check it when the key is
		/// absent.
		/// </summary>
		[JsonProperty(JsonConfig.N02)]
		public CResultPaymentInfo cResultInfo = null;
		[JsonProperty(JsonConfig.N03)]
		public EMONEY_TYPE eMoneyType;
		[JsonProperty(JsonConfig.N04)]
		public int i32MoneyAmount;
		[JsonProperty(JsonConfig.N05)]
		public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();
		/// <summary>
		/// Has no initializer, so it is null when the key is absent.
		/// </summary>
		[JsonProperty(JsonConfig.N06)]
		public CFreeGachaInfo cFreeGachaInfo;

	}
} // namespace SytaLin
