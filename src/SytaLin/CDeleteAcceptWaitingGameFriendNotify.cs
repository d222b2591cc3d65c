/*
 * Extends BaseNotify with a single 64-bit friend id under the key N01.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CDeleteAcceptWaitingGameFriendNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public long i64FriendPID;
    }
}
