/*
 * Extends BaseNotify with slots, an equip type and ids under the keys N01 to N05.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CDetachEquipItemNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public short i16CharSlot;
        /// <summary>
        /// Unlike the attach message, N02 here holds the type and N03 holds the slot.
        /// </summary>
        [JsonProperty("N02")]
        public EEQUIP_TYPE eEquipType;
        [JsonProperty("N03")]
        public short i16EquipSlot;
        [JsonProperty("N04")]
        public int i32EquipID;
        [JsonProperty("N05")]
        public long i64ItemDBID;
    }
}
