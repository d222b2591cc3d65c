/*
 * Extends BaseRequest with a game token, a sticker id and three 16-bit counts, under the keys R01
 * to R05.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CEndGameForBreakDownStressRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public int i32GameToken;
        [JsonProperty("R02")]
        public int i32StickerID;
        /// <summary>
        /// This is a short, so its values run from -32768 to 32767.
        /// </summary>
        [JsonProperty("R03")]
        public short i16RewardGold;
        [JsonProperty("R04")]
        public short i16ClearNPCCnt;
        [JsonProperty("R05")]
        public short i16ClearObjectCnt;
    }
}
