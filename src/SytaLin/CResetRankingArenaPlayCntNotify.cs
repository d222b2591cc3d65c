/*
 * Notify with remaining play count, reset count and remaining diamonds, all defaulting to zero.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CResetRankingArenaPlayCntNotify : BaseNotify {
    [JsonProperty("N01")] public byte u8RemainPlayCnt;
    [JsonProperty("N02")] public byte u8ResetCnt;
    [JsonProperty("N03")] public int i32RemainDiamond;
  }
}
