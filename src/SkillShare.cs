/*
 * Spreads a given damage amount across the user's change-list characters after the first, never
 * taking any of them below 1 HP. PlaySkill only starts the timed state. ApplyShareDamage does the
 * split, plays a share effect on each change button, refreshes the HP bars and returns the amount
 * unchanged.
 */
using UnityEngine; 
using System.Collections.Generic;

using SytaLin; 
using MuhanDefine;

public class SkillShare : BaseSkill
{

	public SkillShare()
	{

	}

	public override void PlaySkill ()
	{
		OverlapSkillKeepTimeReset((ESKILL_ATTR_TYPE)m_SkillInfo.AttributeType2);
		
		m_bSkillOnOff = true;
	}

	public float ApplyShareDamage(float _fShareDamage)
	{
		List<CharacterSlot> characterList = (m_eUser == InGameUser.Player) ? InGameSystem.Instance.m_CharacterManager.PlayerChange : InGameSystem.Instance.m_CharacterManager.NPCChange;

		int iCharCount = characterList.Count;
		if (StartGameInfo.GameType != EGAME_TYPE.eGameType_PvPBattle)
		{
			if (m_eUser == InGameUser.Player)
			{
				if( m_eUser == InGameUser.Player )
				{
					if (StartGameInfo.FriendChar.CharID > 0 || InGameSystem.Instance.IsFriend) 
					{
						iCharCount--;
					}
				}

				if (StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForNPC) 
				{
					iCharCount = 1;
				}
			}
			else
			{
				// Outside PvP, the NPC side shares nothing and gets the full amount back.
				return _fShareDamage;
			}
		}

		// For example, 300 damage with a count of 4 takes 100 from each of entries 1 to 3.
		float fShareHP = _fShareDamage / (iCharCount - 1);
		int iHealValue = (int)fShareHP;

		for (int i = 1; i < iCharCount; i++)
		{
			CharacterSlot slot = characterList[i];

			// An entry that would reach 0 HP or less is left at 1 HP.
			if( slot.GetCharacter.CurrentHP - iHealValue <= 0 )
			{
				slot.GetCharacter.CurrentHP = 1;
			}
			else 
			{
				slot.GetCharacter.CurrentHP -= iHealValue;
			}
		}

		for (int i = 0; i < iCharCount - 1; i++)
		{
			if (m_eUser == InGameUser.Player)
			{
				Transform btnTrans = InGameSystem.Instance.m_InGameUI.m_PanelInGame.m_BtnChangeCharacter[i].transform;
				m_Effect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Share, btnTrans, i);
			}
			else 
			{
				Transform btnTrans = InGameSystem.Instance.m_InGameUI.m_PanelInGame.m_BtnNPCChangeCharacter[i].transform;
				m_Effect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Share, btnTrans, i);
			}
		}

		InGameSystem.Instance.m_InGameUI.m_PanelInGame.SetChangCharacterHPBarRefresh(m_eUser);

		return _fShareDamage;
	}
}
