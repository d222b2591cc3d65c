/*
 * Party slots: 0 is none, 1 the leader, 2 to 5 members, and Num is 6.
 */
namespace SytaLin
{
	public enum EPARTY_INDEX: int
	{
		ePartyIndex_Invalid = 255,
		ePartyIndex_None = 0,
		ePartyIndex_Leader,
		ePartyIndex_Member1,
		ePartyIndex_Member2,
		ePartyIndex_Member3,
		ePartyIndex_Member4,
		ePartyIndex_Num
	}
}
