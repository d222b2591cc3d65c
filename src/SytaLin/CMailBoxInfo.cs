/*
 * Describes one mailbox entry: mail ID, nickname, payment type, item ID and count, extra character
 * data, a comment string and expiry settings, serialized under the keys C01 to C09.
 */
using Newtonsoft.Json;
using GarmeLia.Common;
using System;

namespace SytaLin
{
    [ProtocolMember]
    public class CMailBoxInfo
    {
        [JsonProperty("C01")]
        public Int64 i64MailID;

        [JsonProperty("C02")]
        public string strNickName;

        [JsonProperty("C03")]
        public EPAYMENT_TYPE ePaymentType;

        [JsonProperty("C04")]
        public int i32ItemID;

        [JsonProperty("C05")]
        public int i32ItemCnt;

        /// <summary>
        /// Has no initializer, so it stays null unless set, and Newtonsoft.Json then writes C06 as
        /// null by default.
        /// </summary>
        [JsonProperty("C06")]
        public CCharExtraInfo cCharExtraInfo;

        [JsonProperty("C07")]
        public string strExtraComments;

        [JsonProperty("C08")]
        public bool bCanExpired;

        [JsonProperty("C09")]
        public int i32RemainExpireTime;
    }
}
