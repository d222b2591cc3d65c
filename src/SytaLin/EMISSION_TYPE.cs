/*
 * Mission kinds coded 1 to 4; zero has no named member.
 */
namespace SytaLin
{
	public enum EMISSION_TYPE: int
	{
		eMissionType_DailyMission = 1,
		eMissionType_WeeklyMission,
		eMissionType_Achievement,
		eMissionType_Event
	}
}
