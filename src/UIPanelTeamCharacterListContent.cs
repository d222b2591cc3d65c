/*
 * Fills one character cell from an iCharacterInfo. It sets the name, level, '+' reinforce text,
 * grade and element icons, frame colour and portrait, plus a new badge and a marker for membership
 * in the team chosen by the party type. Every UI reference except the portrait is optional and
 * skipped when null. The one-argument set_charinfo reuses the stored party type, while the
 * two-argument form replaces it.
 */
using UnityEngine;

public class UIPanelTeamCharacterListContent : UICustomCell
{
	public SysFontText m_strPlayerName;


	public UISprite m_grade = null;
	public GameObject m_objEnchant = null;
	public UILabel m_strLv = null;
	public UILabel m_strEnchant = null;
	public GameObject m_participate = null;
	public UISprite m_attribute = null;
	public UISprite m_attributeFrame = null;
	public GameObject m_objSelected = null;
	public UITexture m_portrait = null;
	public GameObject m_objNew = null;

	private MuhanDefine.iCharacterInfo m_info;
	/// <summary>
	/// Selects which team counts as participating: 0 party, 1 PvP battle team, 2 arena offense, 3
	/// arena defence, 4 infinity PvE; any other value shows no marker.
	/// </summary>
	private int m_partyType = 0;

	bool m_mycharacter;

	void Awake()
	{
		m_mycharacter = true;
	}

	void Start () {

	}

	void OnEnable () {

	}

	public void SetMyCharacter(bool isMyChar)
	{
		m_mycharacter = isMyChar;
	}

	public void SetPartyType(int partyType)
	{
		m_partyType = partyType;
	}

	public void set_charinfo(MuhanDefine.iCharacterInfo info)
	{
		set_charinfo(info, m_partyType);
	}

	public void set_charinfo(MuhanDefine.iCharacterInfo info,int viewtype)
	{
		m_info = info;
		m_partyType = viewtype;
		if(m_strName != null)
		{
			m_strName.text = info.GetName();
		}
		if(m_strPlayerName != null)
		{
			m_strPlayerName.Text = info.GetName();
		}

		if(m_strLv != null)
		{
			m_strLv.text =  info.Lev.ToString();
		}

		if(m_strEnchant != null)
		{
				m_strEnchant.text = "+" + info.ReinforceLvl;
		}

		if(m_grade != null)
		{
			m_grade.spriteName = "IconGrade"+ info.GetGradeString();
			m_grade.MakePixelPerfect();
		}
		// Each refresh clears the highlight, so callers must apply the selection after filling the
		// cell.
		if(m_objSelected != null)
		{
			m_objSelected.SetActive(false);
		}

		if(m_objNew != null)
		{
			bool isnewget = GameMain.findNewGetCharacter(info.Slot);

			// The badge shows only for the player's own, newly obtained character that belongs to
			// no team of any kind.
			m_objNew.SetActive (m_mycharacter && info.CharID > 0 && isnewget && 
			                    info.PartyIdx == 0 && info.PvPBattleTeamIdx == 0 &&
			                    info.ArenaOffenseTeamIdx == 0 && info.ArenaDefenceTeamIdx == 0 &&
			                    info.InfinityPvEBattleTeamIdx == 0);
		}

		if(m_participate != null)
		{
			bool participate = false;
			
			if(m_partyType == 0 && info.PartyIdx > 0) {
				participate = true;
			}else if(m_partyType == 1 && info.PvPBattleTeamIdx > 0) {
				participate = true;
			}else if(m_partyType == 2 && info.ArenaOffenseTeamIdx > 0) {
				participate = true;
			}else if(m_partyType == 3 && info.ArenaDefenceTeamIdx > 0) {
				participate = true;
			}else if(m_partyType == 4 && info.InfinityPvEBattleTeamIdx > 0) {
				participate = true;
			}
			m_participate.SetActive(participate);
		}
		
		if(m_attribute != null){
			string[] arrAttribute = {
				string.Empty , "IconStanceFire" , "IconStanceWater" , "IconStanceTree" , "IconStanceLight" , "IconStanceDark"
			}; 
			// ElementalType indexes the array directly, so it must be 0 to 5; a value of 0 yields
			// an empty sprite name.
			m_attribute.spriteName =  arrAttribute[info.ElementalType];
			m_attribute.MakePixelPerfect();
		}
		if(m_attributeFrame != null){
			m_attributeFrame.color = MuhanDefine.Define.Instance.GetColorCharacterElementType(info.ElementalType);
		}

        // Cells scaled below 100 on x request the small portrait variant.
        bool isSmallScale = m_portrait.transform.localScale.x < 100f;
        m_portrait.mainTexture = MuhanDefine.Define.Instance.GetCharPortrait(info.Grade, info.strCharID, isSmallScale);
	}

	public MuhanDefine.iCharacterInfo get_info()
	{
		return m_info;
	}
}
