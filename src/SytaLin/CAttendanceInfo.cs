/*
 * Holds an attendance count with a payment type and an integer value, serialized by
 * Newtonsoft.Json under the keys C01 to C03.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin
{
    [ProtocolMember]
    public class CAttendanceInfo
    {
        [JsonProperty("C01")]
        public byte u8AttendanceCnt;

        [JsonProperty("C02")]
        public EPAYMENT_TYPE ePaymentType;

        [JsonProperty("C03")]
        public int i32Value;
    }
}
