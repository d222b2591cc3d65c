/*
 * Notify with the remove-cool-time count and remaining diamonds; the diamond count defaults to -1.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CRemoveRankingArenaCoolTimeNotify : BaseNotify {
    [JsonProperty("N01")] public byte u8RemoveCoolTimeCnt;
    [JsonProperty("N02")] public int i32RemainDiamond = -1;
  }
}
