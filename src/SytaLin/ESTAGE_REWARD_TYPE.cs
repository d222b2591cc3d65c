/*
 * Stage reward kinds coded 0 to 5, with Num 6 and -1 invalid.
 */
namespace SytaLin
{
	public enum ESTAGE_REWARD_TYPE: int
	{
		eStageRewardType_Invalid = -1,
		eStageRewardType_Char = 0,
		eStageRewardType_Equip = 1,
		eStageRewardType_Gold = 2,
		eStageRewardType_SkillStone = 3,
		eStageRewardType_Elemental = 4,
		eStageRewardType_LosingTicket = 5,
		eStageRewardType_Num = 6
	}
}
