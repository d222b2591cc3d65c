/*
 * Lists identifiers with Invalid pinned at 0, the default value; the rest follow by position, from
 * Notify at 1 to Get_Char_By_MakeLegendChar at 17, so Count equals 18.
 */
namespace SytaLin
{
    public enum eNotifyID
    {
        Invalid = 0,
        Notify,
        Get_Char_By_Battle,
        Get_Char_By_EvolveChar,
        Get_Char_By_Scout,
        Get_Char_By_Public_Recruit,
        Get_Equip_By_Battle,
        Get_Equip_By_Special_Attack_Coupon,
        Get_Equip_By_Normal_Attack_Coupon,
        Get_Equip_By_Special_Defense_Coupon,
        Get_Equip_By_Normal_Defense_Coupon,
        Get_Char_By_Gacha,
        Get_Equip_By_Gacha,
        Get_Gold_By_Latto,
        Get_Char_By_AwakenChar,
        Get_Char_By_Special_Recruit,
        Get_Gold_By_Super_Latto,
        Get_Char_By_MakeLegendChar,
        Count
    }
}
