using UnityEngine;

/// <summary>
/// The engine clocks: realtimeSinceStartup ignores the time scale, time follows it.
/// </summary>
public static class TimeHelper
{
	public static float realtimeSinceStartup
	{
		get { return Time.realtimeSinceStartup; }
	}

	public static float time
	{
		get { return Time.time; }
	}
}
