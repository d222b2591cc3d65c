/*
 * Passes integer animation events on to a hooked object or, when none is assigned, to the
 * GameState-tagged object found at start, and plays audio clips that animation events supply.
 */
using UnityEngine;

[AddComponentMenu("GALNEVEX/UI/UIAnimationEventListener")]
public class UIAnimationEventListener : MonoBehaviour 
{
	GameObject m_object_gamestate;
	public GameObject m_object_hooking;

	void Start () 
	{
		m_object_gamestate = GameObject.FindWithTag("GameState");
	}
	
	void Update () 
	{
		
	}

	// 이벤트 리스너 (애니메이션)
	public void onEventAnimation(int intValue)
	{
		// The hook takes priority, so the game-state object gets the event only when no hook is
		// set and never both; neither receiver needs a matching method.
		if (m_object_hooking != null)
		{
			m_object_hooking.SendMessage("onEventAnimation", intValue, SendMessageOptions.DontRequireReceiver);
		}
		else if (m_object_gamestate != null)
		{
			m_object_gamestate.SendMessage("onEventAnimation", intValue, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void onEventAnimationWithAudio(AudioClip clip)
	{
		if (clip != null)
		{
			AudioManager.Instance.PlayAudioClip(clip);
		}
	}
}
