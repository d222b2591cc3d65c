/*
 * Request names a friend's player ID. The notify echoes that ID with a list of character entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CViewCharListForVisitFriendRequest : BaseRequest {
    [JsonProperty("R01")] public long i64FriendPID;
  }

  public class CViewCharListForVisitFriendNotify : BaseNotify {
    [JsonProperty("N01")] public long i64FriendPID;
    [JsonProperty("N02")] public List<CCharInfo> listCharInfo = new List<CCharInfo>( );
  }
}
