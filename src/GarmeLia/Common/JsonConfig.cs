/*
 * Each constant's value is the same text as its own name, so code refers to protocol keys by
 * symbol while the Json text stays the same. Renaming a constant leaves the key on the wire
 * unchanged, but editing a value changes what is sent or looked up.
 */
namespace GarmeLia.Common
{
    /// <summary>
    /// 協定欄位的Json鍵，N為回應，R為請求
    /// </summary>
    public static class JsonConfig
    {
        public const string N01 = "N01";
        public const string N02 = "N02";
        public const string N03 = "N03";
        public const string N04 = "N04";
        public const string N05 = "N05";
        public const string N06 = "N06";
        public const string N07 = "N07";
        public const string N08 = "N08";
        public const string N09 = "N09";
        public const string R01 = "R01";
        public const string R02 = "R02";
        public const string R03 = "R03";
        public const string R04 = "R04";
        public const string R05 = "R05";
        public const string R06 = "R06";
        public const string R07 = "R07";
    }
}
