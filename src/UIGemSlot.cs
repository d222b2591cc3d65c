/*
 * Shows one gem record in a slot: icon, name, equip type text and color, and a formatted stat
 * value. The record is copied into m_info and everything is filled in a single pass, with no
 * per-frame updates.
 */
using UnityEngine;
using MuhanDefine;

public class UIGemSlot : MonoBehaviour {
	public UITexture m_tex;
	
	public UILabel m_strName;
	public UILabel m_strStatName;
	public UILabel m_strStatPoint;
	public UILabel m_strType;
	public UISprite m_colorType;
	
	iRuneInfo m_info;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void initialize(ref iRuneInfo data)
	{
		m_info = data;
		
		if (m_tex != null)
			m_tex.mainTexture = Define.Instance.GetEquipIcon(data.AssetID);
		
		if (m_strName != null)
			m_strName.text = Localization.instance.Get(data.CodeName);
			
		if (m_strType != null)
			m_strType.text = Localization.instance.Get("EquipType"+data.EquipType);
		
		if (m_colorType != null)
			m_colorType.color = Define.Instance.GetColorEquipType(data.EquipType);
			
		// Attribute types from IncCriticalRate to IncAcquireEquipRatio are checked first and
		// stored in hundredths, so 250 shows "2.5%". Types from DecSkillCoolTime on are
		// milliseconds passed to the "Sec" text, so 1500 gives 1.5. All others print raw. A
		// RuneData of 0 or less shows the Min~Max range instead, for example 100 and 300 as
		// "1.0~3.0%".
		if (null != m_strStatName && null != m_strStatPoint)
		{
			m_strStatName.text = Localization.instance.Get("Stat" + (m_info.AddEquipAttrType - 1));
			if (m_info.AddEquipAttrType >= (int)SytaLin.EEQUIP_ATTR_TYPE.IncCriticalRate &&
				m_info.AddEquipAttrType <= (int)SytaLin.EEQUIP_ATTR_TYPE.IncAcquireEquipRatio)
			{
				if (m_info.RuneData > 0)
				{
					m_strStatPoint.text = (m_info.RuneData/ 100f).ToString("F1") + "%";
				}
				else
				{
					m_strStatPoint.text = (m_info.MinAttrValue / 100f).ToString("F1") + "~" + (m_info.MaxAttrValue / 100f).ToString("F1") + "%";
				}
			}
			else if (m_info.AddEquipAttrType >= (int)SytaLin.EEQUIP_ATTR_TYPE.DecSkillCoolTime)
			{
				if (m_info.RuneData > 0)
				{
					m_strStatPoint.text = Localization.instance.Get("Sec", (m_info.RuneData / 1000f).ToString("F1"));
				}
				else
				{
					m_strStatPoint.text = (m_info.MinAttrValue / 1000f).ToString("F1") + "~" 
						+ Localization.instance.Get("Sec", (m_info.MaxAttrValue / 1000f).ToString("F1"));
				}
			}
			else
			{
				
				if (m_info.RuneData > 0)
				{
					m_strStatPoint.text = m_info.RuneData.ToString();
				}
				else
				{
					m_strStatPoint.text = m_info.MinAttrValue + "~" + m_info.MaxAttrValue;
				}
			}
		}
	}
}
