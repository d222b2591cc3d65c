/*
 * Request and notify messages for reinforcing a character. The request names main and sub slots
 * and an agreement flag. The notify returns success, the main slot, reinforce level and points,
 * the sub slot, remaining gold and updated missions.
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
	 * @see CReinforceCharRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CReinforceCharRequest : BaseRequest {

		[JsonProperty(JsonConfig.R01)]
		public Int16 i16MainSlot;
		[JsonProperty(JsonConfig.R02)]
		public Int16 i16SubSlot;
		[JsonProperty(JsonConfig.R03)]
		public bool bIs2thAgree;

	}
	/**
	 * @see CReinforceCharNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CReinforceCharNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public Boolean bIsSuccess;
		/// <summary>
		/// The request sends the main slot as Int16, but this field is an int, so any Int16 value
		/// fits.
		/// </summary>
		[JsonProperty(JsonConfig.N02)]
		public int i32MainSlot;
		[JsonProperty(JsonConfig.N03)]
		public byte u8ReinforceLvl;
		/// <summary>
		/// Both reinforce values are bytes, limited to 0 to 255.
		/// </summary>
		[JsonProperty(JsonConfig.N04)]
		public byte u8ReinforcePoint;
		[JsonProperty(JsonConfig.N05)]
		public Int16 i16SubSlot;
		[JsonProperty(JsonConfig.N06)]
		public int i32RemainGold = 0;
		[JsonProperty(JsonConfig.N07)]
		public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();

	}
} // namespace SytaLin
