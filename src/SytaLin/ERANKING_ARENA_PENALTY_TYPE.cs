/*
 * Arena penalty kinds 0 to 2, where 0 means no penalty.
 */
namespace SytaLin
{
	public enum ERANKING_ARENA_PENALTY_TYPE: int
	{
		None = 0,
		Battling,
		AttackerCoolTime
	}
}
