/*
 * Carries the login fields from client to server as JSON, each field written under the short key
 * its JsonProperty gives (R01 to R08) instead of its own name.
 */
using BraveRix;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  /// <summary>
  /// Logs the player in; the reply is CLoginNotify.
  /// </summary>
  public class CLoginRequest : BaseRequest {
    [JsonProperty("R01")] public int i32ShardID;
    [JsonProperty("R02")] public long i64PID;
    [JsonProperty("R03")] public string strName;
    [JsonProperty("R04")] public string strProfileURL;
    [JsonProperty("R05")] public eStoreType StoreType;
    [JsonProperty("R06")] public string strLanguageCode;
    [JsonProperty("R07")] public string strDeviceID;
    [JsonProperty("R08")] public string strInstallAppName;
  }
}
