using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CSellEquipMaterialToShopRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CSellEquipMaterialToShopRequest : BaseRequest {

		/// <summary>
		/// Sells a quantity of material rather than a list of slots.
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public int i32SellEquipMaterialCnt = 0;

	}
	/**
	 * @see CSellEquipMaterialToShopNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CSellEquipMaterialToShopNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public int i32RemainEquipMaterialCnt = 0;
		/// <summary>
		/// Both the remaining material and the gold balance are returned.
		/// </summary>
		[JsonProperty(JsonConfig.N02)]
		public int i32RemainGold = 0;

	}
} // namespace SytaLin
