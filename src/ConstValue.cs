/*
 * Game-side names for reward and tournament kinds. Each reward value equals its EREWARD_TYPE
 * counterpart, so a cast between the two enums keeps its meaning.
 */
using SytaLin;

public static class ConstValue
{
	public enum REWARD_TYPE
	{
		CASH = EREWARD_TYPE.eRewardType_Diamond,
		GOLD = EREWARD_TYPE.eRewardType_Gold,
		CHARACTER = EREWARD_TYPE.eRewardType_Char,
		EQUIP = EREWARD_TYPE.eRewardType_EquipItem,
	}

	public enum TOURNAMENT_TYPE
	{
		NORMAL = 0,
		TOWER = 1,
	}
}
