/*
 * Request names the opponent's player ID and a list of shorts for the offense team. The notify
 * returns a game token, remaining play count, both teams' character lists and mission updates.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;


namespace SytaLin {

  public class CStartGameForRankingArenaRequest :BaseRequest {
    [JsonProperty("R01")]
    public long i64OpponentPID;
    [JsonProperty("R02")]
    public List<short> listOffenseTeamInfo = new List<short>( );
  }

  public class CStartGameForRankingArenaNotify : BaseNotify {
    [JsonProperty("N01")] public int i32GameToken;
    [JsonProperty("N02")] public byte u8RemainPlayCnt;
    [JsonProperty("N03")] public List<CCharInfo> listPlayerOffenseTeamInfo = new List<CCharInfo>();
    [JsonProperty("N04")] public List<CCharInfo> listOpponentDefenceTeamInfo = new List<CCharInfo>();
    [JsonProperty("N05")]
    public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>( );
  }
}
