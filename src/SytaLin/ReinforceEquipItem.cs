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
	 * @see CReinforceEquipItemRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CReinforceEquipItemRequest : BaseRequest {

		/// <summary>
		/// This request identifies equipment by database id, not by slot as the crafting and
		/// selling requests do.
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public long i64ItemDBID = 0;

	}
	/**
	 * @see CReinforceEquipItemNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CReinforceEquipItemNotify : BaseNotify {

		/// <summary>
		/// The gold balance and mission list are sent whether or not the reinforce succeeded.
		/// </summary>
		[JsonProperty(JsonConfig.N01)]
		public Boolean bIsSuccess;
		[JsonProperty(JsonConfig.N02)]
		public long i64ItemDBID;
		[JsonProperty(JsonConfig.N03)]
		public byte u8ReinforceLvl;
		[JsonProperty(JsonConfig.N04)]
		public int i32RemainGold = 0;
		[JsonProperty(JsonConfig.N05)]
		public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();

	}
} // namespace SytaLin
