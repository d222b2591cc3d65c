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
	 * @see CSellCharToShopRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CSellCharToShopRequest : BaseRequest {

		/// <summary>
		/// An empty list serializes as [].
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public List<Int16> listCharSlot = new List<Int16>();

	}
	/**
	 * @see CSellCharToShopNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CSellCharToShopNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public List<Int16> listCharSlot = new List<Int16>();
		/// <summary>
		/// The name is spelled "Remin", but the wire key is N02, so the spelling does not affect
		/// JSON.
		/// </summary>
		[JsonProperty(JsonConfig.N02)]
		public int i32ReminGold = 0;

	}
} // namespace SytaLin
