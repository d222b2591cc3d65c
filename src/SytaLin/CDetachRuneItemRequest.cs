/*
 * Extends BaseRequest with a 64-bit item id and a byte rune index under the keys R01 and R02.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CDetachRuneItemRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public long i64ItemDBID;
        [JsonProperty("R02")]
        public byte u8RuneIdx;
    }
}
