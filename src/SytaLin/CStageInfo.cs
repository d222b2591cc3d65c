/*
 * Describes one stage record: act and stage IDs, clear time, clear count and the IDs of characters
 * that cleared it.
 */
using Newtonsoft.Json;
using GarmeLia.Common;
using System;
using System.Collections.Generic;

namespace SytaLin
{
    [ProtocolMember]
    public class CStageInfo // 스테이지(시나리오)
    {

        [JsonProperty("C01")]
        public int i32ActID; // Act1(시나리오1)

        [JsonProperty("C02")]
        public int i32StageID; // Normal1(일반1단계)
 
        [JsonProperty("C03")]
        public Int16 i16ClearTime; // 클리어시간
        
        [JsonProperty("C04")]
        public int i32ClearCnt; // 클리어 횟수

        /// <summary>
        /// Starts empty rather than null, so IDs can be added without a null check.
        /// </summary>
        [JsonProperty("C05")]
        public List<int> listClearCharID = new List<int>(); // 캐릭터가 스테이지를 클리어한 ID
    }
}
