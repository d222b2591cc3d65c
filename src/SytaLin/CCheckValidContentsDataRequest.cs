/*
 * Extends BaseRequest with a game type, a character slot, id and levels, and five 32-bit combat
 * stats, keyed R01 to R10 in declaration order.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CCheckValidContentsDataRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public EGAME_TYPE eGameType;
        [JsonProperty("R02")]
        public short i16CharSlot;
        [JsonProperty("R03")]
        public int i32CharID;
        /// <summary>
        /// Both levels are bytes, so each one is limited to 0 to 255.
        /// </summary>
        [JsonProperty("R04")]
        public byte u8CharLvl;
        [JsonProperty("R05")]
        public byte u8ReinforceLvl;
        [JsonProperty("R06")]
        public int i32AttackPower;
        [JsonProperty("R07")]
        public int i32DefencePower;
        [JsonProperty("R08")]
        public int i32AttackSpeed;
        [JsonProperty("R09")]
        public int i32CriticalRate;
        [JsonProperty("R10")]
        public int i32CriticalPower;
    }
}
