/// <summary>
/// Values the popup animation clips pass to OnAnimationEvent.
/// </summary>
public enum Animation_Event
{
	ANIMEVT_COMMON_ENDANIM = 1,
}
