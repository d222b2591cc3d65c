using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CRequestGameFriendRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CRequestGameFriendRequest : BaseRequest {

		/// <summary>
		/// The notify echoes the same player id back.
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public long i64FriendPID = 0;

	}
	/**
	 * @see CRequestGameFriendNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CRequestGameFriendNotify : BaseNotify {

		/// <summary>
		/// Echoes the requested player id so the response can be matched to its request.
		/// </summary>
		[JsonProperty(JsonConfig.N01)]
		public long i64FriendPID = 0;

	}
} // namespace SytaLin
