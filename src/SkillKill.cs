/*
 * Targets the character on the side opposite m_eUser: sets its HP to zero, reports a knockout for
 * its side, plays the kill effect on it and refreshes its HP display.
 */
using UnityEngine; 

using SytaLin; 
using MuhanDefine;

public class SkillKill : BaseSkill
{

	public SkillKill()
	{

	}
	
	public override void PlaySkill ()
	{
		Character character = m_eUser == InGameUser.Player ? InGameSystem.Instance.NPCCharacter : InGameSystem.Instance.PlayerCharacter;

		character.CurrentHP = 0;

		if(  character.CurrentHP <= 0 )
		{
			character.CurrentHP = 0;
			InGameSystem.Instance.KO( character.IsUser, false );
		}

		character.CharacterEffect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Kill, null, 0);

		InGameSystem.Instance.UpdateHP(character.IsUser, true, false);
	}
}
