/*
 * Carries the outcome of attaching a skill stone as a notify, and Newtonsoft.Json writes its
 * fields under the short keys N01 to N05.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;
    using System.Collections.Generic;

    /// <summary>
    /// Reports gold left after the stone is attached.
    /// </summary>
    public class CAttachStoneItemNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public short i16SkillStoneSlot;
        [JsonProperty("N02")]
        public int i32SkillStoneID;
        [JsonProperty("N03")]
        public short i16SkillLvl;
        [JsonProperty("N04")]
        public int i32RemainGold;
        /// <summary>
        /// This list has no initializer, so it stays null and goes out as JSON null unless the
        /// sender fills it.
        /// </summary>
        [JsonProperty("N05")]
        public List<CMissionInfo> listUpdateMissionInfo;
    }
}
