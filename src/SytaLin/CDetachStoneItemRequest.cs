/*
 * Extends BaseRequest with a 16-bit character slot and a 32-bit skill id under the keys R01 and
 * R02.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CDetachStoneItemRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public short i16CharSlot;
        [JsonProperty("R02")]
        public int i32SkillID;
    }
}
