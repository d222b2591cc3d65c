/*
 * Request and notify both carry a single list of shorts for the ranking arena defence team, keyed
 * R01 and N01.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CUpdateRankingArenaDefenceTeamInfoRequest : BaseRequest {
    [JsonProperty("R01")] public List<short> listDefenceTeamInfo = new List<short>();
  }
  public class CUpdateRankingArenaDefenceTeamInfoNotify : BaseNotify {
    [JsonProperty("N01")] public List<short> listDefenceTeamInfo = new List<short>();
  }
}
