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
	 * @see CSellStoneItemToShopRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CSellStoneItemToShopRequest : BaseRequest {

		/// <summary>
		/// An empty list serializes as [].
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public List<Int16> listStoneSlot = new List<Int16>();
	}
	/**
	 * @see CSellStoneItemToShopNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CSellStoneItemToShopNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public List<Int16> listStoneSlot = new List<Int16>();
		/// <summary>
		/// The balance after the sale.
		/// </summary>
		[JsonProperty(JsonConfig.N02)]
		public int i32RemainGold = 0;

	}
} // namespace SytaLin
