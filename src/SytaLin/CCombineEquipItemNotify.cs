/*
 * Extends BaseNotify with the combined item's slot, id and 64-bit id, the two input slots, and the
 * remaining material and gold counts, keyed N01 to N07.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CCombineEquipItemNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public short i16CombineEquipSlot;
        [JsonProperty("N02")]
        public int i32CombineEquipID;
        [JsonProperty("N03")]
        public long i64CombineEquipDBID;
        [JsonProperty("N04")]
        public short i16MainSlot;
        [JsonProperty("N05")]
        public short i16SubSlot;
        [JsonProperty("N06")]
        public int i32RemainEquipMaterialCnt;
        [JsonProperty("N07")]
        public int i32RemainGold;
    }
}
