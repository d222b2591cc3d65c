/// <summary>
/// What long resource work yields between its steps: each step waits for the next frame, so a
/// big archive is written across many frames instead of stalling one.
/// </summary>
public class YieldCounter
{
	public static readonly YieldCounter Instance = new YieldCounter();

	/// <summary>
	/// stepCount counts the steps of the current work from 1; every step gives up the frame.
	/// </summary>
	public object ResourceObjectYieldInstruction(int stepCount)
	{
		return null;
	}
}
