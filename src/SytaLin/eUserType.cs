/*
 * Invalid is -1, so default(eUserType) is eUserType_New (0), and Count is 2.
 */
namespace SytaLin
{
    public enum eUserType
    {
        eUserType_Invalid = -1,
        eUserType_New = 0,
        eUserType_Existing,
        eUserType_Count
    }
}
