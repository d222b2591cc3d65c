/*
 * Request carrying a single 64-bit player ID under key R01.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CLoginForCommunityRequest : BaseRequest {
    [JsonProperty("R01")] public long i64PID;
  }
}
