/*
 * Maps an eOSType to a platform name string; eOSType_Invalid, eOSType_Count and any unlisted value
 * give "unknown".
 */
using BraveRix;

namespace BraveRix
{
    public static class ConverteOSType
    {
        public static string ToString( eOSType eostype )
        {
            switch (eostype)
            {
                case eOSType.eOSType_Android:
                    return "android";
                case eOSType.eOSType_IOS:
                    return "iOS";
                default:
                    return "unknown";
            }
        }
    }

}
