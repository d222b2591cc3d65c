/*
 * Extends BaseRequest with a single 64-bit friend id under the key R01.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CDeleteGameFriendRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public long i64FriendPID;
    }
}
