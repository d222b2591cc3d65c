/*
 * Request and notify each carry a single history index, keyed R01 and N01 on the wire.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CDeleteRankingArenaHistoryRequest : BaseRequest {
    [JsonProperty("R01")] public long i64HistoryIdx;
  }

  public class CDeleteRankingArenaHistoryNotify : BaseNotify {
    [JsonProperty("N01")] public long i64HistoryIdx;
  }
}
