/*
 * Arena manager states 0 to 3; unlike the PvP managers, the update state is daily.
 */
namespace SytaLin
{
	public enum ERANKING_ARENA_MGR_STATE_TYPE: int
	{
		Run,
		Ready,
		DailyUpdate,
		Abort
	}
}
