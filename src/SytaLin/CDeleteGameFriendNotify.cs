/*
 * Extends BaseNotify with a 64-bit friend id and a byte count (0 to 255) under the keys N01 and
 * N02.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CDeleteGameFriendNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public long i64FriendPID;
        [JsonProperty("N02")]
        public byte u8DailyDelGameFriendCnt;
    }
}
