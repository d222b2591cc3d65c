/*
 * Notify carrying a byte-keyed map of int rank break down stress values.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace SytaLin {

  public class CViewRankBreakDownStressInfoNotify : BaseNotify {
    [JsonProperty("N01")] public Dictionary<byte, int> DicRankBreakDownStress = new Dictionary<byte, int>();
  }
}
