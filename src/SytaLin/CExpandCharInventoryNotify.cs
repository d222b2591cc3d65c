using System.Collections.Generic;
using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CExpandCharInventoryNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CExpandCharInventoryNotify : BaseNotify {

		/// <summary>
		/// As a byte, the capacity sent can never exceed 255.
		/// </summary>
		[JsonProperty(JsonConfig.N01)]
		public byte u8MaxCharInvCnt;
		/// <summary>
		/// The diamond balance left after the expansion has been paid for.
		/// </summary>
		[JsonProperty(JsonConfig.N02)]
		public int i32RemainDiamond;
		[JsonProperty(JsonConfig.N03)]
		public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();

	}
} // namespace SytaLin
