/*
 * Reward kinds coded explicitly 1 to 9, with 0 none, 10 the count and 255 invalid; codes 7 to 9
 * are stage-specific.
 */
namespace SytaLin
{
	public enum EREWARD_TYPE: int
	{
		eRewardType_Invalid = 255,
		eRewardType_None = 0,
		eRewardType_Diamond = 1,
		eRewardType_Gold = 2,
		eRewardType_Char = 3,
		eRewardType_EquipItem = 4,
		eRewardType_SkillStone = 5,
		eRewardType_Elemental = 6,
		eRewardType_StagePlayerExp = 7,
		eRewardType_StageCharExp = 8,
		eRewardType_StageGold = 9,
		eRewardType_Num = 10
	}
}
