using System.Collections.Generic;
using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CReceiveMailRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CReceiveMailRequest : BaseRequest {

		/// <summary>
		/// The mail id is 64-bit.
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public long i64MailID = 0;

	}
	/**
	 * @see CReceiveMailNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CReceiveMailNotify : BaseNotify {

		/// <summary>
		/// Always non-null by default.
		/// </summary>
		[JsonProperty(JsonConfig.N01)]
		public CRecvMailInfo cRecvMailInfo = new CRecvMailInfo();
		[JsonProperty(JsonConfig.N02)]
		public List<CMissionInfo> listUpdateMissionInfo;

	}
} // namespace SytaLin
