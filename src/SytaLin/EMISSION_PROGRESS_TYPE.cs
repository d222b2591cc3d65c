/*
 * Mission progress stages 0 to 3, with None as the zero default.
 */
namespace SytaLin
{
	public enum EMISSION_PROGRESS_TYPE: int
	{
		eMissionProgressType_None = 0,
		eMissionProgressType_Processing,
		eMissionProgressType_Complete,
		eMissionProgressType_RecvReward
	}
}
