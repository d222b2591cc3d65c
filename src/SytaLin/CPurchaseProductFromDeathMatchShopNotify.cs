/*
 * Request names a product by ID. The notify returns remaining death match points, a payment result
 * and buff info, and both objects stay null until assigned.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CPurchaseProductFromDeathMatchShopRequest : BaseRequest {
    [JsonProperty("R01")] public int i32ID;
  }

  public class CPurchaseProductFromDeathMatchShopNotify : BaseNotify {
    [JsonProperty("N01")] public int i32RemainDeathMatchPoint;
    [JsonProperty("N02")] public CResultPaymentInfo cResultInfo;
    [JsonProperty("N03")] public CBuffInfo cBuffInfo;
  }
}
