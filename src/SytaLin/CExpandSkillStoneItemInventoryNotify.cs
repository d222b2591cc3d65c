using System.Collections.Generic;
using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CExpandSkillStoneItemInventoryNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CExpandSkillStoneItemInventoryNotify : BaseNotify {

		/// <summary>
		/// As a byte, the skill stone capacity is limited to 255.
		/// </summary>
		[JsonProperty(JsonConfig.N01)]
		public byte u8MaxSkillStoneInvCnt;
		/// <summary>
		/// The diamond balance after payment. It follows the same key layout as the other inventory
		/// expansions.
		/// </summary>
		[JsonProperty(JsonConfig.N02)]
		public int i32RemainDiamond;
		[JsonProperty(JsonConfig.N03)]
		public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();

	}
} // namespace SytaLin
