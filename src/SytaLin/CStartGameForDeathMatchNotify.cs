/*
 * Notify message for starting a death-match game, carrying a game token, a floor identifier, party
 * characters and updated missions under JsonConfig keys.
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
	 * @see CStartGameForDeathMatchNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CStartGameForDeathMatchNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public int i32GameToken = 0;
		[JsonProperty(JsonConfig.N02)]
		public int i32FloorID = 0;

		/// <summary>
		/// Both lists start empty, so a missing key yields an empty list, not null.
		/// </summary>
		[JsonProperty(JsonConfig.N03)]
		public List<CCharInfo> listPartyCharInfo = new List<CCharInfo>();
		[JsonProperty(JsonConfig.N04)]
		public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();

	}
} // namespace SytaLin
