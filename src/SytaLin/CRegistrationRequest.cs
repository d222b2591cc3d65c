/*
 * Holds the registration request and its reply as JSON messages, each field written under the
 * short key its JsonProperty gives (R.. in the request, N.. in the reply) instead of its own name.
 */
using System;
using BraveRix;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  /// <summary>
  /// Registers a new account for the platform user.
  /// </summary>
  public class CRegistrationRequest : BaseRequest {
    [JsonProperty("R01")] public int i32ShardID;
    [JsonProperty("R02")] public EPLATFORM_TYPE ePlatformType;
    [JsonProperty("R03")] public string strUID;
    [JsonProperty("R04")] public string strName;
    [JsonProperty("R06")] public string strProfileURL;
    [JsonProperty("R07")] public eStoreType storeType;
    [JsonProperty("R08")] public string strLanguageCode;
    [JsonProperty("R09")] public DateTime dtLocalTime;
    [JsonProperty("R10")] public string strDeviceID;
  }

  public class CRegistrationNotify : BaseNotify {
    [JsonProperty("N01")] public EPLATFORM_TYPE ePlatformType;
    [JsonProperty("N02")] public long i64PID;
    [JsonProperty("N03")] public string strUID;
    [JsonProperty("N04")] public string strName;
    [JsonProperty("N05")] public string strNickName;
    [JsonProperty("N06")] public bool bIsOpenProfile;
    [JsonProperty("N07")] public int i32GMTTime;
  }
}
