/*
 * PvP penalty kinds: 0 is none, 1 and 2 are penalties, Num is 3 and 255 is invalid.
 */
namespace SytaLin
{
	public enum EPVP_BATTLE_PENALTY_TYPE: int
	{
		ePvPBattlePenaltyType_Invalid = 255,
		ePvPBattlePenaltyType_None = 0,
		ePvPBattlePenaltyType_Matching,
		ePvPBattlePenaltyType_BattlingForAttacker,
		ePvPBattlePenaltyType_Num
	}
}
