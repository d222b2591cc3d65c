/*
 * Notify snapshot of PvP battle state: maximum and current battle counts, remaining charge time, a
 * defence record count and the defence record list itself.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CLoadPvPBattleInfoNotify : BaseNotify {
    [JsonProperty("N01")] public byte u8MaxPvPBattleCnt;
    [JsonProperty("N02")] public byte u8PvPBattleCnt;
    [JsonProperty("N03")] public short i16RemainChargeTime;
    [JsonProperty("N04")] public short i16DefenceRecordCnt;
    [JsonProperty("N05")] public List<CPvPBattleDefenceRecordInfo> listPvPBattleDefenceRecordInfo = new List<CPvPBattleDefenceRecordInfo>();
  }
}
