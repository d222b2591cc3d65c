/*
 * Uses the same token-and-win-flag request shape as the PvP end-game message. The notify adds the
 * resulting rank and a cool time that defaults to -1.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CEndGameForRankingArenaRequest : BaseRequest {
    [JsonProperty("R01")] public int i32GameToken;
    [JsonProperty("R02")] public bool bIsWin;
  }
  public class CEndGameForRankingArenaNotify : BaseNotify {
    [JsonProperty("N01")] public bool bIsWin;
    [JsonProperty("N02")] public int i32Rank;
    [JsonProperty("N03")] public int i3RemainAttakerCoolTime = -1;
  }
}
