/*
 * Extends BaseNotify with a clear type and three 32-bit values that default to -1, so a missing
 * key reads as -1.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CEndGameForDeathMatchNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public ESTAGE_CLEAR_TYPE eStageClearType;
        [JsonProperty("N02")]
        public int i32NextFloorID = -1;
        [JsonProperty("N04")]
        public int i32RemainGold = -1;
        [JsonProperty("N05")]
        public int i32RemainDeathMatchPoint = -1;
    }
}
