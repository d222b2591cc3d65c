/*
 * User level ranks with explicit, contiguous codes 1 to 20. Zero, the default, has no member, so
 * an unset field matches no rank. Codes rise with declared position; for example, Manager is 6 and
 * Owner is 20.
 */
namespace SytaLin
{
	public enum EUSER_LEVEL_TYPE: int
	{
		eUserLevelType_Intern = 1,
		eUserLevelType_Staff = 2,
		eUserLevelType_SeniorClerk = 3,
		eUserLevelType_ChiefClerk = 4,
		eUserLevelType_AssistantManager = 5,
		eUserLevelType_Manager = 6,
		eUserLevelType_DeputyGeneralManager = 7,
		eUserLevelType_TeamManager = 8,
		eUserLevelType_DepartmentManager = 9,
		eUserLevelType_GeneralManager = 10,
		eUserLevelType_HeadManager = 11,
		eUserLevelType_Director = 12,
		eUserLevelType_ManagingDirector = 13,
		eUserLevelType_SeniorManagingDirector = 14,
		eUserLevelType_SeniorExecutiveVicePresident = 15,
		eUserLevelType_President = 16,
		eUserLevelType_ViceChairman = 17,
		eUserLevelType_Chairman = 18,
		eUserLevelType_ChairPerson = 19,
		eUserLevelType_Owner = 20,
	}
}
