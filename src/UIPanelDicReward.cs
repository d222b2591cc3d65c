/*
 * Reward popup with one OK button. When the appear animation finishes, it asks GameMain to
 * continue its lobby window process, and OK plays a click sound and triggers the button's exit
 * animation.
 */
using UnityEngine;
using MuhanDefine;

public class UIPanelDicReward : UIPopupPanel 
{
	#region game variable
	private GameMain			m_maingame						= null;
	
	public GameObject			m_BtnOK							= null;
	#endregion
	
	void Awake()
	{
		OnAwake();
		
		m_maingame = GameMain.GetGameMain();
		
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		
		Define.Instance.AddClickEventListener(m_BtnOK, onClickOK);
	}
	
	void OnEnable()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	#region override
	public override void DidEndedAppearAnim()
	{
		// Runs only after the appear animation completes, so the lobby process starts while this
		// popup is already showing.
		m_maingame.ShowLobbyWindowProcess();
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
		m_isEntered = true;
	}
	
	public override void ExitPanel()
	{
	}
	#endregion
	
	void onClickOK(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
