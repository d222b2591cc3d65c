/*
 * Pairs a payment type with a value; i32PrevValue is JsonIgnore, so only the type and the value
 * are serialized.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin
{
    [ProtocolMember]
    public class CRecvPaymentInfo
    {
        [JsonProperty("C01")]
        public EPAYMENT_TYPE ePaymentType;

        [JsonIgnore]
        public int i32PrevValue;

        [JsonProperty("C02")]
        public int i32Value;
    }
}
