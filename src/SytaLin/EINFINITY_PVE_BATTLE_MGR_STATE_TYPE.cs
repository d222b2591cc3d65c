/*
 * Manager states 0 to 3; Run is the zero default for new values.
 */
namespace SytaLin
{
	public enum EINFINITY_PVE_BATTLE_MGR_STATE_TYPE: int
	{
		eInfinityPvEBattleMgrStateType_Run,
		eInfinityPvEBattleMgrStateType_Ready,
		eInfinityPvEBattleMgrStateType_WeeklyUpdate,
		eInfinityPvEBattleMgrStateType_Abort
	}
}
