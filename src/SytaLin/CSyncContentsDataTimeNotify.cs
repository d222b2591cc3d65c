/*
 * Notify carrying stamina and its charge time, the PvP battle count and its charge time, active
 * buffs, friend refresh times, and a map of remaining special act open times.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin
{
  public class CSyncContentsDataTimeNotify : BaseNotify
  {
    [JsonProperty("N01")]
    public short i16StaminaCnt;
    [JsonProperty("N02")]
    public short i16RemainChargeStaminaTime;
    [JsonProperty("N03")]
    public byte u8PvPBattleCnt;
    [JsonProperty("N04")]
    public short i16RemainChargePvPBattleCntTime;
    [JsonProperty("N05")]
    public List<CBuffInfo> listBuffInfo = new List<CBuffInfo>();
    [JsonProperty("N06")]
    public List<CRefreshFriendTimeInfo> listRefreshFriendTimeInfo = new List<CRefreshFriendTimeInfo>();
    /// <summary>
    /// Keys and values are both int; Newtonsoft writes the int keys as JSON property-name strings.
    /// </summary>
    [JsonProperty("N07")]
    public Dictionary<int, int> DicRemainSpecialActOpenTime = new Dictionary<int, int>();
  }
}
