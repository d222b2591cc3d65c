/*
 * Request identifies a user by platform type and UID string. The notify returns an existence flag,
 * a nickname and a player level.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CIsExistPlatformUserRequest : BaseRequest {
    [JsonProperty("R01")] public EPLATFORM_TYPE ePlatformType;
    [JsonProperty("R02")] public string strUID;
  }

  public class CIsExistPlatformUserNotify : BaseNotify {
    [JsonProperty("N01")] public bool bIsExistUser;
    [JsonProperty("N02")] public string strNickName;
    [JsonProperty("N03")] public byte u8PlayerLvl;
  }
}
