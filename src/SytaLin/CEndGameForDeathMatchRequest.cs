/*
 * Extends BaseRequest with a game token and an ESTAGE_CLEAR_TYPE under the keys R01 and R02.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CEndGameForDeathMatchRequest : BaseRequest
    {
        [JsonProperty("R01")]
        public int i32GameToken;
        [JsonProperty("R02")]
        public ESTAGE_CLEAR_TYPE eStageClearType;
    }
}
