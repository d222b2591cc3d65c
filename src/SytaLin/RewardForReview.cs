using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CRewardForReviewRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CRewardForReviewRequest : BaseRequest {

		/// <summary>
		/// The notify echoes this review type back.
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public EREVIEW_TYPE eReviewType;

	}
	/**
	 * @see CRewardForReviewNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CRewardForReviewNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public EREVIEW_TYPE eReviewType;
		[JsonProperty(JsonConfig.N02)]
		public EREWARD_TYPE eRewardType;
		/// <summary>
		/// The value granted and the resulting total, both to be read according to eRewardType.
		/// </summary>
		[JsonProperty(JsonConfig.N03)]
		public int i32RewardValue = 0;
		[JsonProperty(JsonConfig.N04)]
		public int i32RemainValue = 0;

	}
} // namespace SytaLin
