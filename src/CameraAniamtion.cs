/*
 * Plays named clips on one Animation component to move the camera for skills and KO finishes.
 * Callers pass the side, and each KO call picks one of three clips at random.
 */
using UnityEngine;

public class CameraAniamtion : MonoBehaviour
{
	public Animation m_Ani_Skill;
	
	string m_AniSkillStart		= "InGameCameraSkill0";
	string m_AniSkillEnd		= "InGameCameraSkill1";
	
	string m_AniSkillEnemyStart = "InGameCameraSkill0Enemy";
	
	private string[] m_arrAniFinishKOEnemy = {
		"IngameCameraKO0Enemy",
		"IngameCameraKO1Enemy",
		"IngameCameraKO2Enemy"
	};
	
	private string[] m_arrAniFinishKO = {
		"IngameCameraKO0",
		"IngameCameraKO1",
		"IngameCameraKO2"
	};
	
	public void CameraSkillPlay( InGameUser isUser )
	{
		// Convert.ToBoolean on the enum is true for any nonzero underlying value, and that value
		// selects the enemy start clip.
		if( !System.Convert.ToBoolean( isUser ) ) {
			m_Ani_Skill.Play( m_AniSkillStart );
		}
		else {
			m_Ani_Skill.Play( m_AniSkillEnemyStart );
		}
	}
	
	public void CameraSkillStop()
	{
		m_Ani_Skill.Stop();	
	}
	
	public void ResetCamera()
	{
		m_Ani_Skill.Play( m_AniSkillEnd );
	}
	
	public void PlayFinishKO( InGameUser isUser )
	{
		if( isUser == InGameUser.NPC ) {
			int index = Random.Range( 0, m_arrAniFinishKOEnemy.Length );
			m_Ani_Skill.Play( m_arrAniFinishKOEnemy[ index ] );
		}
		else {
			int index = Random.Range( 0, m_arrAniFinishKO.Length );
			m_Ani_Skill.Play( m_arrAniFinishKO[ index ] );
		}
	}
}
