/*
 * Extends BaseRequest with a game token, act and stage ids, a clear type, a 16-bit clear time and
 * two byte counts, under the keys R01 to R07.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CEndGameForSpecialModeRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public int i32GameToken;
        [JsonProperty("R02")]
        public int i32ActID;
        [JsonProperty("R03")]
        public int i32StageID;
        [JsonProperty("R04")]
        public ESTAGE_CLEAR_TYPE eStageClearType;
        [JsonProperty("R05")]
        public short i16ClearTime;
        /// <summary>
        /// Both counts are bytes, so each one is capped at 255.
        /// </summary>
        [JsonProperty("R06")]
        public byte u8ClearNPCCnt;
        [JsonProperty("R07")]
        public byte u8ClearBossCnt;
    }
}
