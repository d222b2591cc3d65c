/*
 * Notify carrying top-rank ranker entries, the same element type as the matching notify's list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CViewRankingArenaTopRankInfoNotify : BaseNotify {
    [JsonProperty("N01")] public List<CRankingArenaRankerInfo> listTopRankInfo = new List<CRankingArenaRankerInfo>();
  }
}
