/*
 * Extends BaseRequest with a main and a sub 16-bit slot, sent under the keys R01 and R02.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CCombineEquipItemRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public short i16MainSlot;
        [JsonProperty("R02")]
        public short i16SubSlot;
    }
}
