/*
 * Extends BaseRequest with two 16-bit slot numbers, sent under the keys R01 and R02.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CAttachEquipItemRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public short i16CharSlot;
        [JsonProperty("R02")]
        public short i16EquipSlot;
    }
}
