/*
 * Sends play and stop requests for object skill effects to the player's or the NPC's
 * ObjectSkillEffect. Any user value other than Player goes to the NPC.
 */
using UnityEngine;

public class ObjectSkillEffectManager : MonoBehaviour {
	public ObjectSkillEffect m_Player;
	public ObjectSkillEffect m_NPC;
	
	public void PlayObjectSkillEffect(EObjectSkillEffect effect, InGameUser isUser)
	{
		ObjectSkillEffect skilleffect;
		if (InGameUser.Player == isUser)
		{
			skilleffect = m_Player;
		}
		else
		{
			skilleffect = m_NPC;
		}
		
		// The instance is set in the Inspector; the effect kind is passed on unchanged.
		skilleffect.PlayObjectSkillEffect(effect);
	}


	public void StopObjectSkillEffect(EObjectSkillEffect effect, InGameUser isUser)
	{
		ObjectSkillEffect skilleffect;
		if (InGameUser.Player == isUser)
		{
			skilleffect = m_Player;
		}
		else
		{
			skilleffect = m_NPC;
		}
		
		skilleffect.StopObjectSkillEffect(effect);
	}
}
