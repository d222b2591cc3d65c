/*
 * Request and notify messages for choosing from a fixed gacha coupon. The request gives a coupon
 * ID and a byte index. The notify returns both, plus a result ID, money, a refresh flag and a mail
 * count.
 */
using System;
using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CSelectFixedGachaCouponForUserRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CSelectFixedGachaCouponForUserRequest : BaseRequest {

		[JsonProperty(JsonConfig.R01)]
		public int i32FixedGachaCouponID;
		/// <summary>
		/// A byte, so the index ranges from 0 to 255.
		/// </summary>
		[JsonProperty(JsonConfig.R02)]
		public byte u8GachaIdx;

	}
	/**
	 * @see CSelectFixedGachaCouponForUserNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CSelectFixedGachaCouponForUserNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public int i32FixedGachaCouponID = 0;
		[JsonProperty(JsonConfig.N02)]
		public byte u8GachaIdx = 0;
		[JsonProperty(JsonConfig.N03)]
		public int i32ResultID = 0;
		[JsonProperty(JsonConfig.N04)]
		public EMONEY_TYPE eMoneyType;
		[JsonProperty(JsonConfig.N05)]
		public int i32MoneyAmount = 0;
		/// <summary>
		/// Stays false when the key is absent.
		/// </summary>
		[JsonProperty(JsonConfig.N06)]
		public bool bIsRefresh = false;
		/// <summary>
		/// Defaults to -1 when the key is absent.
		/// </summary>
		[JsonProperty(JsonConfig.N07)]
		public Int16 i16MailCnt = -1;

	}
} // namespace SytaLin
