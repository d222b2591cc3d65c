/*
 * Notify payload carrying a remaining diamond count and a payment result under short JSON keys;
 * the result object starts as an empty instance.
 */
using GarmeLia.Common;
using Newtonsoft.Json;

namespace SytaLin {

  public class CAddRewardForNewPvPBattleNotify : BaseNotify {
    [JsonProperty("N01")] public int i32RemainDiamond;
    [JsonProperty("N02")] public CResultPaymentInfo cResultInfo = new CResultPaymentInfo();
  }
}
