/*
 * Fills a character card from an iCharacterInfo: name, level, grade, portrait, element, experience
 * bar and stats, with or without equipment bonuses. Any widget left unassigned is skipped, so one
 * component can serve differently built prefabs. Call SetPartyType before set_charinfo, because
 * the party type chooses which team index turns on the participation marker.
 * set_endgame_resultvalue starts an experience animation that Update plays over BGTIME seconds,
 * raising the stored level each time the bar wraps. SerializeResult stops that animation and
 * applies new data.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;

public class UICharacterInfo : MonoBehaviour
{
	/// <summary>
	/// Shared default character that setEmpty shows for a blank card.
	/// </summary>
	private static iCharacterInfo _initChar = new iCharacterInfo();

	private const float	BGTIME = 3f;
	
	public UISprite m_grade;
	public bool m_isBigGradeIcon;	//big 등급아이콘이냐? 아니냐?
	public GameObject[]	m_gradeBack;
	public UILabel m_name;
	public UILabel m_Lv;
	public UILabel m_enchantLv;
	public UISlider m_progressExp;
	public GameObject	m_LvUp;
	public UILabel		m_strExp;
	public GameObject	m_participate;
	public GameObject	m_participateVS;

	public UITexture m_portrait;

	public UILabel m_strHP;
	public UILabel m_strAtt;
	public UILabel m_strDef;
	public UILabel m_strCri;
	public UILabel m_strCounter;
	public UILabel m_strEftApplication;
	public UILabel m_strEftResistance;
	public UILabel m_strEquipHP;
	public UILabel m_strEquipAtt;
	public UILabel m_strEquipDef;
	public UILabel m_strEquipCri;
	public UILabel m_strEquipCounter;
	public UILabel m_strEquipEftApplication;
	public UILabel m_strEquipEftResistance;
	public UISprite m_attributeMark;
	public UISprite m_attributeMarkSmall;
	public UISprite m_attributeColor;

	private iCharacterInfo m_info;
	/// <summary>
	/// Progress still to animate, in bar units, where 1.0 is one full level.
	/// </summary>
	private float m_lvup_lv;
	private bool m_update_progress;
	private float m_tick_increase;
	private int m_partyType;
	public bool m_bAddEquipValue = true;

	void Start()
	{
	}

	void Update () {
		if(m_update_progress && m_progressExp != null && m_lvup_lv > 0)
		{
            // The rate is set so the whole amount is used up in BGTIME seconds. The last tick can
            // overshoot slightly before the loop stops at zero or below.
            float tick = m_tick_increase * Time.deltaTime;
			m_progressExp.sliderValue += tick;
			m_lvup_lv -= tick;
			
			if(m_progressExp.sliderValue >= 1)
			{
				m_info.Lev += 1;
				// Subtracting 1 instead of resetting to 0 keeps any overflow, so the bar carries
				// on into the next level.
				m_progressExp.sliderValue -= 1;
				m_Lv.text = m_info.Lev.ToString();
				
				m_LvUp.SetActive(true);
				//누군가 false할때 까지 보여라
			}
		}
	}
	
	void OnEnable()
	{
	}

	//---------------------------
	public void setEmpty()
	{
		set_charinfo(_initChar);
	}

	public void SetPartyType(int partyType)
	{
		m_partyType = partyType;
	}

	// 캐릭터 정보를 인자로 전달받아 UI에 셋팅하는 함수 
	public void set_charinfo(iCharacterInfo info)
	{
		m_info = info;
		
		if (m_name != null)
		{
			m_name.text = info.GetName();
			// Caps the label scale at 22, on both axes, for long names.
			if (m_name.transform.localScale.x > 22)
			{
				m_name.gameObject.transform.localScale = new Vector3(22, 22, 1);
			}
		}
		
		if (m_Lv != null)
		{
			m_Lv.text = info.Lev.ToString();
		}
		
		if (m_grade != null)
		{
			m_grade.spriteName = (m_isBigGradeIcon ? "IconGradeBig" : "IconGrade") + info.GetGradeString();
			m_grade.MakePixelPerfect();
		}
		
		if (m_gradeBack != null && m_gradeBack.Length >= 7)
		{
			for (int i = 0; i < 7; i++)
			{
				// Hides every grade background except the one for this grade. Example: grade 3
				// keeps index 2. A grade outside 1 to 7 hides all of them, and index 0 is then
				// shown below.
				if (i != info.Grade - 1)
				{
					m_gradeBack[i].SetActive(false);
				}
			}
			
			if (1 <= info.Grade && info.Grade <= 7)
			{
				m_gradeBack[info.Grade - 1].SetActive(true);
			}
			else
			{
				m_gradeBack[0].SetActive(true);
			}
		}

		if (m_enchantLv != null)
		{
			m_enchantLv.text = "+" + info.ReinforceLvl;
		}
		
		if (m_participate != null)
		{
 			bool l_active = false;
			// Party type 0 to 3 picks the team index checked here. Any other value leaves the
			// marker hidden.
			if (m_partyType == 0)
			{
 				if (info.PartyIdx > 0)
 				{
 					l_active = true;
 				}
			}
			else if (m_partyType == 1)
			{
				if (info.PvPBattleTeamIdx > 0)
				{
 					l_active = true;
 				}
			}
			else if (m_partyType == 2)
			{
				if (info.ArenaOffenseTeamIdx > 0)
				{
 					l_active = true;
 				}
			}
			else if (m_partyType == 3)
			{
				if (info.InfinityPvEBattleTeamIdx > 0)
				{
 					l_active = true;
 				}
			}
			m_participate.SetActive(l_active);
		}
		
		if (m_participateVS != null)
		{
			m_participateVS.SetActive(false);
		}
		
		if (m_portrait != null)
		{
			// A portrait scaled under 100 asks for the small portrait texture.
			bool portrait_small = (m_portrait.transform.localScale.x < 100);
			m_portrait.mainTexture = Define.Instance.GetCharPortrait(info.Grade, info.strCharID, portrait_small);
		}

		if (m_progressExp != null)
		{
			if (info.Lev >= CGameConfig.GetMaxCharLvl((byte)info.Grade))
			{
				m_progressExp.sliderValue = 1;
			}
			else
			{
				// Example: Exp 150 with 600 needed for this grade and level gives 0.25. At the
				// maximum level the bar is full instead.
				m_progressExp.sliderValue = (float)info.Exp / CGameConfig.GetNecessaryCharExp((byte)info.Grade, (byte)info.Lev);
			}
		}

		if (m_strExp != null)
		{
			// The percentage is truncated, so a ratio of 0.999 shows "99%".
			int l_iexpvalue = (int)(((float)info.Exp / CGameConfig.GetNecessaryCharExp((byte)info.Grade, (byte)info.Lev)) * 100);
			if (info.Lev >= CGameConfig.GetMaxCharLvl((byte)info.Grade))
			{
				l_iexpvalue = 100;
			}
			m_strExp.text = l_iexpvalue + "%";
		}

		if (m_attributeColor != null)
		{
			m_attributeColor.color = Define.Instance.GetColorCharacterElementType(info.ElementalType);
		}

		if (m_attributeMark != null)
		{
			string[] l_array = {string.Empty, "IconStanceBigFire", "IconStanceBigWater", "IconStanceBigTree", "IconStanceBigLight", "IconStanceBigDark"};
			string[] l_array2 = {string.Empty, "IconStanceMiddleFire", "IconStanceMiddleWater", "IconStanceMiddleTree", "IconStanceMiddleLight", "IconStanceMiddleDark"};
			// ElementalType indexes these arrays from 0 to 5, where 0 gives an empty sprite name.
			// The Middle or Big set is chosen from the sprite name the widget currently has.
			m_attributeMark.spriteName = m_attributeMark.spriteName.Contains("Middle") ? l_array2[info.ElementalType] : l_array[info.ElementalType];
			m_attributeMark.MakePixelPerfect();
		}

		if (m_attributeMarkSmall != null)
		{
			string[] l_array = {string.Empty, "IconStanceFire", "IconStanceWater", "IconStanceTree", "IconStanceLight", "IconStanceDark"};
			m_attributeMarkSmall.spriteName = l_array[info.ElementalType];
			m_attributeMarkSmall.MakePixelPerfect();
		}

		//==========================

		if (m_strHP != null)
		{
			// m_bAddEquipValue decides whether equipment bonuses are included in the stat getters.
			m_strHP.text = info.GetHealthPoint(m_bAddEquipValue) + string.Empty;
		}

		if (m_strAtt != null)
		{
			m_strAtt.text = info.GetAttPoint(m_bAddEquipValue) + string.Empty;
		}

		if (m_strDef != null)
		{
			m_strDef.text = info.GetDefencePoint(m_bAddEquipValue) + string.Empty;
		}

		if (m_strCri != null)
		{
			m_strCri.text = info.GetCriticalPoint(m_bAddEquipValue).ToString("F1")+"%";
		}

		if (m_strCounter != null)
		{
			m_strCounter.text = info.GetCounterAttackRate(m_bAddEquipValue).ToString("F1")+"%";
		}

		if (m_strEftApplication != null)
		{
			m_strEftApplication.text = info.GetEffectApplication(m_bAddEquipValue).ToString("F1")+"%";
		}

		if (m_strEftResistance != null)
		{
			m_strEftResistance.text = info.GetEffectResistance(m_bAddEquipValue).ToString("F1")+"%";
		}

		if (m_strEquipHP != null)
		{
			m_strEquipHP.text = "+" + info.GetHealthPointOfEquip();
		}
		
		if (m_strEquipAtt != null)
		{
			m_strEquipAtt.text = "+" + info.GetAttPointOfEquip();
		}

		if (m_strEquipDef != null)
		{
			m_strEquipDef.text = "+" + info.GetDefencePointOfEquip();
		}

		if (m_strEquipCri != null)
		{
			// Equipment rates are in hundredths of a percent, so 1250 shows "+12.5%".
			float l_critical = info.GetCriticalPointOfEquip() / 100f;
			m_strEquipCri.text = "+" + l_critical.ToString("F1")+"%";
		}

		if (m_strEquipCounter != null)
		{
			float l_counterattack = info.GetCounterAttackPointOfEquip() / 100f;
			m_strEquipCounter.text = "+" + l_counterattack.ToString("F1")+"%";
		}

		if (m_strEquipEftApplication != null)
		{
			float l_application = info.GetEffectApplicationPointOfEquip() / 100f;
			m_strEquipEftApplication.text = "+" + l_application.ToString("F1")+"%";
		}

		if (m_strEquipEftResistance != null)
		{
			float l_resistance = info.GetEffectResistancePointOfEquip() / 100f;
			m_strEquipEftResistance.text = "+" + l_resistance.ToString("F1")+"%";
		}
	}

	// 캐릭터 경험치 개조 결과로 전달되어온 캐릭터 정보를 인자로 전달받아서 UI에 셋팅하는 함수
	public void SerializeResult(iCharacterInfo info)
	{
		// Results with CharID 0 or below are ignored.
		if (info.CharID > 0)
		{
			m_update_progress = false;
			set_charinfo(info);
			if (m_LvUp != null)
			{
				m_LvUp.SetActive(false);
			}
			if (m_progressExp != null)
			{
				// Replaces the ratio set by set_charinfo, reading Exp as a percentage of the bar.
				m_progressExp.sliderValue = info.Exp / 100f;
			}
		}
	}

	public void SerializeResultEquip(iEquip info)
	{
		// Shows an equipment item in the character slots. Its texture name is the ID padded to
		// four digits, so 7 becomes "0007.png".
		if (info.ID > 0)
		{
			m_update_progress = false;

			m_name.text = Localization.instance.Get(info.CodeName);

			if (m_grade != null)
			{
				m_grade.spriteName = (m_isBigGradeIcon ? "IconGradeBig" : "IconGrade") + info.GetGradeString();
				m_grade.MakePixelPerfect();
			}

			if (m_portrait != null)
			{

				m_portrait.mainTexture = Define.Instance.LoadTextureFromAssetBundle(info.ID.ToString("D4") + ".png", "equipmentData.ab");
			}
		}
	}

	public iCharacterInfo get_info()
	{
		return m_info;
	}
	
	public void set_endgame_resultvalue(int nLv, int nExp)
	{
		// Example: Exp going from 40 to 70 at the same level gives 0.3. Reaching the next level
		// with Exp 20 gives (0.2 - 0.4) + 1 = 0.8.
		m_lvup_lv = (nExp / 100f) - (m_info.Exp / 100f);
		if (nLv > m_info.Lev)
		{
			m_lvup_lv =  (nLv - m_info.Lev) + m_lvup_lv;
		}
		m_update_progress = true;
		// Spreading the amount over BGTIME (3 s) makes 0.8 advance by about 0.267 per second.
		m_tick_increase = m_lvup_lv / BGTIME;
	}
}
