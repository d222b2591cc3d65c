/*
 * Calls AttrRecoveryCondition on the character of the skill's own side; nothing else happens on
 * play.
 */
using UnityEngine; 

using SytaLin; 
using MuhanDefine;

public class SkillRecoveryCondition : BaseSkill
{

	public SkillRecoveryCondition()
	{
		
	}
	
	public override void PlaySkill ()
	{
		Character character = m_eUser == InGameUser.Player ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;
		character.AttrRecoveryCondition();
	}
}
