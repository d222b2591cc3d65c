/// <summary>
/// Values the process panels' animation clips pass to onEventAnimation.
/// </summary>
public enum EventKey
{
	ConfrimProcess = 1,
}
