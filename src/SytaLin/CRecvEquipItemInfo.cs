/*
 * Describes one received equipment item by slot, equipment ID and item database ID.
 */
using Newtonsoft.Json;
using GarmeLia.Common;
using System;

namespace SytaLin
{
    [ProtocolMember]
    public class CRecvEquipItemInfo
    {
        [JsonProperty("C01")]
        public Int16 i16Slot;

        [JsonProperty("C02")]
        public int i32EquipID;

        [JsonProperty("C03")]
        public Int64 i64ItemDBID;
    }
}
