/*
 * Extends BaseRequest with a 64-bit item id, a byte rune index (0 to 255) and a 16-bit slot, under
 * the keys R01 to R03.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CAttachRuneItemRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public long i64ItemDBID;
        [JsonProperty("R02")]
        public byte u8RuneIdx;
        [JsonProperty("R03")]
        public short i16RuneSlot;
    }
}
