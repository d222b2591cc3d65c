/*
 * Ranking reward condition: by rank (0) or by percent (1).
 */
namespace SytaLin
{
	public enum ERANKING_REWARD_CONDITION_TYPE: int
	{
		eRankingRewardConditionType_Rank = 0,
		eRankingRewardConditionType_Percent
	}
}
