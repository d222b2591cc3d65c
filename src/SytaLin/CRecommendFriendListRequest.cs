/*
 * Extends BaseRequest with a byte player level (0 to 255) under the key R01.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CRecommendFriendListRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public byte u8PlayerLvl;
    }
}
