using Newtonsoft.Json;
using GarmeLia.Common;
using System;

namespace SytaLin
{
    // 친구 정보
    [ProtocolMember]
    public class CFriendInfo
    {
        [JsonProperty("C01")]
        public Int64 i64PID; // 플레이어 ID

        [JsonProperty("C02")]
        public string strNickName; // 닉네임

        [JsonProperty("C03")]
        public int i32CharID; // 대표 캐릭터 ID

        [JsonProperty("C04")]
        public byte u8CharLvl;

        /// <summary>
        /// Elapsed time since last login, sent instead of a timestamp.
        /// </summary>
        [JsonProperty("C05")]
        public int i32ElapseLastLoginTime; // 마지막 접속 시간(경과시간)
        
        [JsonProperty("C06")]
        public byte u8CurGrade;

        [JsonProperty("C07")]
        public byte u8ReinforceLvl;

        [JsonProperty("C08")]
        public bool bIsAwakening;

        /// <summary>
        /// These two flags sort friends on the server and are not sent to the client.
        /// </summary>
        [JsonIgnore]
        public bool bIsGameFriend; // 게임에 있는 친구(지인)

        [JsonIgnore]
        public bool bIsbQuiescenceFriend; // 잠자고 있는 친구
    }
}
