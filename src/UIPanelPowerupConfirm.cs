/*
 * Asks the user to confirm enhancing the character in the static _characterSlot. On entry it shows
 * that character and a warning with its grade and name. OK and Cancel both find the open
 * UIPanelCharacterEnchant and report the choice to it as 1 or 0, then close the popup, and Escape
 * acts as Cancel.
 */
using UnityEngine;
using MuhanDefine;
using GarmeLia.Common;
using SytaLin;

public class UIPanelPowerupConfirm : UIPopupPanel 
{
	#region game variable
	/// <summary>
	/// Callers set this before the panel is entered, because EnterPanel reads the slot there.
	/// </summary>
	public static int			_characterSlot					= 0;
	
	private GameMain			m_maingame						= null;
	
	public GameObject			m_BtnOK							= null;
	public GameObject			m_BtnCancle						= null;
	
	public UIPanelTeamCharacterListContent	m_cinfo				= null;
	public UILabel				m_strNotic						= null;
	#endregion
	
	void Awake()
	{
		OnAwake();
		
		m_maingame = GameMain.GetGameMain();
		
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		
		Define.Instance.AddClickEventListener(m_BtnOK, onClickOK);
		Define.Instance.AddClickEventListener(m_BtnCancle, onClickCancel);
	}
	
	void OnEnable()
	{
	}

	// Update is called once per frame
	void Update () 
	{
		// Escape is handled as a cancel, so the enchant panel still receives response 0.
		if(m_maingame != null && m_maingame.isKeyUpEscapeKey()) onClickCancel(m_BtnCancle);
	}
	
	#region override
	public override void DidEndedAppearAnim()
	{
	}
	
	public override void DidEndedExitAnim()
	{
	}
	
	public override void ReponseMessageBox(int clickType)
	{
	}

	public override void EnterPanel()
	{
		m_popuppanelEntered = true;
		m_isEntered			= true;
		
		iCharacterInfo cInfo = iLogin.Inst.get_character_slot(_characterSlot);

		m_cinfo.set_charinfo(cInfo, 0);
		m_strNotic.text = KeyTextReader.Instance.Get("WarningEnchant", new object[2]{cInfo.GetGradeString(false), cInfo.GetName()});
	}
	
	public override void ExitPanel()
	{
	}
	#endregion
	
	public void onClickOK(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		// If no UIPanelCharacterEnchant exists, no response is sent, but the popup still closes.
		UIPanelCharacterEnchant panelParent = (UIPanelCharacterEnchant)FindObjectOfType(typeof(UIPanelCharacterEnchant));
		if(panelParent != null)
		{
			panelParent.ReponseMessageBox(1);
		}
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	public void onClickCancel(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		
		UIPanelCharacterEnchant panelParent = (UIPanelCharacterEnchant)FindObjectOfType(typeof(UIPanelCharacterEnchant));
		if(panelParent != null)
		{
			panelParent.ReponseMessageBox(0);
		}
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
