/*
 * Notify carrying the mailbox entry list, empty rather than null by default.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CViewMailBoxInfoNotify : BaseNotify {
    [JsonProperty("N01")] public List<CMailBoxInfo> listMailBoxInfo = new List<CMailBoxInfo>();
  }
}
