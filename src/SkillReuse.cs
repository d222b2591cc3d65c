/*
 * Sets the cool time of the currently selected skill index to zero for the user's side. For the
 * player, it also plays the reuse effect on that skill's button.
 */
using UnityEngine; 

using SytaLin; 
using MuhanDefine;

public class SkillReuse : BaseSkill
{

	public SkillReuse()
	{

	}
	
	public override void PlaySkill ()
	{
		float[] fCoolTime = m_eUser == InGameUser.Player ? InGameSystem.Instance.m_InGameUI.SkillPlayerCurrentCoolTime : InGameSystem.Instance.m_InGameUI.SkillNPCCurrentCoolTime;
		
		// 쿨타임을 0으로 만든다.
		fCoolTime[InGameSystem.Instance.GetSkillIndex] = 0.0f;

		if (m_eUser == InGameUser.Player)
		{
			int iSize = InGameSystem.Instance.m_InGameUI.m_PanelInGame.m_BtnSkill.Length;

			// Skips the button effect when the index falls past the button array.
			if (InGameSystem.Instance.GetSkillIndex < iSize)
			{
				GameObject btnSkillObj = InGameSystem.Instance.m_InGameUI.m_PanelInGame.m_BtnSkill[InGameSystem.Instance.GetSkillIndex];

				m_Effect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Reuse, btnSkillObj.transform, 0);
			}
		
			// Writes the array back through the UI property after changing it in place.
			InGameSystem.Instance.m_InGameUI.SkillPlayerCurrentCoolTime = fCoolTime;
		}
		else 
		{
			InGameSystem.Instance.m_InGameUI.SkillNPCCurrentCoolTime = fCoolTime;
		}
	}
}
