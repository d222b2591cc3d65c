/*
 * Extends BaseNotify with the slots, equip type and ids of an equip item, plus a detach record,
 * under the keys N01 to N06.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CAttachEquipItemNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public short i16CharSlot;
        [JsonProperty("N02")]
        public short i16EquipSlot;
        [JsonProperty("N03")]
        public EEQUIP_TYPE eEquipType;
        [JsonProperty("N04")]
        public int i32EquipID;
        [JsonProperty("N05")]
        public long i64ItemDBID;
        /// <summary>
        /// This field has no initializer, so it stays null when key N06 is absent from the JSON.
        /// </summary>
        [JsonProperty("N06")]
        public CDetachEquipItemInfo cDetachEquipItemInfo;
    }
}
