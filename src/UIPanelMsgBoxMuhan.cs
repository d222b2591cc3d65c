/*
 * Continue prompt for the infinite PvE mode. On entry, the next Update fills the message and
 * button text from the best continued round and point. The Escape key closes the popup the same
 * way the close button does.
 */
using UnityEngine;
using MuhanDefine;

public class UIPanelMsgBoxMuhan : UIPopupPanel 
{
	#region inspector
	public UILabel		m_strMsg					= null;
	public UILabel		m_strBtnMsg					= null;
	public GameObject	m_BtnClose					= null;
	public GameObject	m_BtnContinueGame			= null;
	public GameObject	m_BtnFirstGame				= null;
	#endregion
	
	#region game variable
	private GameMain	m_maingame					= null;
	/// <summary>
	/// Cost to continue, at 100 gold per round. A best round of 12 gives 1200, and the button
	/// offers round 13.
	/// </summary>
	private int			m_nNeedGold					= 0;
	#endregion
	
	void Awake()
	{
		OnAwake();
		
		m_maingame = GameMain.GetGameMain();
		
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnContinueGame, onClickContinueGame);
		Define.Instance.AddClickEventListener(m_BtnFirstGame, onClickFirstGame);
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}

	// Update is called once per frame
	void Update () 
	{
		if(m_isEntered) 
		{ 
			SetEnter();
		}
		
		// This check runs every frame, so Escape closes the popup even during the frame in which
		// it is entered.
		if(GameMain.isEscapeKey())
		{
			onClickClose(m_BtnClose);
		}
	}
	
	void SetEnter()
	{
		m_isEntered = false;
		
		m_nNeedGold = iLogin.Inst.InfinityPvEBestRoundContinued * 100;
		m_strMsg.text = Localization.instance.Get("MsgBoxMuhanMsg", new object[1] {iLogin.Inst.InfinityPvEBestRoundContinued});
		m_strBtnMsg.text = Localization.instance.Get("MsgBoxMuhanButton", new object[3] {m_nNeedGold, iLogin.Inst.InfinityPvEBestRoundContinued+1, iLogin.Inst.InfinityPvEPointContinued });
	}
	
	#region override
	public override void EnterPanel()
	{
		m_isEntered = true;
		m_popuppanelEntered = true;
	}
	
	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}
	
	
	void onClickContinueGame(GameObject go)
	{
	}
	
	void onClickFirstGame(GameObject go)
	{
	}
	
	public override void ReponseMessageBox(int clickType)
	{
		if(clickType == 1)
		{
		}
	}
	#endregion
	
	void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
