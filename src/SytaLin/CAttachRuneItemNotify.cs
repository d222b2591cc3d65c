/*
 * Extends BaseNotify with item, rune and gold values plus a mission list, under the keys N01 to
 * N07.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;
    using System.Collections.Generic;

    public class CAttachRuneItemNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public long i64ItemDBID;
        /// <summary>
        /// This is a byte, so the index can only hold 0 to 255.
        /// </summary>
        [JsonProperty("N02")]
        public byte u8RuneIdx;
        [JsonProperty("N03")]
        public short i16RuneSlot;
        [JsonProperty("N04")]
        public int i32RuneID;
        [JsonProperty("N05")]
        public int i32RuneData;
        [JsonProperty("N06")]
        public int i32RemainGold;
        /// <summary>
        /// The list starts empty, so it reads as empty rather than null when key N07 is absent.
        /// </summary>
        [JsonProperty("N07")]
        public List<CMissionInfo> listUpdateMissionInfo = new List<CMissionInfo>();
    }
}
