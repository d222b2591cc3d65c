/*
 * Carries a friend entry's player ID, nickname, character ID, and that character's grade,
 * reinforce level and awakening flag, serialized by Newtonsoft.Json under the short keys C01 to
 * C06.
 */
using Newtonsoft.Json;
using GarmeLia.Common;
using System;

namespace SytaLin
{
    // 수락중 친구 정보
    [ProtocolMember]
    public class CAcceptWaitingFriendInfo
    {
        [JsonProperty("C01")]
        public Int64 i64PID;

        [JsonProperty("C02")]
        public string strNickName;

        [JsonProperty("C03")]
        public int i32CharID; // 대표 캐릭터 ID

        [JsonProperty("C04")]
        public byte u8CurGrade;

        [JsonProperty("C05")]
        public byte u8ReinforceLvl;

        [JsonProperty("C06")]
        public bool bIsAwakening;
    }
}
