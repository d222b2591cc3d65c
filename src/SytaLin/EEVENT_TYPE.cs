/*
 * Event bonus kinds with fixed codes 1 to 9: 0 means none, 10 is the count, and 255 marks invalid,
 * outside that range.
 */
namespace SytaLin
{
	public enum EEVENT_TYPE: int
	{
		eEventType_Invalid = 255,
		eEventType_None = 0,
		eEventType_IncPlayerExpRatio = 1,
		eEventType_IncCharRatio = 2,
		eEventType_IncEquipRatio = 3,
		eEventType_IncGoldRatio = 4,
		eEventType_DiscountRatioForReinforceChar = 5,
		eEventType_DiscountRatioForEvolveChar = 6,
		eEventType_IncCharExpRatio = 7,
		eEventType_IncSkilStoneRatio = 8,
		eEventType_IncElementalRatio = 9,
		eEventType_Num = 10
	}
}
