/*
 * Request and notify carry the same two flags, open profile and block message, under R01/R02 and
 * N01/N02.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CUpdateUserGameConfigRequest : BaseRequest {
    [JsonProperty("R01")] public bool bIsOpenProfile;
    [JsonProperty("R02")] public bool bIsBlockMessage;
  }

  public class CUpdateUserGameConfigNotify : BaseNotify {
    [JsonProperty("N01")] public bool bIsOpenProfile;
    [JsonProperty("N02")] public bool bIsBlockMessage;
  }
}
