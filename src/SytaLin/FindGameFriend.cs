using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CFindGameFriendRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CFindGameFriendRequest : BaseRequest {

		/// <summary>
		/// Has no initializer, so it stays null if the key is missing from the request.
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public string strNickName;

	}
	/**
	 * @see CFindGameFriendNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CFindGameFriendNotify : BaseNotify {

		/// <summary>
		/// The player id is a 64-bit long. It is also sent as i64FriendPID in the friend request
		/// and social point messages.
		/// </summary>
		[JsonProperty(JsonConfig.N01)]
		public long i64FriendPID = 0;
		[JsonProperty(JsonConfig.N02)]
		public string strFriendNickName;
		[JsonProperty(JsonConfig.N03)]
		public int i32CharID = 0;
		/// <summary>
		/// The level, grade and reinforce level are each bytes, so each stays within 0..255.
		/// </summary>
		[JsonProperty(JsonConfig.N04)]
		public byte u8CharLvl = 0;
		[JsonProperty(JsonConfig.N05)]
		public byte u8CurGrade = 0;
		[JsonProperty(JsonConfig.N06)]
		public byte u8ReinforceLvl = 0;

	}
} // namespace SytaLin
