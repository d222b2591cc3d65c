/*
 * Elements coded 1 to 5 with 0 as none; Num is 6, one past the last.
 */
namespace SytaLin
{
	public enum EELEMENTAL_TYPE: int
	{
		eElementalType_None = 0,
		eElementalType_Fire = 1,
		eElementalType_Water = 2,
		eElementalType_Tree = 3,
		eElementalType_Light = 4,
		eElementalType_Darkness = 5,
		eElementalType_Num = 6
	}
}
