/*
 * Request carrying one tutorial ID under key R01.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CProgressTutorialRequest : BaseRequest {
    [JsonProperty("R01")] public int i32TutorialID;
  }
}
