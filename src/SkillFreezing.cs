/*
 * Starts a timed effect whose attribute type is taken from AttributeType2 and gives the character
 * on the skill's own side a frozen texture. StopSkill runs the base stop and then restores that
 * character's default texture.
 */
using UnityEngine; 

using SytaLin; 
using MuhanDefine;

public class SkillFreezing : BaseSkill
{

	public SkillFreezing()
	{
		
	}
	
	public override void PlaySkill ()
	{
		OverlapSkillKeepTimeReset((ESKILL_ATTR_TYPE)m_SkillInfo.AttributeType2);

		m_bSkillOnOff = true;

		m_Effect.PlaySkillAttribute((ESKILL_ATTR_TYPE)m_SkillInfo.AttributeType2, null, 0);
		
		Character character = m_eUser == InGameUser.Player ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;
		character.SetCharacterFreezingTexture();
	}

	public override void StopSkill ()
	{
		base.StopSkill ();

		Character character = m_eUser == InGameUser.Player ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;
		character.SetCharacterEffectTextureDefault();
	}
}
