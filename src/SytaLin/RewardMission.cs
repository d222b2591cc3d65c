using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CRewardMissionRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CRewardMissionRequest : BaseRequest {

		[JsonProperty(JsonConfig.R01)]
		public int i32MissionID = 0;

	}
	/**
	 * @see CRewardMissionNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CRewardMissionNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public int i32MissionID = 0;
		/// <summary>
		/// Starts as a new instance, so it is never null unless it is reassigned.
		/// </summary>
		[JsonProperty(JsonConfig.N02)]
		public CResultPaymentInfo cResultInfo = new CResultPaymentInfo();

	}
} // namespace SytaLin
