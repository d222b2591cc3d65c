using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CPurchaseGoldFromGoldShopRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CPurchaseGoldFromGoldShopRequest : BaseRequest {

		/// <summary>
		/// Selects the gold shop entry. The notify returns both balances afterwards.
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public int i32GoldID = 0;

	}
	/**
	 * @see CPurchaseGoldFromGoldShopNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CPurchaseGoldFromGoldShopNotify : BaseNotify {

		/// <summary>
		/// Both balances are sent so the client can overwrite its cached values without computing
		/// the change itself.
		/// </summary>
		[JsonProperty(JsonConfig.N01)]
		public int i32RemainDiamond = 0;
		[JsonProperty(JsonConfig.N02)]
		public int i32RemainGold = 0;

	}
} // namespace SytaLin
