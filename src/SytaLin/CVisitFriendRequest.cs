/*
 * Request names a friend's player ID. The notify returns that ID, the friend's player level and
 * the party character list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CVisitFriendRequest : BaseRequest {
    [JsonProperty("R01")] public long i64FriendPID;
  }

  public class CVisitFriendNotify : BaseNotify {
    [JsonProperty("N01")] public long i64FriendPID;
    [JsonProperty("N02")] public byte u8FriendPlayerLvl;
    [JsonProperty("N03")] public List<CCharInfo> listPartyCharInfo = new List<CCharInfo>();
  }
}
