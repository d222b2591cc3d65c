/*
 * Extends BaseNotify with the remaining gold, one buff record and a mission list under N01 to N03;
 * only the list starts non-null.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;
    using System.Collections.Generic;

    public class CEndGameForBreakDownStressNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public int i32RemainGold;
        [JsonProperty("N02")]
        public CBuffInfo cBuffInfo;
        [JsonProperty("N03")]
        public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();
    }
}
