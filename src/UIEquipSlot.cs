/*
 * Shows one equipment item in a slot widget, taking the item record either by id from
 * StaticData.Instance.GetEquipments or passed in directly. Every widget is optional and
 * null-checked, so a prefab can wire only the parts it needs. The stored m_info is also read each
 * frame by the long-press handler. In the Main scene, holding the equip button for 0.3 seconds
 * asks GameMain to show an info popup for the item, and releasing hides it. set_popupwindow must
 * be called before initialize for it to affect the gem icon.
 */
using UnityEngine;
using MuhanDefine;

public class UIEquipSlot : MonoBehaviour {
	public UITexture m_texIcon;
	public GameObject m_BtnEquip;
	public Transform m_pos;
	public GameObject m_objEmpty;
	public int m_index;
	
	public UILabel m_strName;
	public UILabel m_strPoint1;
	public UILabel m_strGemPoint;
	public UILabel m_strPoint1Title;
	public UILabel m_strGemPointTitle;
	public UILabel m_strType;
	public UISprite m_colorType;
	public UISprite m_Grade;
	public UISprite m_GradeBig;
	public UILabel m_strGrade;
	public UILabel m_strStrengthen;
	public UILabel m_strCount;
	public UISprite m_GemImage;
	public UISprite m_GemPointImage;
	
	GameMain m_maingame;
	iEquip m_info;
	/// <summary>
	/// Set through set_popupwindow and read only inside the two initialize overloads, so changing
	/// it later has no effect until the slot is initialized again.
	/// </summary>
	bool m_isPopupWindow = false;
	
	public GameObject m_StrengthenBack;

	void Awake()
	{
		m_maingame = GameMain.GetGameMain();
		
		// The same button's collider is also the long-press target in update_popuptouch, so
		// leaving it unwired disables both the click and the popup.
		if (m_BtnEquip != null)
			Define.Instance.AddClickEventListener(m_BtnEquip, onClickEquip);
	}
	
	public void set_popupwindow(bool isPopup)
	{
		m_isPopupWindow = isPopup;
	}
	
