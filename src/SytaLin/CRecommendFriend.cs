/*
 * Describes one recommended friend: player ID, nickname, player level, main character ID and that
 * character's level, grade, reinforce level and awakening flag.
 */
using Newtonsoft.Json;
using GarmeLia.Common;
using System;

namespace SytaLin
{
    // 추천 친구
    [ProtocolMember]
    public class CRecommendFriend
    {
        /// <summary>
        /// JsonIgnore keeps i32Idx on the object but out of the serialized recommendation.
        /// </summary>
        [JsonIgnore]
        public int i32Idx;

        [JsonProperty("C01")]
        public Int64 i64PID; // 플레이어ID

        [JsonProperty("C02")]
        public string strNickName; // 추천 닉네임

        [JsonProperty("C03")]
        public byte u8PlayerLvl;

        [JsonProperty("C04")]
        public int i32MainCharID; // 대표 캐릭터ID

        [JsonProperty("C05")]
        public byte u8CharLvl;

        [JsonProperty("C06")]
        public byte u8CurGrade;

        [JsonProperty("C07")]
        public byte u8ReinforceLvl;

        [JsonProperty("C08")]
        public bool bIsAwakening;
    }
}
