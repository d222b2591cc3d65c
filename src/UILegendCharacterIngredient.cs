using UnityEngine;
using MuhanDefine;

/// <summary>
/// One of the three ingredient slots of UIPanelLegendCharacter: the hero a recipe slot needs and
/// the owned hero that would be given up for it.
/// </summary>
public class UILegendCharacterIngredient : MonoBehaviour
{
	public UITexture m_portrait;
	public UILabel m_strName;
	public GameObject m_objCover;

	public int m_charID;
	public int m_slotIndex;
	public int m_recipeSlot;
	public int m_recipeID;
	public bool m_bEnable;

	/// <summary>
	/// Picks an owned hero with this ID, preferring one that is in no team (the confirm panel refuses
	/// team members); m_slotIndex is -1 when none is owned.
	/// </summary>
	public void initialize(int charID)
	{
		m_charID = charID;
		m_slotIndex = -1;
		m_bEnable = false;

		foreach (iCharacterInfo info in iLogin.Inst.ArrChars)
		{
			if (info.CharID != charID)
				continue;

			bool isFree = info.PartyIdx == 0 && info.PvPBattleTeamIdx == 0 && info.ArenaOffenseTeamIdx == 0
				&& info.ArenaDefenceTeamIdx == 0 && info.InfinityPvEBattleTeamIdx == 0;
			if (m_slotIndex < 0 || (isFree && !m_bEnable))
			{
				m_slotIndex = info.Slot;
				m_bEnable = isFree;
			}
		}

		iCharacterInfo character;
		if (StaticData.Instance.CreateCharacter(charID, out character, 0))
		{
			m_strName.text = character.GetName();
			m_portrait.mainTexture = character.GetPortrait();
		}
		m_objCover.SetActive(!m_bEnable);
	}
}
