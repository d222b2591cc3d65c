/*
 * Popup panel in which the OK button and the escape key both play a cancel sound and send
 * onAnimActivityTriggerEvent to the button object.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;

public class UIPanelClearGradeInfo : UIPopupPanel {
	public GameObject	m_btnOK;

	GameMain m_maingame;
	
	// Use this for initialization
	void Start ()
	{
		OnAwake();
		
		m_maingame = GameMain.GetGameMain();
		
		Define.Instance.AddClickEventListener(m_btnOK, onClickOK);
	}
	// Update is called once per frame
	void Update () 
	{
	    if(GameMain.isEscapeKey())
		{
	        onClickOK(m_btnOK);
	    }
	}
	
	private void SetData(int iStageClearCount)
	{
	}
	
	private void onClickOK(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg");
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
