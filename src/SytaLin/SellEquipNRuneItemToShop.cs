/*
 * Request and notify messages for selling equipment and rune items. The request lists equipment
 * and rune slots. The notify returns two slot lists and the remaining gold.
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
	 * @see CSellEquipNRuneItemToShopRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CSellEquipNRuneItemToShopRequest : BaseRequest {

		/// <summary>
		/// All four lists start empty, so an absent key gives an empty list; each entry must fit
		/// Int16.
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public List<Int16> listEquipSlot = new List<Int16>();
		[JsonProperty(JsonConfig.R02)]
		public List<Int16> listRuneSlot = new List<Int16>();

	}
	/**
	 * @see CSellEquipNRuneItemToShopNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CSellEquipNRuneItemToShopNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public List<Int16> listEquipSlot = new List<Int16>();
		[JsonProperty(JsonConfig.N02)]
		public List<Int16> listRuneSlot = new List<Int16>();
		[JsonProperty(JsonConfig.N03)]
		public int i32RemainGold = 0;

	}
} // namespace SytaLin
