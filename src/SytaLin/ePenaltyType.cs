/*
 * Invalid is -1, so default(ePenaltyType) is ePenaltyType_Leave (0), and Count is 3.
 */
namespace SytaLin
{
    public enum ePenaltyType
    {
        ePenaltyType_Invalid = -1,
        ePenaltyType_Leave = 0,
        ePenaltyType_Abuser,
        ePenaltyType_AbuseForIPB,
        ePenaltyType_Count
    }
}
