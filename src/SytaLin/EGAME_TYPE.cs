/*
 * Game types 0 to 7; the first four match EGAME_MODE's values, and the last member is 8.
 */
namespace SytaLin
{
	public enum EGAME_TYPE: int
	{
		eGameType_Invalid = 255,
		eGameType_StoryMode = 0,
		eGameType_PvPBattle,
		eGameType_PenetrateBuilding,
		eGameType_SpecialMode,
		eGameType_BreakDownStressForNPC,
		eGameType_BreakDownStressForObject,
		eGameType_RankingArena,
		eGameType_InfinityPvEBattle,
		eShopType_Num
	}
}
