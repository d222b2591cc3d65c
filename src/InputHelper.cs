using UnityEngine;

/// <summary>
/// The first touch as a pointer: held (IsPress), pressed this frame (IsPressed), released this
/// frame (IsPressedUP) and where it is (TouchPos, which keeps the last place once released).
/// </summary>
public static class InputHelper
{
	private static Vector3 s_lastTouchPos = Vector3.zero;

	public static bool IsPress
	{
		get { return Input.touchCount > 0 && Input.GetTouch(0).phase != TouchPhase.Ended && Input.GetTouch(0).phase != TouchPhase.Canceled; }
	}

	public static bool IsPressed
	{
		get { return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began; }
	}

	public static bool IsPressedUP
	{
		get { return Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled); }
	}

	public static Vector3 TouchPos
	{
		get
		{
			if (Input.touchCount > 0)
				s_lastTouchPos = Input.GetTouch(0).position;
			return s_lastTouchPos;
		}
	}
}
