/*
 * Request and notify share the EREVIEW_TYPE field, and the notify adds a mail count.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CRewardReviewRequest : BaseRequest {
    [JsonProperty("R01")] public EREVIEW_TYPE eReviewType;
  }

  public class CRewardReviewNotify : BaseNotify {
    [JsonProperty("N01")] public EREVIEW_TYPE eReviewType;
    [JsonProperty("N02")]  public short i16MailCnt;
  }
}
