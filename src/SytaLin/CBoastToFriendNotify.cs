/*
 * Extends BaseNotify with an opponent id, a point count, a gold count and a boast record, each
 * bound to a JSON key.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CBoastToFriendNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public long i64OpponentPID;
        [JsonProperty("N02")]
        public int i32SocialPoint;
        [JsonProperty("N01")]
        public CBoastInfo cBoastInfo;
        [JsonProperty("N02")]
        public int i32RemainGold;
    }
}
