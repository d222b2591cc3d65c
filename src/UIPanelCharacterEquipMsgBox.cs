/*
 * Shows a confirmation popup for one equipment item, in either a sell mode or an equip mode.
 * Callers fill the static _Equip, _isSellMode and _UseEquipIdnr before the panel is entered.
 * EnterPanel copies them and fills the labels: the name, up to two positive stats, the grade icon,
 * the portrait, the equipment type and, in sell mode, the sale price. Cancel and the Escape key
 * both play the cancel sound and send onAnimActivityTriggerEvent to the cancel button.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;

public class UIPanelCharacterEquipMsgBox : UIPopupPanel {
	
	private bool m_isSellMode;
	private GameMain m_maingame;
	private iEquip m_equip;
	
	public UISprite m_grade;
	public UILabel m_strName;
	public UILabel m_strStat1;
	public UILabel m_strStat2;
	public UILabel m_strNumStat1;
	public UILabel m_strNumStat2;
	public UILabel m_strAttType;
	public GameObject[] m_attType;
	public UITexture m_portrait;
	public UITexture m_portrait_old;

	public GameObject m_BtnPortrait_old;
	
	//장착 모드
	public UILabel m_strGameMoney;
	public GameObject m_BtnOK;
	public GameObject m_BtnCancel;
	
	/// <summary>
	/// Static hand-off values read once by EnterPanel; changing them has no effect on an open popup
	/// until it is entered again.
	/// </summary>
	public static MuhanDefine.iEquip _Equip;
	public static bool _isSellMode;
	public static int _UseEquipIdnr=0;

	public GameObject m_msgEquip;
	public GameObject m_msgSell;

	
	void Awake()
	{
		OnAwake();
		this.m_maingame = GameMain.GetGameMain ();
		this.m_panel_msgbox = m_maingame.m_panel_msgbox;
		this.m_panel_loading = m_maingame.m_panel_loading;
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnPortrait_old, onClickPortraitOld);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnOK, onClickOK);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnCancel, onClickCancel);
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is treated exactly like a cancel click, checked every frame.
		if(GameMain.isEscapeKey())
		{
			onClickCancel(m_BtnCancel);
		}
	}
	
	public override void EnterPanel()
	{
		m_equip = _Equip;
		m_isSellMode = _isSellMode;

		int useEquipIdnr = 0;
		m_msgEquip.SetActive(!m_isSellMode && useEquipIdnr > 0);
		m_msgSell.SetActive(m_isSellMode);

		//장비 스탯
		m_strName.text = Localization.instance.Get(m_equip.CodeName);
		int point1=0;
		int point1Stat=-1;
		int point2=0;
		int point2Stat=-1;

		// The order here fixes the stat index used for the Stat localisation keys and for
		// getPointString.
		var equipStats = new int[]
		{
			m_equip.AttackPower,
			m_equip.DefencePower,
			m_equip.HealthPoint,
			m_equip.CriticalRate,
			m_equip.AttackSpeed,			
			m_equip.CounterAttackRate,
		};
		
		// Keeps the first two positive stats in array order. Example: attack 0, defence 5, health
		// 20 and critical 3 give point1=5 at index 1 and point2=20 at index 2, and then the loop
		// stops. With no positive stat, point1Stat stays -1 and the key becomes Stat-1.
		for(int i=0;i<6;i++)
		{
			if(equipStats[i] > 0 )
			{
				if(point1 == 0)
				{
					point1 = equipStats[i];
					point1Stat = i;
				}
				else
				{
					point2 = equipStats[i];
					point2Stat = i;
					break;
				}
			}
		}
		
		
		m_strStat1.text = Localization.instance.Get("Stat" + point1Stat.ToString());
		m_strNumStat1.text = UIPanelEquipContents.getPointString(point1Stat,point1);
		
		// The second row appears only when a second positive stat was found, and its number label
		// follows the row's visibility.
		m_strStat2.gameObject.SetActive(point2 >0);
		m_strNumStat2.gameObject.SetActive(m_strStat2.gameObject.activeSelf);
		if(m_strStat2.gameObject.activeSelf)
		{
			m_strStat2.text = Localization.instance.Get("Stat" + point2Stat.ToString());
			m_strNumStat2.text = UIPanelEquipContents.getPointString(point2Stat,point2);
		}
		
		if( m_grade != null)
		{
			m_grade.spriteName = "IconGrade" + m_equip.GetGradeString();
		}
		if(m_portrait != null)
		{
			// The file name is the ID zero-padded to four digits, so ID 7 loads 0007.png from
			// equipmentData.ab.
			m_portrait.mainTexture = Define.Instance.LoadTextureFromAssetBundle(m_equip.ID.ToString("D4") + ".png", "equipmentData.ab");
		}
		
		if( m_strAttType != null)
		{
			m_strAttType.text =  Localization.instance.Get("EquipType" + m_equip.EquipType);
		}
		
		// Only the icon whose index equals EquipType is shown; a type outside 0 to 2 hides all
		// three.
		if(m_attType != null && m_attType.Length >=3 )
		{
			for(int i=0;i<3;i++)
			{
				m_attType[i].SetActive(m_equip.EquipType ==i);
			}
		}
		
		
		if(_isSellMode)
		{
			// The price depends only on the item's grade, cast to a byte.
			m_strGameMoney.text = CGameConfig.GetSellEquipItemPrice((byte)m_equip.EquipGrade).ToString();
		}
		else
		{
			MuhanDefine.iEquip equip;
			// When _UseEquipIdnr is in the equipment table, the old portrait comes from a second
			// lookup with useEquipIdnr; if that lookup fails, the equip message is hidden and the
			// old portrait is cleared.
			if(StaticData.Instance.GetEquipments.TryGetValue(_UseEquipIdnr,out equip))
			{
				if(StaticData.Instance.GetEquipments.TryGetValue(useEquipIdnr,out equip))
				{
					m_portrait_old.mainTexture = equip.GetPortrait();
				}
				else
				{
					m_msgEquip.SetActive(false);
					m_portrait_old.mainTexture = null;
				}
			}
		}
		
		
		// The popup is marked entered only after every label is filled.
		this.m_popuppanelEntered = true;
	}
	
	public override void ExitPanel()
	{
		this.m_popuppanelEntered = false;
	}
	
	public override void ReponseMessageBox(int clickType)
	{
		switch(clickType)
		{
		case 1:
			break;
		}
	}

	void onClickPortraitOld(GameObject go) {
		
		// In test mode the click returns before playing the button sound.
		if(MuhanDefine.Define.Instance.isTestMode)
		{
			return;
		}
		this.m_maingame.playAudioClip("UI_Button.ogg",false);
	}
	
	void onClickOK(GameObject go) {



	}
	
	void onClickCancel(GameObject go) {
		this.m_maingame.playAudioClip("UI_Cancel.ogg",false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}


	void SellEquipItemToShopCallback(SytaLin.CSellEquipItemToShopNotify notify)
	{

	}
	
	void AttachEquipItemCallback(SytaLin.CAttachEquipItemNotify notify)
	{
	}


}
