/*
 * Request names a friend's player ID. The notify returns the daily take count, that friend ID, a
 * profile URL, the refresh type and remaining refresh time, the leader character and mission
 * updates.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CTakeFriendRequest : BaseRequest {
    [JsonProperty("R01")] public long i64FriendPID;
  }

  public class CTakeFriendNotify : BaseNotify {
    [JsonProperty("N01")] public byte u8DailyTakeFriendCnt;
    [JsonProperty("N02")] public long i64FriendPID;
    [JsonProperty("N03")] public string strProfileURL;
    [JsonProperty("N04")] public EREFRESH_FRIEND_TYPE eRefreshFriendType;
    [JsonProperty("N05")] public int i32RemainRefreshTime;
    [JsonProperty("N06")] public CCharInfo cLeaderCharInfo = new CCharInfo();
    [JsonProperty("N07")]
    public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();
  }
}
