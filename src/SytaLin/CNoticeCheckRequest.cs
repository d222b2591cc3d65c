/*
 * Request carrying a player ID, store type, client version number, language code string and a
 * local DateTime.
 */
using BraveRix;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CNoticeCheckRequest : BaseRequest {
    [JsonProperty("R01")] public long i64PID;
    [JsonProperty("R02")] public eStoreType StoreType;
    [JsonProperty("R03")] public int i32ClientVersion;
    [JsonProperty("R04")] public string strLanguageCode;
    [JsonProperty("R05")] public System.DateTime dtLocalTime;
  }
}
