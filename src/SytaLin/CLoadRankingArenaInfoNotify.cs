/*
 * Notify carrying ranking arena info, defence and offense team power, and the remaining attacker
 * cool time.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CLoadRankingArenaInfoNotify : BaseNotify {
    [JsonProperty("N01")] public CRankingArenaInfo cRankingArenaInfo = new CRankingArenaInfo();
    [JsonProperty("N03")] public int i32DefenceTeamPower;
    [JsonProperty("N04")] public int i32OffenseTeamPower;
    [JsonProperty("N05")] public int i32RemainAttackerCoolTime;
  }
}
