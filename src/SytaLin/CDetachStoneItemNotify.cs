/*
 * Extends BaseNotify with a stone slot, a stone id, a 16-bit skill level and the remaining diamond
 * count, under the keys N01 to N04.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CDetachStoneItemNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public short i16SkillStoneSlot;
        [JsonProperty("N02")]
        public int i32SkillStoneID;
        [JsonProperty("N03")]
        public short i16SkillLvl;
        [JsonProperty("N04")]
        public int i32RemainDiamond;
    }
}
