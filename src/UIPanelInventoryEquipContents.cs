/*
 * Renders one inventory cell for either an equipment item or a gem; initialize(iInvenItem) stores
 * the item and dispatches on bIsEquipItem. Each setup checks every optional widget for null, so
 * prefabs that lack some widgets still work. The setups fill in the name, strengthen level, grade
 * icon, socket icon, new marker and portrait. RemoveNew clears the new flag held by GameMain and
 * reads it back to refresh the marker.
 */
using UnityEngine;

public class UIPanelInventoryEquipContents : UICustomCell 
{
	public UILabel m_strStrengthen;
	public UISprite m_grade;
	public UISprite m_ImageGem;
	public UITexture m_portrait;
	public GameObject m_objSelected;
	public GameObject m_objNew;
	public GameObject m_StrengthenBack;
	
	public static int _ItemShop_Mode = 0;

	private iInvenItem m_iInvenItem;

	void Awake()
	{
    }
	
	// Use this for initialization
	void Start () 
	{
	}

	/// <summary>
	/// Returns the item from the last initialize(iInvenItem) call; the ref overloads never update
	/// m_iInvenItem.
	/// </summary>
	public iInvenItem get_InvenItem()
	{
		return m_iInvenItem;
	}

	public MuhanDefine.iEquip get_info()
	{
		return m_iInvenItem._iEquip;
	}
	
	public MuhanDefine.iRuneInfo get_Geminfo()
	{
		return m_iInvenItem._iGem;
	}

	public void initialize(iInvenItem info)
	{
		m_iInvenItem = info;

		if(info.bIsEquipItem)
		{
			MuhanDefine.iEquip _Equip = m_iInvenItem._iEquip;
			initialize(ref _Equip);
		}
		else
		{
			MuhanDefine.iRuneInfo _Gem = m_iInvenItem._iGem;
			initializeGem(ref _Gem);
		}
	}

	/// <summary>
	/// Gems hide the strengthen, grade, socket and strengthen-background widgets and show only the
	/// name, new marker and portrait. The portrait file is the AssetID padded to four digits, e.g.
	/// 7 loads "0007.png" from "equipmentData.ab".
	/// </summary>
	public void initializeGem(ref MuhanDefine.iRuneInfo _Gem)
	{
		if(null != m_strName)
		{
			m_strName.text = Localization.instance.Get(_Gem.CodeName);
		}

		if(null != m_strStrengthen)
		{
			m_strStrengthen.gameObject.SetActive(false);
		}

		if(null != m_grade)
		{
			m_grade.gameObject.SetActive(false);
		}

		if(null != m_ImageGem)
		{
			m_ImageGem.gameObject.SetActive(false);
		}

		if(null != m_objNew)
		{
			bool bIsNew = GameMain.findNewGetGem(_Gem.Slot);
			m_objNew.SetActive(bIsNew);
		}

		if(null != m_StrengthenBack)
		{
			m_StrengthenBack.gameObject.SetActive(false);
		}
		
		if(null != m_portrait)
		{
			m_portrait.gameObject.SetActive(true);
			m_portrait.mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(_Gem.AssetID.ToString("D4") + ".png", "equipmentData.ab");
		}
	}

	public void initialize(ref MuhanDefine.iEquip _equip)
	{
		if(null != m_objSelected)
		{
			m_objSelected.SetActive(false);
		}

		if(null != m_strName)
		{
			m_strName.text = Localization.instance.Get(_equip.CodeName);
		}

		bool bShowStrengthen = true;

		// If this label is absent, bShowStrengthen stays true and the background is still shown.
		if(null != m_strStrengthen)
		{
			if(_equip.EquipType != (int)SytaLin.EEQUIP_TYPE.eEquipType_Invalid) // Type == Etc
			{
				m_strStrengthen.gameObject.SetActive(true);
				m_strStrengthen.text = "+" + _equip.ReinforceLvl.ToString();
			}
			else
			{
				m_strStrengthen.gameObject.SetActive(false);
				bShowStrengthen = false;
			}
		}
		
		if(m_StrengthenBack != null)
		{
			m_StrengthenBack.gameObject.SetActive(bShowStrengthen); // if type is Etc then dont show strCotuent
		}

		if(null != m_grade)
		{
			m_grade.gameObject.SetActive(true);
			// The sprite name is "IconGrade" plus the grade string, and the sprite is then resized
			// to its pixel size.
			m_grade.spriteName = "IconGrade" + _equip.GetGradeString();
			m_grade.MakePixelPerfect();
		}

		if(null != m_ImageGem)
		{
			if(_equip.RuneCnt > 0)
			{
				m_ImageGem.gameObject.SetActive(true);

 				// A socketed item shows the first rune's small icon when that rune carries data,
 				// e.g. AssetID 12 gives "gem0012_small". Otherwise it shows the empty socket
 				// sprite for the equip type.
 				if(_equip.arrRuneInfo != null && _equip.arrRuneInfo.Length > 0 && _equip.arrRuneInfo[0].RuneData > 0)
					m_ImageGem.spriteName = "gem" + _equip.arrRuneInfo[0].AssetID.ToString("D4") + "_small";
				else
					m_ImageGem.spriteName = "GemSlot" + _equip.EquipType;

				m_ImageGem.MakePixelPerfect();
			}
			else
			{
				m_ImageGem.gameObject.SetActive(false);
			}
		}

		if(null != m_objNew)
		{
			bool bIsNew = GameMain.findNewGetEquip(_equip.Slot);
			m_objNew.SetActive(bIsNew);
		}
		
		if(null != m_portrait)
		{
			m_portrait.gameObject.SetActive(true);
			// Equipment portraits are keyed by the item ID padded to four digits, not by an asset
			// id.
			m_portrait.mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(_equip.ID.ToString("D4") + ".png", "equipmentData.ab");
		}
	}


	public void RemoveNew(int nSlot, bool bIsEquip)
	{
		if(bIsEquip)
		{
			// The flag is removed first and then queried, so the marker shows whatever GameMain
			// still holds for that slot.
			GameMain.removeNewGetEquip(nSlot);
			
			if(null != m_objNew)
			{
				bool bIsNew = GameMain.findNewGetEquip(nSlot);
				m_objNew.SetActive(bIsNew);
			}
		}
		else
		{
			GameMain.removeNewGetGem(nSlot);
			
			if(null != m_objNew)
			{
				bool bIsNew = GameMain.findNewGetGem(nSlot);
				m_objNew.SetActive(bIsNew);
			}
		}
	}

	void Update()
	{
		if(InputHelper.IsPress)
		{

		}
	}
	
	void OnDrag(Vector2 delta)
	{
	}
	
	void OnPress(bool isPress)
	{
	}
	
	void OnClick()
	{
	}

	public override void Pressed()
	{
	}
}