	/// <summary>
	/// An id of 0 marks an empty slot: it shows m_objEmpty and returns, leaving m_info and every
	/// other widget as they were. If the id is not found in the table, no widget is changed.
	/// </summary>
	public void initialize(int idx)
	{
		if (idx == 0)
		{
			if (m_objEmpty != null)
				m_objEmpty.SetActive(true);
			
			return;
		}
		
		if (StaticData.Instance.GetEquipments.TryGetValue(idx, out m_info))
		{
			if (m_objEmpty != null)
				m_objEmpty.SetActive(false);
				
			if (m_texIcon != null)
				m_texIcon.mainTexture = Define.Instance.GetEquipIcon(m_info.ID);
			
			if (m_strName != null)
				m_strName.text = Localization.instance.Get(m_info.CodeName);
				
			if (m_strPoint1Title != null)
				UIPanelInventoryMain.GetAttrValue(ref m_info, ref m_strPoint1Title, ref m_strPoint1);

			
			// Stays true when m_strStrengthen is not wired, so m_StrengthenBack is then shown
			// whatever the type. An invalid equip type hides both. A reinforce level of 5 renders
			// as "+5".
			bool isStrengthen = true;
			if (null != m_strStrengthen)
			{
				if (m_info.EquipType != (int)SytaLin.EEQUIP_TYPE.eEquipType_Invalid)
				{
					m_strStrengthen.gameObject.SetActive(true);
					m_strStrengthen.text = "+" + m_info.ReinforceLvl.ToString();
				}
				else
				{
					m_strStrengthen.gameObject.SetActive(false);
					isStrengthen = false;
				}
			}
			
			if (m_StrengthenBack != null)
			{
				m_StrengthenBack.gameObject.SetActive(isStrengthen);
			}
			
			if (m_strType != null)
				m_strType.text = Localization.instance.Get("EquipType"+m_info.EquipType);
			
			if (m_colorType != null)
				m_colorType.color = Define.Instance.GetColorEquipType(m_info.EquipType);
			
			if (m_Grade != null)
			{
				m_Grade.spriteName = "IconGrade" + m_info.GetGradeString();
				m_Grade.MakePixelPerfect();
			}
			
			if (m_GradeBig != null)
			{
				m_GradeBig.spriteName = "IconGradeBig" + m_info.GetGradeString();
				m_GradeBig.MakePixelPerfect();
			}
			
			if (m_strGrade != null)
				m_strGrade.text = m_info.EquipGrade.ToString();
			
			//젬
			if (null != m_strGemPointTitle && null != m_strGemPoint)
			{
				// The stat line needs a socket (RuneCnt above 0) and a filled first rune (RuneData
				// above 0). The attribute type is shifted down by one to form the localization
				// key, so type 3 reads "Stat2".
				if (m_info.RuneCnt > 0)
				{
					if (m_info.arrRuneInfo.Length > 0 && m_info.arrRuneInfo[0].RuneData > 0)
					{
						m_strGemPointTitle.gameObject.SetActive(true);
						m_strGemPoint.gameObject.SetActive(true);
						
						m_strGemPointTitle.text = Localization.instance.Get("Stat" + (m_info.arrRuneInfo[0].AddEquipAttrType - 1));
						m_strGemPoint.text = UIPanelEquipContents.getPointString(m_info.arrRuneInfo[0].AddEquipAttrType - 1, m_info.arrRuneInfo[0].RuneData);
					}
					else
					{
						m_strGemPointTitle.gameObject.SetActive(false);
						m_strGemPoint.gameObject.SetActive(false);
					}
				}
				else
				{
					m_strGemPointTitle.gameObject.SetActive(false);
					m_strGemPoint.gameObject.SetActive(false);
				}
			}
			
			if (m_GemImage != null)
			{
				// Gem icons appear only for Legendary grade or above with at least one socket.
				// AssetID is padded to four digits, so 12 gives "gem0012_small". An empty socket
				// shows "GemSlot" plus the equip type.
				if (m_info.RuneCnt > 0 && m_info.EquipGrade >= (int)ItemGradeNumber.Legendary)
				{
					m_GemImage.gameObject.SetActive(true);
					
					//젬이 박혀있는 경우
					if (m_info.arrRuneInfo != null && m_info.arrRuneInfo.Length > 0
						&& m_info.arrRuneInfo[0].RuneData > 0)
					{
						m_GemImage.spriteName = "gem" + m_info.arrRuneInfo[0].AssetID.ToString("D4") + "_small";
					}
					//젬이 박혀있지 않은 경우
					else
					{
						m_GemImage.spriteName = "GemSlot" + m_info.EquipType;
					}
					m_GemImage.MakePixelPerfect();
				}
				else
				{
					m_GemImage.gameObject.SetActive(false);
				}
				
				// Popup mode also hides the icon when the first rune has RuneID 0, overriding the
				// sprite chosen above.
				if (m_isPopupWindow)
				{
					if (m_info.RuneCnt > 0 && m_info.arrRuneInfo[0].RuneID == 0)
					{
						m_GemImage.gameObject.SetActive(false);
					}	
				}
			}
			
			if (m_GemPointImage != null)
			{
				m_GemPointImage.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Stores the record before any check, so get_info and the long-press popup see it even for an
	/// empty slot. A negative Slot shows the empty marker and returns. The remaining steps mirror
	/// initialize(int).
	/// </summary>
	public void initialize(ref iEquip _iEquip)
	{
		m_info = _iEquip;
		if (m_info.Slot < 0)
		{
			if (m_objEmpty != null)
				m_objEmpty.SetActive(true);
			
			return;
		}
		
		if (m_objEmpty != null)
			m_objEmpty.SetActive(false);
			
		if (m_texIcon != null)
			m_texIcon.mainTexture = Define.Instance.GetEquipIcon(m_info.ID);
		
		if (m_strName != null)
			m_strName.text = Localization.instance.Get(m_info.CodeName);
			
		if (m_strPoint1Title != null)
			UIPanelInventoryMain.GetAttrValue(ref m_info, ref m_strPoint1Title, ref m_strPoint1);

		
		bool isStrengthen = true;
		if (null != m_strStrengthen)
		{
			if (m_info.EquipType != (int)SytaLin.EEQUIP_TYPE.eEquipType_Invalid)
			{
				m_strStrengthen.gameObject.SetActive(true);
				m_strStrengthen.text = "+" + m_info.ReinforceLvl.ToString();
			}
			else
			{
				m_strStrengthen.gameObject.SetActive(false);
				isStrengthen = false;
			}
		}
		
		if (m_StrengthenBack != null)
		{
			m_StrengthenBack.gameObject.SetActive(isStrengthen);
		}
		
		if (m_strType != null)
			m_strType.text = Localization.instance.Get("EquipType"+m_info.EquipType);
		
		if (m_colorType != null)
			m_colorType.color = Define.Instance.GetColorEquipType(m_info.EquipType);
		
		if (m_Grade != null)
		{
			m_Grade.spriteName = "IconGrade" + m_info.GetGradeString();
			m_Grade.MakePixelPerfect();
		}
		
		if (m_GradeBig != null)
		{
			m_GradeBig.spriteName = "IconGradeBig" + m_info.GetGradeString();
			m_GradeBig.MakePixelPerfect();
		}
		
		if (m_strGrade != null)
			m_strGrade.text = m_info.EquipGrade.ToString();
		
		//젬
		if (null != m_strGemPointTitle)
		{
			if (m_info.RuneCnt > 0)
			{
				if (m_info.arrRuneInfo.Length > 0 && m_info.arrRuneInfo[0].RuneData > 0)
				{
					m_strGemPointTitle.gameObject.SetActive(true);
					m_strGemPoint.gameObject.SetActive(true);
					
					m_strGemPointTitle.text = Localization.instance.Get("Stat" + (m_info.arrRuneInfo[0].AddEquipAttrType - 1));
					m_strGemPoint.text = UIPanelEquipContents.getPointString(m_info.arrRuneInfo[0].AddEquipAttrType - 1, m_info.arrRuneInfo[0].RuneData);
				}
				else
				{
					m_strGemPointTitle.gameObject.SetActive(false);
					m_strGemPoint.gameObject.SetActive(false);
				}
			}
			else
			{
				m_strGemPointTitle.gameObject.SetActive(false);
				m_strGemPoint.gameObject.SetActive(false);
			}
		}
		
		if (m_GemImage != null)
		{
			if (m_info.RuneCnt > 0 && m_info.EquipGrade >= (int)ItemGradeNumber.Legendary)
			{
				m_GemImage.gameObject.SetActive(true);
				
				//젬이 박혀있는 경우
				if (m_info.arrRuneInfo != null && m_info.arrRuneInfo.Length > 0
					&& m_info.arrRuneInfo[0].RuneData > 0)
				{
					m_GemImage.spriteName = "gem" + m_info.arrRuneInfo[0].AssetID.ToString("D4") + "_small";
				}
				//젬이 박혀있지 않은 경우
				else
				{
					m_GemImage.spriteName = "GemSlot" + m_info.EquipType;
				}
				m_GemImage.MakePixelPerfect();
			}
			else
			{
				m_GemImage.gameObject.SetActive(false);
			}
			
			if (m_isPopupWindow)
			{
				if (m_info.RuneCnt > 0 && m_info.arrRuneInfo[0].RuneID == 0)
				{
					m_GemImage.gameObject.SetActive(false);
				}	
			}
		}
		
		if (m_GemPointImage != null)
		{
			// Unlike the id overload, which always hides it, the gem point image can show here. It
			// stays visible only when a filled first rune supplies its sprite; an empty socket
			// hides it.
			if (m_info.RuneCnt > 0 && m_info.EquipGrade >= (int)ItemGradeNumber.Legendary)
			{
				m_GemPointImage.gameObject.SetActive(true);
				//젬이 박혀있는 경우
				if (m_info.arrRuneInfo != null && m_info.arrRuneInfo.Length > 0
					&& m_info.arrRuneInfo[0].RuneData > 0)
				{
					m_GemPointImage.spriteName = "gem" + m_info.arrRuneInfo[0].AssetID.ToString("D4") + "_small";
				}
				else
				{
					m_GemPointImage.gameObject.SetActive(false);
				}
				m_GemPointImage.MakePixelPerfect();
			}
			else
			{
				m_GemPointImage.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 0 means idle, a value between 0 and 0.3 means a press is being timed, and exactly 0.3 means
	/// the popup has already been shown for this press.
	/// </summary>
	float m_touchtimer = 0;
	void update_popuptouch()
	{
		// ID 0 stands for no item, so no popup is offered.
		if (m_info.ID == 0) return;
		
		if (m_touchtimer > 0f)
		{
			float prev = m_touchtimer;
			m_touchtimer += Time.smoothDeltaTime;
			if (m_touchtimer >= 0.3f) m_touchtimer = 0.3f;
			// With frame steps of 0.1, the timer goes 0.02, 0.12, 0.22, then 0.32, which is
			// clamped to 0.3. The prev check fires the popup only on the frame that crosses 0.3,
			// not on later frames held there.
			if (m_touchtimer >= 0.3f && prev < 0.3f)
			{
				m_maingame.show_info_popupwindowEquip(m_pos.position, ref m_info);
			}
			// Releasing at any point hides the popup and returns to idle, even if the popup was
			// never shown.
			if (InputHelper.IsPress == false)
			{
				m_maingame.hide_info_popupwindow();
				m_touchtimer = 0f;
			}
		}
		else
		{
			// A new press starts timing only in the Main scene, and only when the ray from the
			// fore UI camera hits this slot's button collider. Seeding 0.02 moves the next frame
			// into the timing branch.
			if (MuhanDefine.Define._currentScene == "Main" && InputHelper.IsPress && m_touchtimer == 0f)
			{
				RaycastHit hit;
				Ray ray  = m_maingame.m_uicamerafore.ScreenPointToRay(InputHelper.TouchPos);
				
				if (m_BtnEquip != null && m_BtnEquip.collider.Raycast(ray, out hit, 100000f))
				{
					m_touchtimer = 0.02f;
				}
			}
		}

		
	}
	
	void Update () {
		update_popuptouch();
	}
	
	void onClickEquip(GameObject go)
	{
	}
	
	/// <summary>
	/// Returns the record from the last initialize call that set it.
	/// </summary>
	public iEquip get_info() { return m_info; }
}
