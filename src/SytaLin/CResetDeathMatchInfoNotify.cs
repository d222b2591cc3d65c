/*
 * Extends BaseNotify with a byte reset count and a 32-bit floor id under the keys N01 and N02.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;

    public class CResetDeathMatchInfoNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public byte u8ResetCnt;
        [JsonProperty("N02")]
        public int i32FloorID;
    }
}
