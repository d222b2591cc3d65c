/*
 * Notify opening a PvP battle with a game token, remaining battle count and charge time, and a
 * revenge flag with record index. It also carries the team's character list and updated mission
 * entries; the record index starts at -1.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {


  public class CStartGameForPvPBattleNotify : BaseNotify {
    [JsonProperty("N01")] public int i32GameToken;
    [JsonProperty("N02")] public byte u8RemainPvPBattleCnt = new byte();
    [JsonProperty("N03")] public short i16RemainChargePvPBattleTime;
    [JsonProperty("N04")] public bool bIsRevenge;
    [JsonProperty("N05")] public long i64RecordIdx = -1;
    [JsonProperty("N06")] public List<CCharInfo> listTeamInfo = new List<CCharInfo>();
    [JsonProperty("N07")] public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();
  }
}
