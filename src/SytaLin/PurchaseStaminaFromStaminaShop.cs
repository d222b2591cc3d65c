using System;
using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CPurchaseStaminaFromStaminaShopRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CPurchaseStaminaFromStaminaShopRequest : BaseRequest {

		/// <summary>
		/// Selects the stamina shop entry.
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public int i32StaminaID = 0;

	}
	/**
	 * @see CPurchaseStaminaFromStaminaShopNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CPurchaseStaminaFromStaminaShopNotify : BaseNotify {

		/// <summary>
		/// Stamina and its recharge time are Int16, each capped at 32767.
		/// </summary>
		[JsonProperty(JsonConfig.N01)]
		public Int16 i16Stamina = 0;
		[JsonProperty(JsonConfig.N02)]
		public Int16 i16RemainChargeStaminaTime = 0;
		[JsonProperty(JsonConfig.N03)]
		public EMONEY_TYPE eMoneyType;
		[JsonProperty(JsonConfig.N04)]
		public int i32MoneyAmount;
		/// <summary>
		/// As a byte, the daily charge count wraps past 255 if it is incremented as a byte.
		/// </summary>
		[JsonProperty(JsonConfig.N05)]
		public byte u8DailyStaminaChargeCnt;

	}
} // namespace SytaLin
