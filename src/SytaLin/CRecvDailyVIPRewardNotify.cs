/*
 * Notify carrying a mail count that starts at -1 if unset.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {
  public class CRecvDailyVIPRewardNotify : BaseNotify {
    [JsonProperty("N01")] public short i16MailCnt = -1;
  }
}
