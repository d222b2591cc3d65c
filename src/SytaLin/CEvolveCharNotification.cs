/*
 * Request names a main slot and a list of sub slots. The notify echoes both and reports grade,
 * character level, reinforcer level, opened skill IDs, remaining gold and mission updates.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CEvolveCharRequest : BaseRequest {
    [JsonProperty("R01")] public short i16MainSlot;
    /// <summary>
    /// Starts empty rather than null, so serializing an unfilled request yields an empty array.
    /// </summary>
    [JsonProperty("R02")] public List<short> listSubSlot = new List<short>();
  }

  public class CEvolveCharNotify : BaseNotify {
    [JsonProperty("N01")] public short i16MainSlot;
    [JsonProperty("N02")] public byte u8CurGrade;
    [JsonProperty("N03")] public byte u8CharLvl;
    [JsonProperty("N04")] public byte u8ReinforcerLvl;
    [JsonProperty("N05")] public List<int> listOpenSkill = new List<int>();
    [JsonProperty("N06")] public List<short> listSubSlot = new List<short>();
    [JsonProperty("N07")] public int i32RemainGold;
    [JsonProperty("N08")]
    public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();
  }
}
