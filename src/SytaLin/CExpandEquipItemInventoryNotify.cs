using System.Collections.Generic;
using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CExpandEquipItemInventoryNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CExpandEquipItemInventoryNotify : BaseNotify {

		/// <summary>
		/// Has the same shape and keys as the other Expand*InventoryNotify classes. A byte capacity
		/// is limited to 0..255.
		/// </summary>
		[JsonProperty(JsonConfig.N01)]
		public byte u8MaxEquipInvCnt;
		/// <summary>
		/// The diamond balance after paying for the expansion.
		/// </summary>
		[JsonProperty(JsonConfig.N02)]
		public int i32RemainDiamond;
		[JsonProperty(JsonConfig.N03)]
		public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();

	}
} // namespace SytaLin
