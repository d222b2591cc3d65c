/*
 * KPI kinds with fixed codes 1 to 6; zero has no member.
 */
namespace SytaLin
{
	public enum EKPI_TYPE: int
	{
		eKPIType_UpgradeSkill = 1,
		eKPIType_PenetrateBuilding = 2,
		eKPIType_ReinforceChar = 3,
		eKPIType_GrowChar = 4,
		eKPIType_CombineChar = 5,
		eKPIType_BreakDownStress = 6
	}
}
