/*
 * Extends BaseNotify with two success flags, remaining gold, the deleted rune slots and a rune
 * record, under the keys N01 to N05.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;
    using System.Collections.Generic;

    public class CCombineRuneItemNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public bool bIsSuccess;
        [JsonProperty("N02")]
        public bool bIsGreateSuccess;
        [JsonProperty("N03")]
        public int i32RemainGold;
        /// <summary>
        /// This list has no initializer, so it is null when key N04 is absent.
        /// </summary>
        [JsonProperty("N04")]
        public List<short> listDelRuneSlot;
        [JsonProperty("N05")]
        public CRecvRuneItemInfo cCombineRuneInfo;
    }
}
