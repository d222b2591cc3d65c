/*
 * Identifies one detached equipment item by slot, equipment type, equipment ID and item database
 * ID, serialized under the keys C01 to C04.
 */
using Newtonsoft.Json;
using GarmeLia.Common;
using System;

namespace SytaLin
{
    [ProtocolMember]
    public class CDetachEquipItemInfo
    {
        [JsonProperty("C01")]
        public short i16EquipSlot;

        [JsonProperty("C02")]
        public EEQUIP_TYPE eEquipType;

        [JsonProperty("C03")]
        public int i32EquipID;

        [JsonProperty("C04")]
        public Int64 i64ItemDBID;
    }
}
