/*
 * Tracks death match progress, with current and end floor IDs, a reward flag, reset counts and a
 * point total, serialized under the keys C01 to C06.
 */
using Newtonsoft.Json;
using GarmeLia.Common;
using System;

namespace SytaLin
{
    [ProtocolMember]
    public class CDeathMatchInfo
    {
        [JsonProperty("C01")]
        public int i32CurFloorID;

        [JsonProperty("C02")]
        public int i32EndFloorID;

        [JsonProperty("C03")]
        public bool bIsReward;

        [JsonProperty("C04")]
        public byte u8MaxResetCnt;

        [JsonProperty("C05")]
        public byte u8ResetCnt;

        [JsonProperty("C06")]
        public int i32DeathMatchPoint;

        /// <summary>
        /// JsonIgnore leaves dtRefreshChargeTime out of the JSON, so it exists only on the object.
        /// </summary>
        [JsonIgnore]
        public DateTime dtRefreshChargeTime;
    }
}
