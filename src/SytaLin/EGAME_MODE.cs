/*
 * Game modes 0 to 3; Num is 4 and 255 is invalid.
 */
namespace SytaLin
{
	public enum EGAME_MODE: int
	{
		eGame_Mode_Invalid = 0xff,
		eGameMode_StoryMode = 0,
		eGameMode_PvPBattle,
		eGameMode_PenetrateBuilding,
		eGameMode_SpecialMode,
		eGameMode_Num
	}
}
