/*
 * Extends BaseRequest with a 16-bit character slot, a 32-bit skill id and a 16-bit stone slot,
 * under the keys R01 to R03.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CAttachStoneItemRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public short i16CharSlot;
        [JsonProperty("R02")]
        public int i32SkillID;
        [JsonProperty("R03")]
        public short i16SkillStoneSlot;
    }
}
