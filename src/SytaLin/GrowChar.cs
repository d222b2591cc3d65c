/*
 * Request and notify messages for the grow-char exchange. The request names a main slot and
 * sub-character slots. The notify returns the main slot, its level info, the sub-character list, a
 * bonus type, remaining gold and updated missions.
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
	 * @see CGrowCharRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CGrowCharRequest : BaseRequest {

		[JsonProperty(JsonConfig.R01)]
		public Int16 i16MainCharSlot = 0;
		/// <summary>
		/// Each entry is Int16 and must fit −32768 to 32767; an absent key leaves the list empty.
		/// </summary>
		[JsonProperty(JsonConfig.R02)]
		public List<Int16> listSubCharSlotInfo = new List<Int16>();

	}
	/**
	 * @see CGrowCharNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CGrowCharNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public Int16 i16MainCharSlot = 0;
		[JsonProperty(JsonConfig.N02)]
		public CCharLevelInfo cCharLevelInfo = new CCharLevelInfo();
		[JsonProperty(JsonConfig.N04)]
		public List<Int16> listSubCharInfo = new List<Int16>();
		[JsonProperty(JsonConfig.N05)]
		public EGROW_CHAR_BONUS_TYPE eGrowCharBonusType;
		[JsonProperty(JsonConfig.N06)]
		public int i32RemainGold = 0;
		/// <summary>
		/// Keys are matched by name, so using N09 here rather than the next number has no effect on
		/// reading.
		/// </summary>
		[JsonProperty(JsonConfig.N09)]
		public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();

	}
} // namespace SytaLin
