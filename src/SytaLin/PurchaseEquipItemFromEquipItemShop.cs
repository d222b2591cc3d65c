/*
 * Request and notify messages for buying from the equipment shop. The request names a tab and a
 * repurchase flag. The notify returns equipment and rune item info, money, updated missions and
 * free-gacha info.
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
	 * @see CPurchaseEquipItemFromEquipItemShopRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CPurchaseEquipItemFromEquipItemShopRequest : BaseRequest {

		[JsonProperty(JsonConfig.R01)]
		public int i32TabID = 0;
		[JsonProperty(JsonConfig.R02)]
		public Boolean bIsRePurchase;

	}
	/**
	 * @see CPurchaseEquipItemFromEquipItemShopNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CPurchaseEquipItemFromEquipItemShopNotify : BaseNotify {

		/// <summary>
		/// Both item fields default to null, so either one may be absent and must be null-checked.
		/// </summary>
		[JsonProperty(JsonConfig.N01)]
		public CRecvEquipItemInfo cEquipItemInfo = null;
		[JsonProperty(JsonConfig.N02)]
		public CRecvRuneItemInfo cRuneItemInfo = null;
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
