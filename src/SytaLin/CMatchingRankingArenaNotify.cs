/*
 * Notify carrying a list of ranker entries for ranking arena matching, initialized empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CMatchingRankingArenaNotify : BaseNotify {
    [JsonProperty("N01")] public List<CRankingArenaRankerInfo> listMatchingInfo = new List<CRankingArenaRankerInfo>();
  }
}
