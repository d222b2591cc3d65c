/*
 * Each public method is the target of a clip event and only forwards to its matching static event.
 * Bool events always receive true, and string events receive the clip's string. Because the events
 * are static, all instances share one set of subscribers. A subscriber therefore hears the event
 * from whichever object's clip fired, and stays attached until it removes itself.
 */
using System;
using UnityEngine;

/// <summary>
/// Receives the animation events of the in-game overlays and characters and passes each on as a
/// static event, so the battle hears them without holding the animated objects.
/// </summary>
public class InGameAnimationEvent : MonoBehaviour
{
	public static event Action<bool> ReadyEndEvent;
	public static event Action<bool> MSG_GO_EVENT;
	public static event Action<bool> KOEndEvent;
	public static event Action<bool> MSG_SKILL_SPPECH_EVENT;
	public static event Action<bool> MSG_FINISH_EVENT;
	public static event Action<bool> MSG_INTRO_EVENT;
	public static event Action<bool> MSG_UI_INTRO_EVENT;
	public static event Action<bool> MSG_READY_EVENT;
	public static event Action<bool> MSG_SPEECH_EVENT;
	public static event Action<bool> MSG_SKILL_CAMERA_MOVE_EVENT;
	public static event Action<bool> MSG_NEXTROUND_EVENT;
	public static event Action<string> MSG_STAGE_INTRO_EVENT;
	public static event Action<string> MSG_NOTICE_BOSS_EVENT;
	public static event Action<string> MSG_VS_INFO_EVENT;
	public static event Action<string> MSG_NEXTROUND_GO_EVENT;

	/// <summary>
	/// The null check skips raising when nobody has subscribed. The delegate arrives as a
	/// parameter, so the check and the call see the same handler list.
	/// </summary>
	static void Raise(Action<bool> handler)
	{
		if (handler != null)
		{
			handler(true);
		}
	}

	static void Raise(Action<string> handler, string msg)
	{
		if (handler != null)
		{
			handler(msg);
		}
	}

	/// <summary>
	/// Clip events find these methods by name, so renaming one detaches every clip that calls it.
	/// Program's VersusAnimationEvents names MSG_READY, MSG_GO, MSG_STAGE_INTRO and MSG_VS_INFO.
	/// </summary>
	public void ReadyEnd()						{ Raise(ReadyEndEvent); }
	public void MSG_GO()						{ Raise(MSG_GO_EVENT); }
	public void KOEnd()							{ Raise(KOEndEvent); }
	public void MSG_SKILL_SPPECH()				{ Raise(MSG_SKILL_SPPECH_EVENT); }
	public void MSG_FINISH()					{ Raise(MSG_FINISH_EVENT); }
	public void MSG_INTRO()						{ Raise(MSG_INTRO_EVENT); }
	public void MSG_UI_INTRO()					{ Raise(MSG_UI_INTRO_EVENT); }
	public void MSG_READY()						{ Raise(MSG_READY_EVENT); }
	public void MSG_SPEECH()					{ Raise(MSG_SPEECH_EVENT); }
	public void MSG_SKILL_CAMERA_MOVE()			{ Raise(MSG_SKILL_CAMERA_MOVE_EVENT); }
	public void MSG_NEXTROUND()					{ Raise(MSG_NEXTROUND_EVENT); }
	public void MSG_STAGE_INTRO(string msg)		{ Raise(MSG_STAGE_INTRO_EVENT, msg); }
	public void MSG_NOTICE_BOSS(string msg)		{ Raise(MSG_NOTICE_BOSS_EVENT, msg); }
	public void MSG_VS_INFO(string msg)			{ Raise(MSG_VS_INFO_EVENT, msg); }
	public void MSG_NEXTROUND_GO(string msg)	{ Raise(MSG_NEXTROUND_GO_EVENT, msg); }
}
