/*
 * Extends BaseNotify with an item id, a byte rune index, a rune slot, a rune id and the remaining
 * gold, keyed N01 to N05.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CDetachRuneItemNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public long i64ItemDBID;
        [JsonProperty("N02")]
        public byte u8RuneIdx;
        [JsonProperty("N03")]
        public short i16RuneSlot;
        [JsonProperty("N04")]
        public int i32RuneID;
        [JsonProperty("N05")]
        public int i32RemainGold;
    }
}
