/*
 * Holds a friend's player ID, a refresh type and the remaining refresh time.
 */
using Newtonsoft.Json;
using GarmeLia.Common;
using System;

namespace SytaLin
{
    [ProtocolMember]
    public class CRefreshFriendTimeInfo
    {
        [JsonProperty("C01")]
        public Int64 i64FriendPID;

        /// <summary>
        /// The keys jump from C01 to C03, so the JSON for this class has no C02 key.
        /// </summary>
        [JsonProperty("C03")]
        public byte u8RefreshType;

        [JsonProperty("C04")]
        public int i32RemainRefreshTime;
    }
}
