/*
 * NPC clear steps: Tutorial is -1 and None is 0, steps 1 to 10 take their own number, Boss is 11
 * and Num is 12.
 */
namespace SytaLin
{
	public enum ECLEAR_NPC_STEP: int
	{
		eClearNPCStep_Invalid = 0xff,
		eClearNPCStep_Tutorial = -1,
		eClearNPCStep_None = 0,
		eClearNPCStep_1,
		eClearNPCStep_2,
		eClearNPCStep_3,
		eClearNPCStep_4,
		eClearNPCStep_5,
		eClearNPCStep_6,
		eClearNPCStep_7,
		eClearNPCStep_8,
		eClearNPCStep_9,
		eClearNPCStep_10,
		eClearNPCStep_Boss,
		eClearNPCStep_Num
	}
}
