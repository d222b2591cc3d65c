/*
 * Request names the character slot to awaken. The notify echoes that slot and adds an awakening
 * flag, remaining gold, remaining awaken materials and updated mission entries. The `new bool()`
 * and `new int()` initializers start the flag and gold at false and 0.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CAwakenCharRequest : BaseRequest {
    [JsonProperty("R01")] public short i16CharSlot;
  }

  public class CAwakenCharNotify : BaseNotify {
    [JsonProperty("N01")] public short i16CharSlot;
    [JsonProperty("N02")] public bool bIsAwakening = new bool();
    [JsonProperty("N03")] public int i32RemainGold = new int();
    [JsonProperty("N04")] public List<CAwakenMaterialInfo> listRemainMaterialInfo = new List<CAwakenMaterialInfo>();
    [JsonProperty("N05")] public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>( );
  }
}
