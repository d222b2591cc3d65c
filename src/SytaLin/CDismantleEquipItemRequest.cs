/*
 * Extends BaseRequest with a 16-bit equip slot and a bool flag under the keys R01 and R02.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CDismantleEquipItemRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public short i16EquipSlot;
        [JsonProperty("R02")]
        public bool bIs2thAgree;
    }
}
