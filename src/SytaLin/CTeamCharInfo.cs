/*
 * Describes one team member's character by ID, grade, level, reinforce level and awakening flag,
 * serialized under the keys C01 to C05.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin
{
    [ProtocolMember]
    public class CTeamCharInfo
    {
        [JsonProperty("C01")]
        public int i32CharID;

        [JsonProperty("C02")]
        public byte u8CurGrade;

        [JsonProperty("C03")]
        public byte u8CharLvl;

        [JsonProperty("C04")]
        public byte u8ReinforceLvl;

        [JsonProperty("C05")]
        public bool bIsAwakening;
    }
}
