/*
 * Pairs a story-mode end-game request with a notify. The request carries the game token, stage
 * identifiers and clear statistics under R keys. The notify carries the result, rewards, counters
 * and updated missions under N keys.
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
	 * @see CEndGameForStoryModeRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CEndGameForStoryModeRequest : BaseRequest {

		[JsonProperty(JsonConfig.R01)]
		public int i32GameToken = 0;
		[JsonProperty(JsonConfig.R02)]
		public int i32ActID = 0;
		[JsonProperty(JsonConfig.R03)]
		public int i32StageID = 0;
		[JsonProperty(JsonConfig.R04)]
		public ESTAGE_CLEAR_TYPE eStageClearType;
		/// <summary>
		/// Int16 holds −32768 to 32767, so a larger clear time in the JSON fails to convert on
		/// read.
		/// </summary>
		[JsonProperty(JsonConfig.R05)]
		public Int16 i16ClearTime = 0;
		/// <summary>
		/// These are bytes, limited to 0 to 255, and the next count is too.
		/// </summary>
		[JsonProperty(JsonConfig.R06)]
		public byte u8ClearNPCCnt = 0;
		[JsonProperty(JsonConfig.R07)]
		public byte u8ClearBossCnt = 0;

	}
	/**
	 * @see CEndGameForStoryModeNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CEndGameForStoryModeNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public int i32ActID = 0;
		[JsonProperty(JsonConfig.N02)]
		public int i32StageID = 0;
		[JsonProperty(JsonConfig.N03)]
		public ESTAGE_CLEAR_TYPE eStageClearType;
		[JsonProperty(JsonConfig.N04)]
		public int i32ClearCnt;
		/// <summary>
		/// Declared ahead of N05 but matched by key name, so its position does not change how it is
		/// read.
		/// </summary>
		[JsonProperty(JsonConfig.N08)]
		public bool bClearGMRefreshTime;
		[JsonProperty(JsonConfig.N05)]
		public CProvideRewardsInfo cRewardInfo = new CProvideRewardsInfo();
		[JsonProperty(JsonConfig.N06)]
		public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();
		/// <summary>
		/// Defaults to -1, not 0, when the key is absent.
		/// </summary>
		[JsonProperty(JsonConfig.N07)]
		public Int16 i16MailCnt = -1;

	}
} // namespace SytaLin
