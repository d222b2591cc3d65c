/*
 * Request and notify messages for sending social points to a friend by PID. The notify returns the
 * remaining points, the friend PID, a refresh type, the remaining refresh time, a mail count and
 * updated missions.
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
	 * @see CSendSocialPointToFriendRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CSendSocialPointToFriendRequest : BaseRequest {

		[JsonProperty(JsonConfig.R01)]
		public long i64FriendPID = 0;

	}
	/**
	 * @see CSendSocialPointToFriendNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CSendSocialPointToFriendNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public int i32RemainSocialPoint = 0;
		[JsonProperty(JsonConfig.N02)]
		public long i64FriendPID = 0;
		[JsonProperty(JsonConfig.N03)]
		public EREFRESH_FRIEND_TYPE eRefreshFriendType;
		/// <summary>
		/// Starts at 0 and stays 0 when the key is absent.
		/// </summary>
		[JsonProperty(JsonConfig.N04)]
		public int i32RemainRefreshTime = 0;
		/// <summary>
		/// Defaults to -1 when the key is absent.
		/// </summary>
		[JsonProperty(JsonConfig.N05)]
		public Int16 i16MailCnt = -1;
		[JsonProperty(JsonConfig.N06)]
		public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();

	}
} // namespace SytaLin
