/*
 * Uses the same act-and-stage request as special mode. The notify carries the same N01–N06 fields
 * as the special-mode notify but has no daily stage count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin
{
  public class CStartGameForStoryModeRequest : BaseRequest
  {
    [JsonProperty("R01")]
    public int i32ActID;
    [JsonProperty("R02")]
    public int i32StageID;
  }

  public class CStartGameForStoryModeNotify : BaseNotify
  {
    [JsonProperty("N01")] 
    public int i32GameToken;
    [JsonProperty("N02")]
    public short i16Stamina;
    [JsonProperty("N03")]
    public short i16RemainChargeStaminaTime;
    [JsonProperty("N04")]
    public short i16StressPoint;
    [JsonProperty("N05")]
    public List<CCharInfo> listPartyCharInfo = new List<CCharInfo>();
    /// <summary>
    /// Initialized to an empty instance, so it is not null on a freshly constructed notify.
    /// </summary>
    [JsonProperty("N06")]
    public CReservedStageRewardInfo cReservedStageRewardInfo = new CReservedStageRewardInfo();
  }
}
