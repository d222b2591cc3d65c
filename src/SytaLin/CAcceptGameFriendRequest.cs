/*
 * Extends BaseRequest with one 64-bit friend id, sent under the JSON key R01.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CAcceptGameFriendRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public long i64FriendPID;
    }
}
