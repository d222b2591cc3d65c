/*
 * Fills a gem detail widget with name, stat and portrait, and keeps the gem so get_info can return
 * it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanelInventoryGemContents : MonoBehaviour
{
	public UITexture m_portrait;
	public UILabel m_strName;
	public UILabel m_StatName;
	public UILabel m_StatValue;
	
	private MuhanDefine.iRuneInfo m_Equip;

	void Awake()
	{
    }
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public MuhanDefine.iRuneInfo get_info()
	{
		return m_Equip;
	}

	public void initialize(ref MuhanDefine.iRuneInfo _equip, bool bIsEquip = false)
	{
		m_Equip = _equip;

		if(null != m_strName)
		{
			m_strName.text = Localization.instance.Get(_equip.CodeName);
		}

		if(null != m_StatName)
		{
			// Without bIsEquip, the stat shows the table range for this RuneID, from MinAttrValue
			// to MaxAttrValue; if no entry matches, the labels keep their old text.
			if(bIsEquip == false)
			{
				List<MuhanDefine.iRuneInfo> RuneInfoList = StaticData.Instance.GetRuneInfo;
				int nCount = RuneInfoList.Count;
				
				for(int i = 0; i < nCount; i++)
				{
					if(RuneInfoList[i].RuneID == _equip.RuneID)
					{
						// Stat keys are offset by one, e.g. AddEquipAttrType 3 reads "Stat2".
						m_StatName.text = Localization.instance.Get("Stat" + (RuneInfoList[i].AddEquipAttrType - 1));
						m_StatValue.text = string.Format("{0} ~ {1}", UIPanelEquipContents.getPointString(RuneInfoList[i].AddEquipAttrType - 1, RuneInfoList[i].MinAttrValue), 
						                                              UIPanelEquipContents.getPointString(RuneInfoList[i].AddEquipAttrType - 1, RuneInfoList[i].MaxAttrValue));
						break;
					}
				}
			}
			else
			{
				m_StatName.text = Localization.instance.Get("Stat" + (_equip.AddEquipAttrType - 1));
				// For an equipped gem, the rune's own RuneData value is shown instead of a range.
				m_StatValue.text = UIPanelEquipContents.getPointString(_equip.AddEquipAttrType - 1, _equip.RuneData);
			}
		}

		if(null != m_portrait)
		{
			m_portrait.mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(_equip.AssetID.ToString("D4") + ".png", "equipmentData.ab");
		}
	}
}
