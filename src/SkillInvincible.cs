/*
 * After the base start, gives the character on the skill's own side the invincible texture. After
 * the base stop, it clears that character's Attack and Invincible animator flags and restores the
 * default texture.
 */
using UnityEngine; 

using SytaLin; 
using MuhanDefine;

public class SkillInvincible : BaseSkill
{

	public SkillInvincible()
	{
		
	}
	
	public override void PlaySkill ()
	{
		base.PlaySkill ();

		Character character = m_eUser == InGameUser.Player ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;

		character.SetCharacterInvincibleTexture();
	}

	public override void StopSkill ()
	{
		base.StopSkill ();
		
		Character character = m_eUser == InGameUser.Player ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;

		character.GetAnimator.SetBool("Attack", false );
		character.GetAnimator.SetBool("Invincible", false );

		character.SetCharacterEffectTextureDefault();
	}
}
