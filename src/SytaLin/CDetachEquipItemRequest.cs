/*
 * Extends BaseRequest with a 16-bit character slot and an EEQUIP_TYPE, keyed R01 and R02.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CDetachEquipItemRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public short i16CharSlot;
        [JsonProperty("R02")]
        public EEQUIP_TYPE eEquipType;
    }
}
