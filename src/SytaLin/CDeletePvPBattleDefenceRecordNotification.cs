/*
 * Request and notify each carry only a defence record index, under keys R01 and N01.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CDeletePvPBattleDefenceRecordRequest : BaseRequest {
    [JsonProperty("R01")] public long i64RecordIdx;
  }

  public class CDeletePvPBattleDefenceRecordNotify : BaseNotify {
    [JsonProperty("N01")] public long i64RecordIdx;
  }
}
