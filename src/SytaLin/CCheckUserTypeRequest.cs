using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  /// <summary>
  /// Asks whether the platform user already has an account on the shard.
  /// </summary>
  public class CCheckUserTypeRequest : BaseRequest {
    [JsonProperty("R01")] public int i32ShardID;
    [JsonProperty("R02")] public long i64PID;
    [JsonProperty("R03")] public EPLATFORM_TYPE ePlatformType;
    [JsonProperty("R04")] public string strUID;
    [JsonProperty("R05")] public bool bIsReplace;
  }

  public class CCheckUserTypeNotify : BaseNotify {
    [JsonProperty("N01")] public long i64PID;
    [JsonProperty("N02")] public eUserType UserType;
  }
}
