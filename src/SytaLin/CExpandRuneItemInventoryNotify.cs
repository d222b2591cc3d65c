using System.Collections.Generic;
using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CExpandRuneItemInventoryNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CExpandRuneItemInventoryNotify : BaseNotify {

		/// <summary>
		/// As a byte, the rune inventory capacity is limited to 255.
		/// </summary>
		[JsonProperty(JsonConfig.N01)]
		public byte u8MaxRuneInvCnt;
		/// <summary>
		/// The diamond balance after payment, sent under the same N02 key as the other expansion
		/// notifies.
		/// </summary>
		[JsonProperty(JsonConfig.N02)]
		public int i32RemainDiamond;
		[JsonProperty(JsonConfig.N03)]
		public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();

	}
} // namespace SytaLin
