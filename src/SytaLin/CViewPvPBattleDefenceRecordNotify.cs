/*
 * Notify carrying a list of PvP defence record entries, the same element type used by the load
 * notify.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CViewPvPBattleDefenceRecordNotify : BaseNotify {
    [JsonProperty("N01")]
    public List<CPvPBattleDefenceRecordInfo> listPvPBattleDefenceRecordInfo = new List<CPvPBattleDefenceRecordInfo>();

  }
}
