/*
 * Request pairs one character slot with a party index. The notify returns a dictionary that maps
 * each slot, at most once, to a party index.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CUpdatePartyInfoRequest : BaseRequest {
    [JsonProperty("R01")] public short i16CharSlot;
    [JsonProperty("R02")] public EPARTY_INDEX eUpdatePartyIdx;
  }

  public class CUpdatePartyInfoNotify : BaseNotify {
    [JsonProperty("N01")] public Dictionary<short, EPARTY_INDEX> DicUpdatePartyInfo = new Dictionary<short, EPARTY_INDEX>();
  }
}
