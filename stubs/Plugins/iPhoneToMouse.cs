// Stands in for the Unify wiki iPhoneToMouse script: the device's touches, each as a position and a phase.
using UnityEngine;

public class iPhoneToMouse
{
	public struct pos
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static int touchCount { get { return Input.touchCount; } }

	public static pos GetTouch(int index)
	{
		Touch touch = Input.GetTouch(index);
		return new pos { position = touch.position, phase = touch.phase };
	}
}
