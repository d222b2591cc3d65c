/*
 * Extends BaseNotify with an equip slot, the gained and remaining material counts, a rune record
 * and a mission list, under the keys N01 to N05.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;
    using System.Collections.Generic;

    public class CDismantleEquipItemNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public short i16EquipSlot;
        [JsonProperty("N02")]
        public int i32IncEquipMaterialCnt;
        [JsonProperty("N03")]
        public int i32RemainEquipMaterialCnt;
        /// <summary>
        /// This record has no initializer, so it is null unless key N04 is present.
        /// </summary>
        [JsonProperty("N04")]
        public CRecvRuneItemInfo cRuneInfo;
        [JsonProperty("N05")]
        public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();
    }
}
