/*
 * Request picks an act and a stage by ID. The notify returns a game token, stamina and its charge
 * time, stress points, party characters, reserved stage reward info and a daily special stage
 * count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin
{
  public class CStartGameForSpecialModeRequest : BaseRequest
  {
    [JsonProperty("R01")]
    public int i32ActID;
    [JsonProperty("R02")]
    public int i32StageID;
  }

  public class CStartGameForSpecialModeNotify : BaseNotify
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
    [JsonProperty("N06")]
    public CReservedStageRewardInfo cReservedStageRewardInfo = new CReservedStageRewardInfo();
    [JsonProperty("N07")]
    public short i16DailySpecialStageCnt;
  }
}
