/*
 * Request names a defence record index. The notify echoes that index alongside the remaining gold.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CRewardPvPBattleDefenceRequest : BaseRequest {
    [JsonProperty("R01")] public long i64RecordIdx;
  }

  public class CRewardPvPBattleDefenceNotify : BaseNotify {
    [JsonProperty("N01")] public long i64RecordIdx;
    [JsonProperty("N02")] public int i32RemainGold;
  }
}
