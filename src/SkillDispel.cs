/*
 * Plays the dispel effect for the skill's side and one per-slot effect over each of that side's
 * character-change buttons, then stops those per-slot effects when the skill ends. PlaySkill and
 * StopSkill work out the slot count the same way, so each effect index that is started is later
 * stopped by the same index.
 */
using UnityEngine; 
using System.Collections.Generic;

using SytaLin; 
using MuhanDefine;

public class SkillDispel : BaseSkill
{

	public SkillDispel()
	{

	}

	public override void PlaySkill ()
	{
		base.PlaySkill ();

		List<CharacterSlot> characterList = (m_eUser == InGameUser.Player) ? InGameSystem.Instance.m_CharacterManager.PlayerChange : InGameSystem.Instance.m_CharacterManager.NPCChange;

		// Outside PvP, the player loses one slot when a friend character is present. The NPC side,
		// or the player in the BreakDownStressForNPC mode, is cut to a count of 1, which makes the
		// loops below run zero times.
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
				iCharCount = 1;
			}
		}
	
		m_Effect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Dispel, null, 0);

		// Runs count minus one times. For example, a list of 4 with a friend gives a count of 3,
		// so effects play on buttons 0 and 1.
		for (int i = 0; i < iCharCount - 1; i++)
		{
			if (m_eUser == InGameUser.Player)
			{
				Transform btnTrans = InGameSystem.Instance.m_InGameUI.m_PanelInGame.m_BtnChangeCharacter[i].transform;
				m_Effect.PlaySkillAttribute((ESKILL_ATTR_TYPE)920024, btnTrans, i);
			}
			else 
			{
				Transform btnTrans = InGameSystem.Instance.m_InGameUI.m_PanelInGame.m_BtnNPCChangeCharacter[i].transform;
				m_Effect.PlaySkillAttribute((ESKILL_ATTR_TYPE)920024, btnTrans, i);
			}
		}
	}

	public override void StopSkill ()
	{
		base.StopSkill ();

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
				iCharCount = 1;
			}
		}

		// The count is recomputed as in PlaySkill so the same effect indices are stopped.
		for (int i = 0; i < iCharCount - 1; i++)
		{
			m_Effect.StopSkillAttribute((ESKILL_ATTR_TYPE)920024, i);
		}
	}
}
