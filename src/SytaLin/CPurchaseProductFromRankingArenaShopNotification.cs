/*
 * Has the same shape as the death match shop pair, but the notify reports remaining ranking arena
 * points instead.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CPurchaseProductFromRankingArenaShopRequest : BaseRequest {
    [JsonProperty("R01")] public int i32ID;
  }

  public class CPurchaseProductFromRankingArenaShopNotify : BaseNotify {
    [JsonProperty("N01")] public int i32RemainRankingArenaPoint;
    [JsonProperty("N02")] public CResultPaymentInfo cResultInfo;
    [JsonProperty("N03")] public CBuffInfo cBuffInfo;
  }
}
