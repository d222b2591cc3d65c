/*
 * Describes an event entry by game mode, condition value, event type, a short value and the
 * remaining event time, serialized under the keys C01 to C05.
 */
using Newtonsoft.Json;
using GarmeLia.Common;
using System;

namespace SytaLin
{
    [ProtocolMember]
    public class CEventInfo
    {
        [JsonProperty("C01")]
        public EGAME_MODE eGameMode;

        [JsonProperty("C02")]
        public int i32ConditionValue;

        [JsonProperty("C03")]
        public EEVENT_TYPE eEventType;

        [JsonProperty("C04")]
        public Int16 i16Value;

        /// <summary>
        /// A plain int, so the unit of the remaining time is set by whoever fills it.
        /// </summary>
        [JsonProperty("C05")]
        public int i32RemainEventTime;
    }
}
