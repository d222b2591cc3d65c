/*
 * Fills one row of the coupon list with the coupon's icon, type tag, name and remaining open time,
 * and passes a click on its unselect button back to the owning panel. UIPanelGachaSelect calls
 * initialize each time the scroll view fills this cell. initialize always leaves the row looking
 * unselected, and the parent's unselectedCell then turns on the select button for the chosen
 * coupon.
 */
using UnityEngine;
using System;

using MuhanDefine;
using SytaLin;

public class UIPanelGachaSelectContent : UICustomCell
{
	public GameObject			m_BtnSelect;
	public GameObject			m_BtnUnSelect;
	public UILabel				m_strRemainTime;
	public GameObject			m_objRemainTime;

	public GameObject			m_objType;
	public UILabel				m_strType;
	public UISprite				m_strTypeColor;

	private GameMain			m_maingame;
	private iFixedGachaCoupon	m_fixedGacha;
	/// <summary>
	/// Set by initialize. A click on the unselect button needs it to be set before it arrives.
	/// </summary>
	private UIPanelGachaSelect	m_parent;

	// Use this for initialization
	void Awake () {		
		// manager..	
		m_maingame = GameMain.GetGameMain();
		Define.Instance.AddClickEventListener( m_BtnSelect, onClickSelected );
		Define.Instance.AddClickEventListener( m_BtnUnSelect, onClickUnSelected );
	}


	void onClickSelected(GameObject go)
	{
		// Clicking the already selected row only plays a sound.
		m_maingame.playAudioClip("UI_Select.ogg", false);
	}

	void onClickUnSelected(GameObject go)
	{
		m_maingame.playAudioClip("UI_Select.ogg", false);
		// Hands the choice to the panel, which updates every row and the preview.
		m_parent.unselectedCell(m_fixedGacha, this);
	}


	public int GetCouponIdnr()
	{
		return m_fixedGacha.ID;
	}

	public void initialize(iFixedGachaCoupon gachaCoupon, UIPanelGachaSelect parent)
	{
		m_fixedGacha = gachaCoupon;
		m_parent = parent;

		// The type tag is shown only for equipment and gem coupons (type > 0). Character coupons
		// hide it.
		m_objType.SetActive( (m_fixedGacha.FixedGachaType > 0) );

		if(m_fixedGacha.FixedGachaType == 0)
		{
			int logCharIdx = m_fixedGacha.SpecificResult;
			// A fixed character shows its portrait. If the character id is not found, the texture
			// from the cell's previous use stays in place.
			if(logCharIdx > 0)
			{
				StaticData.iMuhan_BT_Char refCharacter = new StaticData.iMuhan_BT_Char();
				if(StaticData.Instance.GetMuhanCharacters.TryGetValue(logCharIdx, out refCharacter))
				{
					m_profile.mainTexture = Define.Instance.GetPortrait(refCharacter.strID);
				}
			}
			else
			{
				m_profile.mainTexture = Define.Instance.LoadTextureFromAssetBundle("RewardIconCharSS.png", "portraitData.ab");	
			}
		}
		else if(m_fixedGacha.FixedGachaType == 1)
		{
			int refEquipIdx = m_fixedGacha.SpecificResult;
			if(refEquipIdx > 0)
			{
				iEquip refEquipData = new iEquip();
				if(StaticData.Instance.GetEquipments.TryGetValue(refEquipIdx, out refEquipData))
				{
					m_profile.mainTexture = refEquipData.GetPortrait();
					m_strType.text = Localization.instance.Get("EquipType" + refEquipData.EquipType);
					m_strTypeColor.color = Define.Instance.GetColorEquipType(refEquipData.EquipType);
				}
			}
			else
			{
				// A random equipment coupon uses its first FixedCouponID and takes the icon and
				// type from the last result entry. The icon name is built from the grade, as
				// "RewardIconItem" + grade + ".png".
				iEquip[] gacharesults = StaticData.Instance.GetCouponEquipmentGachaInfo(m_fixedGacha.FixedCouponID[0]);
				if(gacharesults.Length > 0)
				{
					iEquip refEquipData = gacharesults[gacharesults.Length-1];
					m_profile.mainTexture = Define.Instance.LoadTextureFromAssetBundle("RewardIconItem" + refEquipData.GetGradeString() + ".png", "equipmentData.ab");
					m_strType.text = Localization.instance.Get("EquipType" + refEquipData.EquipType);
					m_strTypeColor.color = Define.Instance.GetColorEquipType(refEquipData.EquipType);
				}
			}
		}
		else
		{
			int refGemIdx = m_fixedGacha.SpecificResult;
			if(refGemIdx > 0)
			{
				iRuneInfo refGemData = new iRuneInfo();
				if(StaticData.Instance.GetRuneData(refGemIdx, ref refGemData))
				{
					m_profile.mainTexture = Define.Instance.GetEquipIcon(refGemData.AssetID);
					m_strType.text = Localization.instance.Get("EquipType" + refGemData.EquipType);
					m_strTypeColor.color = Define.Instance.GetColorEquipType(refGemData.EquipType);
				}
			}
			else
			{
				iRuneInfo[] gacharesults = StaticData.Instance.GetCouponRuneGachaInfo(m_fixedGacha.FixedCouponID[0]);
				if(gacharesults.Length > 0)
				{
					iRuneInfo refGemData = gacharesults[gacharesults.Length-1];
					m_profile.mainTexture = Define.Instance.LoadTextureFromAssetBundle("RewardIconItemJewel.png", "equipmentData.ab");
					m_strType.text = Localization.instance.Get("EquipType" + refGemData.EquipType);
					m_strTypeColor.color = Define.Instance.GetColorEquipType(refGemData.EquipType);
				}
			}

		}

		// The row title is the localized coupon CodeName, whatever the coupon type.
		m_strName.text = Localization.instance.Get(m_fixedGacha.CodeName);

		// The time row is hidden when RemainOpenSec is 0. Abs lets a negative value format the
		// same way. For example, 90061 s is 1 day 1 hour, so the days-and-hours text is shown.
		m_objRemainTime.gameObject.SetActive( (m_fixedGacha.RemainOpenSec != 0) );
		if(m_fixedGacha.RemainOpenSec != 0)
		{
			TimeSpan span = System.TimeSpan.FromSeconds(Mathf.Abs(m_fixedGacha.RemainOpenSec));
			if(span.Days > 0) {
				m_strRemainTime.text = Localization.instance.Get("RemainSpecialActOpenSec1", span.Days, span.Hours);
			}
			else if(span.Hours > 0) {
				m_strRemainTime.text = Localization.instance.Get("RemainSpecialActOpenSec2", span.Hours, span.Minutes);
			}
			else {
				// Under one hour only minutes are shown, rounded down but never below 1. For
				// example, 3599 s shows 59, and 30 s shows 1.
				int minval = (span.Minutes <= 0) ? 1 : span.Minutes;
				m_strRemainTime.text = Localization.instance.Get("RemainSpecialActOpenSec3", minval);
			}
		}

		// Every fill starts unselected. The parent reselects the row if its coupon is the current
		// choice.
		m_BtnUnSelect.SetActive(true);
		m_BtnSelect.SetActive(false);
	}
}
