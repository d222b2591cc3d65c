using Newtonsoft.Json;
using GarmeLia.Common;
using System;

namespace SytaLin
{
    // 미션 정보
    [ProtocolMember]
    public class CMissionInfo
    {
        /// <summary>
        /// The owner ID and target value are kept server-side; the client gets only the ID, the
        /// type and the progress.
        /// </summary>
        [JsonIgnore]
        public Int64 i64PID;

        [JsonProperty("C01")]
        public int i32MissionID;

        [JsonProperty("C02")]
        public EMISSION_PROGRESS_TYPE eProgressType; // 해당 조건 수행 기록

        [JsonIgnore]
        public int i32CompleteValue; // 완료 개수

        /// <summary>
        /// Progress count compared against i32CompleteValue.
        /// </summary>
        [JsonProperty("C03")]
        public int i32CurValue; // 현재 진행 개수

        [JsonIgnore]
        public DateTime dtRefreshTime; // 미션최신화시간
    }
}
