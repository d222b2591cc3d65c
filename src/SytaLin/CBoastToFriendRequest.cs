/*
 * Extends BaseRequest with an opponent's 64-bit id and an EBOAST_TYPE value, each given a JSON
 * key.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CBoastToFriendRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public long i64OpponentPID;
        [JsonProperty("R01")]
        public EBOAST_TYPE eBoastType;
    }
}
