/*
 * One list cell showing an equipment item: its name, its first stat, type icons, grade, a "new"
 * mark and a portrait, with Equip and Sell buttons. Update keeps recording the touch position
 * while pressed. OnPress and OnClick on the cell then ray-test that position against both buttons
 * and forward the event to whichever one is hit. The button handler passes the item and the chosen
 * mode to UIPanelCharacterEquipMsgBox through its static fields.
 */
using UnityEngine;
using MuhanDefine;

public class UIPanelEquipContents : UICustomCell 
{
	public UISprite		m_grade					= null;
	public UILabel		m_strStat1				= null;		
	public UILabel		m_strNumStat1			= null;
	public UITexture	m_portrait				= null;
	public GameObject	m_BtnEquip				= null;
	public GameObject	m_BtnSell				= null;
	public UILabel		m_strType				= null;
	public GameObject[]	m_objType				= null;
	public GameObject	m_objNew				= null;
	
	private GameMain	m_maingame				= null;
	private iEquip		m_equip;
	/// <summary>
	/// Last pressed screen position. The release and click handlers use it because the cell
	/// receives those events itself, not the buttons.
	/// </summary>
	private Vector3		m_touchpos				= Vector3.zero;
	
	void Awake()
	{
		m_maingame = GameMain.GetGameMain();
		Define.Instance.AddClickEventListener(m_BtnEquip, onClickEquip_Sell);
		Define.Instance.AddClickEventListener(m_BtnSell, onClickEquip_Sell);
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	/// <summary>
	/// Formats a stat value by type. Types 3–9 and 12–14 become a one-decimal percent, and 10–11
	/// become seconds. Any other type, including 0–2, returns the raw number. For example, type 0
	/// with point 120 gives "120".
	/// </summary>
	public static string getPointString(int type, int point)
	{
		if(type== 3)
		{
			return Define.Instance.GetCriticalValue(point).ToString("F1") + "%";
		}
		else if(type== 4)
		{
			return Define.Instance.GetAttackSpeedValue(point).ToString("F1") + "%";
		}
		else if(type == 5)
		{
			return Define.Instance.GetCounterAttackRateValue(point).ToString("F1") + "%";
		}
		else if(type== 6)
		{
			return Define.Instance.GetAcquireGoldRateValue(point).ToString("F1") + "%";
		}
		else if(type== 7)
		{
			return Define.Instance.GetEquipAcquireExpRateValue(point).ToString("F1") + "%";
		}
		else if(type== 8)
		{
			return Define.Instance.GetEquipAcquireCharRateValue(point).ToString("F1") + "%";
		}
		else if(type== 9)
		{
			return Define.Instance.GetEquipAcquireEquipRateValue(point).ToString("F1") + "%";
		}
		else if(type== 10)
		{
			return Localization.instance.Get("Sec", new object[1] {Define.Instance.GetEquipAcquireSkillCoolTimeValue(point).ToString("F1")});
		}
		else if(type== 11)
		{
			return Localization.instance.Get("Sec", new object[1] {Define.Instance.GetEquipAcquireChangeCoolTimeValue(point).ToString("F1")});
		}
		else if(type== 12)
		{
			return Define.Instance.GetEquipEffectApplyRateValue(point).ToString("F1") + "%";
		}
		else if(type== 13)
		{
			return Define.Instance.GetEquipEffectResistRateValue(point).ToString("F1") + "%";
		}
		else if(type== 14)
		{
			return Define.Instance.GetEquipCriticalHitDamageRateValue(point).ToString("F1")+"%";
		}

		return point.ToString();
	}
	
	public void initialize(iEquip info)
	{
		m_equip = info;
		
		m_strName.text = Localization.instance.Get(info.CodeName);
		
		int		point1				= 0;
		int		point1_type			= -1;
		int		point2				= 0;
		int		point2_type			= -1;
		// The array order (attack, defence, HP, critical, speed, counter) is the type index passed
		// to getPointString and the "Stat" key suffix.
		int[]	pointArray			= new int[6] {info.AttackPower, info.DefencePower, info.HealthPoint, info.CriticalRate, info.AttackSpeed, info.CounterAttackRate};
		
		// Finds the first positive stat and stops at the second. A critical rate of 30 with
		// nothing earlier gives type 3.
		for(int i = 0; i < 6; i++)
		{
			if(pointArray[i] > 0)
			{
				if(point1 == 0)
				{
					point1 = pointArray[i];
					point1_type = i;
				}
				else
				{
					point2 = pointArray[i];
					point2_type = i;
					break;
				}
			}
		}
		
		if(point1_type > -1)
		{
			m_strStat1.text = Localization.instance.Get("Stat" + point1_type);
			m_strNumStat1.text = getPointString(point1_type, point1);
		}
		else
		{
			// If no base stat is positive, the equip attribute is shown instead, using
			// EquipAttrType-1 as the stat key index.
			m_strStat1.text = Localization.instance.Get("Stat" + (m_equip.EquipAttrType-1));
			// Attribute types 11 and 12 are stored in thousandths of a second, so 2500 shows as
			// 2.5 seconds. The others are hundredths of a percent, so 1250 shows as 12.5%.
			if(m_equip.EquipAttrType == 11 || m_equip.EquipAttrType == 12)
			{
				float percent = m_equip.EquipAttrValue / 1000.0f;
				m_strNumStat1.text = Localization.instance.Get("Sec", new object[1] {percent.ToString("F1")});
			}
			else
			{
				float percent = m_equip.EquipAttrValue / 100.0f;
				m_strNumStat1.text = percent.ToString("F1") + "%";
			}
		}
		
		if(m_strType != null)
		{
			m_strType.text = Localization.instance.Get("EquipType" + info.EquipType);
		}
		
		if(m_objType != null && m_objType.Length >= 6)
		{
			// Activates only the icon whose index equals EquipType. A type outside 0..5 leaves
			// every icon off.
			for(int i = 0; i < 6; i++)
			{
				if(m_objType[i] != null) m_objType[i].SetActive(info.EquipType == i);
			}
		}
		
		if(m_grade != null)
		{
			m_grade.spriteName = "IconGrade" + info.GetGradeString();
			m_grade.MakePixelPerfect();
		}
		
		if(m_objNew != null)
		{
			bool		isNew		= GameMain.findNewGetEquip(info.Slot);
			
			m_objNew.SetActive(isNew);
		}
		
		// The ID is zero-padded to four digits, so ID 37 loads "0037.png" from the equipment
		// bundle.
		m_portrait.mainTexture = Define.Instance.LoadTextureFromAssetBundle(info.ID.ToString("D4") + ".png", "equipmentData.ab");
	}
	
	void Update()
	{
		if(InputHelper.IsPress)
		{
			m_touchpos = InputHelper.TouchPos;
		}
	}
	
	void OnDrag(Vector2 delta)  
	{
	}
	
	void OnPress(bool isPress)
	{
		// Only a release forwards the event. It goes as a press to the first button the ray hits,
		// with Equip checked before Sell.
		if(!isPress)
		{
			RaycastHit hit;
			Ray ray = UICamera.currentCamera.ScreenPointToRay(m_touchpos);
			if(m_BtnEquip.collider.Raycast(ray, out hit, 100000.0f))
			{
				m_BtnEquip.SendMessage("OnPress", true);
			}
			else if(m_BtnSell.collider.Raycast(ray, out hit, 100000.0f))
			{
				m_BtnSell.SendMessage("OnPress", true);
			}
		}
	}
	
	void OnClick()
	{
		RaycastHit hit;
		Ray ray = UICamera.currentCamera.ScreenPointToRay(m_touchpos);
		if(m_BtnEquip.collider.Raycast(ray, out hit, 100000.0f))
		{
			m_BtnEquip.SendMessage("OnClick");
		}
		else if(m_BtnSell.collider.Raycast(ray, out hit, 100000.0f))
		{
			m_BtnSell.SendMessage("OnClick");
		}
	}
	
	void onClickEquip_Sell(GameObject go)
	{
		// In test mode the buttons do nothing.
		if(Define.Instance.isTestMode) return;
		
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		UIPanelCharacterEquipMsgBox._UseEquipIdnr	= m_equip.ID;
		UIPanelCharacterEquipMsgBox._Equip			= m_equip;
		// Any sender other than the Equip button opens the message box in sell mode.
		UIPanelCharacterEquipMsgBox._isSellMode		= (go != m_BtnEquip);
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
