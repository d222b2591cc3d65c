using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin
{
    [ProtocolMember]
    public class CBuffInfo // 버프 정보
    {
        /// <summary>
        /// This ID is also the lookup key into the base buff table.
        /// </summary>
        [JsonProperty("C01")]
        public int i32BuffID; // 버프DB ID. DicBaseBuffData[]의 index.

        [JsonProperty("C02")]
        public EBUFF_TYPE eBuffType; // 버프 종류

        [JsonProperty("C03")]
        public int i32BuffGroupID; // 버프 그룹ID

        [JsonProperty("C04")]
        public byte u8BuffLvl; // 버프 레벨(중복적용시 높은 수치 우선)

        [JsonProperty("C05")]
        public int i32Value; // 버프 수치 // Target 다른 Value 체크.

        [JsonProperty("C06")]
        public bool bCanExpired; // 버프만료가능 여부

        /// <summary>
        /// -1 means the buff has no duration.
        /// </summary>
        [JsonProperty("C07")]
        public int i32RemainBuffTime; // 남은 지속시간(-1이면 지속안됨) 
    }
}
