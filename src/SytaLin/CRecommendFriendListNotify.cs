/*
 * Extends BaseNotify with one list of recommended-friend records under the key N01; it is empty
 * rather than null when the key is absent.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;
    using System.Collections.Generic;

    public class CRecommendFriendListNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public List<CRecommendFriend> listRecommendFriendInfo = new List<CRecommendFriend>();
    }
}
