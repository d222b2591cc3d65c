/*
 * Describes one received rune by its slot and rune ID.
 */
using Newtonsoft.Json;
using GarmeLia.Common;
using System;

namespace SytaLin
{
    [ProtocolMember]
    public class CRecvRuneItemInfo
    {
        [JsonProperty("C01")]
        public Int16 i16Slot;

        [JsonProperty("C02")]
        public int i32RuneID;
    }
}
