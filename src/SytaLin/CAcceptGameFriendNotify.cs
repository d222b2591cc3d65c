/*
 * Extends BaseNotify with one friend record and a mission list, both serialized by Newtonsoft.Json
 * under the short keys N01 and N02.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;
    using System.Collections.Generic;

    public class CAcceptGameFriendNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public CFriendInfo cFriendInfo = new CFriendInfo();
        [JsonProperty("N02")]
        public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();
    }
}
