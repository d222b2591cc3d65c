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
	 * @see CSellEquipItemToShopRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CSellEquipItemToShopRequest : BaseRequest {

		/// <summary>
		/// Equipment is sold by slot, not by database id.
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public List<Int16> listEquipSlot = new List<Int16>();

	}
	/**
	 * @see CSellEquipItemToShopNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CSellEquipItemToShopNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public List<Int16> listEquipSlot = new List<Int16>();
		/// <summary>
		/// Spelled "Remin", with key N02, the same as in CSellCharToShopNotify.
		/// </summary>
		[JsonProperty(JsonConfig.N02)]
		public int i32ReminGold = 0;

	}
} // namespace SytaLin
