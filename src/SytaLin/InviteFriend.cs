/*
 * Request and notify messages for inviting friends. The request lists friend UIDs. The notify
 * returns the invited list, a total invite count, rewards, a mail count and updated missions.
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
	 * @see CInviteFriendRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CInviteFriendRequest : BaseRequest {

		/// <summary>
		/// Has no initializer, so it stays null rather than empty when the key is absent; the same
		/// holds for the notify's first and third lists.
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public List<string> listFriendUID;

	}
	/**
	 * @see CInviteFriendNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CInviteFriendNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public List<string> listInviteFriends;
		[JsonProperty(JsonConfig.N02)]
		public int i32TotalInviteCnt;
		[JsonProperty(JsonConfig.N03)]
		public List<CRewardInfo> listRewardInfo;
		/// <summary>
		/// Defaults to -1 when the key is absent.
		/// </summary>
		[JsonProperty(JsonConfig.N04)]
		public Int16 i16MailCnt = -1;
		[JsonProperty(JsonConfig.N05)]
		public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();

	}
} // namespace SytaLin
