/*
 * Notify carrying the list of ranking arena history entries, initialized empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CViewRankingArenaHistoryInfoNotify : BaseNotify {
    [JsonProperty("N01")] public List<CRankingArenaHistoryInfo> listHistoryInfo = new List<CRankingArenaHistoryInfo>();
  }
}
