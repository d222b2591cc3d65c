/*
 * Stage targets: NPC is 0 and Object is 1, while 255 marks invalid.
 */
namespace SytaLin
{
	public enum EBREAK_DOWN_STRESS_STAGE_TYPE: int
	{
		eBreakDownStressStageType_Invalid = 0xff,
		eBreakDownStressStageType_NPC = 0,
		eBreakDownStressStageType_Object,
	}
}
