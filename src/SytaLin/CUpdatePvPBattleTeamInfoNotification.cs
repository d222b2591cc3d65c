/*
 * Request holds one slot and a team index, and the notify holds a slot-to-team-index dictionary,
 * in the same shape as the party-info pair.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CUpdatePvPBattleTeamInfoRequest : BaseRequest {
    [JsonProperty("R01")] public short i16CharSlot;
    [JsonProperty("R02")] public EPARTY_INDEX eUpdateTeamIdx;
  }

  public class CUpdatePvPBattleTeamInfoNotify : BaseNotify {
    [JsonProperty("N01")] public Dictionary<short, EPARTY_INDEX> DicUpdateTeamInfo = new Dictionary<short, EPARTY_INDEX>();
  }
}
