/*
 * PvP manager states 0 to 3, with Run as the zero default.
 */
namespace SytaLin
{
	public enum ENEW_PVP_BATTLE_MGR_STATE_TYPE: int
	{
		eNewPvPBattleMgrStateType_Run,
		eNewPvPBattleMgrStateType_Ready,
		eNewPvPBattleMgrStateType_WeeklyUpdate,
		eNewPvPBattleMgrStateType_Abort
	}
}
