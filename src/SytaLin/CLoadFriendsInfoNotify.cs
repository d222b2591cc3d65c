/*
 * Extends BaseNotify with four lists: friends, friends waiting for acceptance, refresh times and
 * invite strings, under the keys N01 to N04.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;
    using System.Collections.Generic;

    public class CLoadFriendsInfoNotify : BaseNotify
    {
        /// <summary>
        /// Every list starts empty, so a key absent from the JSON leaves an empty list rather than
        /// null.
        /// </summary>
        [JsonProperty("N01")]
        public List<CFriendInfo> listFriendInfo = new List<CFriendInfo>();
        [JsonProperty("N02")]
        public List<CAcceptWaitingFriendInfo> listAcceptWaitingFriendInfo = new List<CAcceptWaitingFriendInfo>();
        [JsonProperty("N03")]
        public List<CRefreshFriendTimeInfo> listRefreshFriendTimeInfo = new List<CRefreshFriendTimeInfo>();
        [JsonProperty("N04")]
        public List<string> listInviteFriends = new List<string>();
    }
}
