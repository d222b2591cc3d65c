/*
 * Notify message for a special-mode game result; each field is read and written under its
 * JsonConfig key, not under its field name.
 */
using System.Collections.Generic;
using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CEndGameForSpecialModeNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CEndGameForSpecialModeNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public int i32ActID = 0;
		[JsonProperty(JsonConfig.N02)]
		public int i32StageID = 0;
		[JsonProperty(JsonConfig.N03)]
		public ESTAGE_CLEAR_TYPE eStageClearType;
		/// <summary>
		/// Preset to an empty object, so it is non-null when the JSON omits this key.
		/// </summary>
		[JsonProperty(JsonConfig.N04)]
		public CProvideRewardsInfo cRewardInfo = new CProvideRewardsInfo();
		[JsonProperty(JsonConfig.N05)]
		public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();

	}
} // namespace SytaLin
