/*
 * Request carries a game token and a win flag. The notify returns the win flag, remaining gold and
 * updated mission entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CEndGameForPvPBattleRequest : BaseRequest {
    [JsonProperty("R01")] public int i32GameToken;
    [JsonProperty("R02")] public bool bIsWin;
  }

  public class CEndGameForPvPBattleNotify : BaseNotify {
    [JsonProperty("N01")] public bool bIsWin;
    /// <summary>
    /// Starts at -1, so a notify whose JSON lacks N02 deserializes with -1 here rather than 0.
    /// </summary>
    [JsonProperty("N02")] public int i32RemainGold = -1;
    [JsonProperty("N03")]
    public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>( );
  }
}
