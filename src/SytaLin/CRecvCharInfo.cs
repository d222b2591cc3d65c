/*
 * Describes one received character: slot, character ID, grade, level, reinforce level, awakening
 * flag and a new-character flag, serialized under the keys C01 to C07.
 */
using Newtonsoft.Json;
using GarmeLia.Common;
using System;

namespace SytaLin
{
    [ProtocolMember]
    public class CRecvCharInfo
    {
        [JsonProperty("C01")]
        public Int16 i16Slot;

        [JsonProperty("C02")]
        public int i32CharID;

        [JsonProperty("C03")]
        public byte u8CurGrade;

        [JsonProperty("C04")]
        public byte u8CharLvl;

        [JsonProperty("C05")]
        public byte u8ReinforceLvl;

        [JsonProperty("C06")]
        public bool bIsAwakening;

        [JsonProperty("C07")]
        public bool bIsNewChar;
    }
}
