/*
 * Request selects an elemental type and a grade; both start at their type's default value. The
 * notify returns the remaining awaken materials, remaining gold and mission updates.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CExchangeAwakeMaterialRequest : BaseRequest {
    [JsonProperty("R01")] public EELEMENTAL_TYPE eElementalType = new EELEMENTAL_TYPE();
    [JsonProperty("R02")] public byte u8Grade = new byte();
  }
  
  public class CExChangeAwakeMaterialNotify : BaseNotify {
    [JsonProperty("N01")] public List<CAwakenMaterialInfo> listRemainAwakeMaterialInfo = new List<CAwakenMaterialInfo>();
    [JsonProperty("N02")] public int i32RemainGold = new int();
    /// <summary>
    /// Has no initializer, so it stays null until assigned and serializes as null under
    /// Newtonsoft's default settings.
    /// </summary>
    [JsonProperty("N03")] public List<CMissionInfo> listUpdateMissionInfo;
  }
}
