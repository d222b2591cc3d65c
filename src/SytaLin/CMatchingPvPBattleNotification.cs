/*
 * Request holds a revenge flag and a record index. The notify returns reward gold, the opponent's
 * ID, nickname, team and power, and remaining gold.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CMatchingPvPBattleRequest : BaseRequest {
    [JsonProperty("R01")] public bool bIsRevenge;
    /// <summary>
    /// Starts at -1 instead of 0, so an index left unset is sent as -1.
    /// </summary>
    [JsonProperty("R02")] public long i64RecordIdx = -1;
  }

  public class CMatchingPvPBattleNotify : BaseNotify {
    [JsonProperty("N01")] public int i32RewardGold;
    [JsonProperty("N02")] public long i64OpponentPID;
    [JsonProperty("N03")] public string strNickName;
    [JsonProperty("N04")] public List<CCharInfo> listMatchingTeamInfo = new List<CCharInfo>( );
    [JsonProperty("N05")] public int i32TeamPower;
    [JsonProperty("N06")] public int i32RemainGold = -1;
  }
}
