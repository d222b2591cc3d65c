/*
 * Request names a character slot and a skill ID. The notify echoes both and adds the skill level,
 * remaining gold and mission updates.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CUpgradeCharSkillRequest : BaseRequest {
    [JsonProperty("R01")] public short i16CharSlot;
    [JsonProperty("R02")] public int i32SkillID;
  }

  public class CUpgradeCharSkillNotify : BaseNotify {
    [JsonProperty("N01")] public short i16CharSlot;
    /// <summary>
    /// Declared int, matching the request's i32SkillID.
    /// </summary>
    [JsonProperty("N02")] public int u8SkillID;
    [JsonProperty("N03")] public byte u8SkillLvl;
    [JsonProperty("N04")] public int i32RemainGold;
    [JsonProperty("N05")] public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();
  }
}
