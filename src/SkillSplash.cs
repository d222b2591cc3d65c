/*
 * When InGameDefine.IsSplash allows it for the user, damages the opposing side's change-list
 * characters after the first. The damage is a share of the real attack power of that side's active
 * character. It then plays a splash effect on each of that side's change buttons and refreshes
 * their HP bars.
 */
using UnityEngine; 
using System.Collections.Generic;

using SytaLin; 
using MuhanDefine;

public class SkillSplash : BaseSkill
{

	public SkillSplash()
	{

	}
	
	public override void PlaySkill ()
	{
		if (!InGameDefine.IsSplash(m_eUser))
		{
			return;
		}

		List<CharacterSlot> characterList = (m_eUser == InGameUser.Player) ? InGameSystem.Instance.m_CharacterManager.NPCChange : InGameSystem.Instance.m_CharacterManager.PlayerChange;

		int iCharCount = characterList.Count;
		
		// The friend slot is dropped only when the targets are the player's list.
		if (m_eUser == InGameUser.NPC)
		{
			if (StartGameInfo.FriendChar.CharID > 0 || InGameSystem.Instance.IsFriend) 
			{
				iCharCount--;
			}
		}

		int iRealAttackPower = (m_eUser == InGameUser.Player) ? InGameSystem.Instance.NPCCharacter.m_iRealAttackPower : InGameSystem.Instance.PlayerCharacter.m_iRealAttackPower;

		float fDamageValue = ((float)iRealAttackPower);
		
		// For example, a real attack power of 400 and an AttributeValue2 of 5000 deal 200 to each
		// entry after the first.
		float fRate = ((float)m_SkillInfo.AttributeValue2 / 10000.0f);
		fDamageValue *= fRate;

		for (int i = 1; i < iCharCount; i++)
		{
			CharacterSlot slot = characterList[i];

			if( slot.GetCharacter.CurrentHP - iRealAttackPower <= 0 )
			{
				slot.GetCharacter.CurrentHP = 1;
			}
			else 
			{
				slot.GetCharacter.CurrentHP -= (int)fDamageValue;
			}
		}

		for (int i = 0; i < iCharCount - 1; i++)
		{
			if (m_eUser == InGameUser.Player)
			{
				Transform btnTrans = InGameSystem.Instance.m_InGameUI.m_PanelInGame.m_BtnNPCChangeCharacter[i].transform;
				m_Effect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Splash, btnTrans, i);
			}
			else 
			{
				Transform btnTrans = InGameSystem.Instance.m_InGameUI.m_PanelInGame.m_BtnChangeCharacter[i].transform;
				m_Effect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Splash, btnTrans, i);
			}
		}

		// HP bars are refreshed for the opposing side, whose list was changed above.
		InGameUser eUser = (m_eUser == InGameUser.NPC) ? InGameUser.Player : InGameUser.NPC;
		InGameSystem.Instance.m_InGameUI.m_PanelInGame.SetChangCharacterHPBarRefresh(eUser);

	}
}
