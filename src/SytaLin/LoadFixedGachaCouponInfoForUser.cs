using System.Collections.Generic;
using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CLoadFixedGachaCouponInfoForUserRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CLoadFixedGachaCouponInfoForUserRequest : BaseRequest {

		/// <summary>
		/// Has no initializer, so it becomes 0 when the key is missing.
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public int i32FixedGachaCouponID;

	}
	/**
	 * @see CLoadFixedGachaCouponInfoForUserNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CLoadFixedGachaCouponInfoForUserNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public int i32FixedGachaCouponID = 0;
		/// <summary>
		/// Newtonsoft writes the byte keys as JSON property name strings, so a key of 3 appears as
		/// "3". The keys lie in 0..255, the same range as u8GachaIdx in the select request.
		/// </summary>
		[JsonProperty(JsonConfig.N02)]
		public Dictionary<byte, int> DicFixedGachaInfo = new Dictionary<byte, int>();

	}
} // namespace SytaLin
