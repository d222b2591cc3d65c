/*
 * Shows the outcome of a level-up: the before and after character info, the bonus effect, a
 * max-level marker and then a 3D model of the character. The level-up panel's GrowCharCallback
 * fills the static _cinfo, _ninfo and _GrowType fields before this panel opens. EnterPanel sets
 * m_isEntered, so the next Update applies those fields once through SetEntered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SytaLin;
using MuhanDefine;

public class UIPanelCharacterLevelUpResult : UIPopupPanel
{	
	GameMain m_maingame;
	
	public static iCharacterInfo _ninfo;
	public static iCharacterInfo _cinfo;
	public static EGROW_CHAR_BONUS_TYPE _GrowType;
	public GameObject m_charParent;
	public GameObject m_BtnOK;
	public UICharacterInfo m_cinfo;
	public UICharacterInfo m_ninfo;
	public GameObject[] m_effectSuccess;
	public GameObject m_objMaxLvComplete;
	public UIViewport m_vportCamera;
	
	void Awake()
	{
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		Define.Instance.AddClickEventListener(m_BtnOK, onClickOK);
	}

	/// <summary>
	/// Counts the frames left before the 3D model loads; SetEntered sets it to 5, and Update counts
	/// it down and starts setCharacter3D when it reaches 0.
	/// </summary>
	int m_3dcharacterCount = 0;

	void OnEnable()
	{
		m_vportCamera.sourceCamera = m_maingame.m_uicamera2d;
		m_charParent.SetActive(false);
	}

	void  Update()
	{
		if (m_isEntered)
		{
			SetEntered();
		}
		if( m_3dcharacterCount > 0 ) {
			if( --m_3dcharacterCount == 0 ) {
				StartCoroutine( setCharacter3D() );
			}
		}
	}
	IEnumerator setCharacter3D() {
		m_charParent.SetActive(true);
		m_maingame.load_character( _cinfo , m_charParent.transform , LayerMask.NameToLayer("GUI3DViewport") , true);
		m_maingame.apply_characterAnim( m_charParent.GetComponentInChildren<Animator>(), false );
		yield return null;
	}
	void SetEntered()
	{
		m_isEntered = false;

		m_cinfo.set_charinfo(_cinfo);
		m_ninfo.set_charinfo(_ninfo);

		// Only the effect whose index equals the bonus type is shown.
		for(int i = 0; i < m_effectSuccess.Length; ++i)
		{
			m_effectSuccess[i].SetActive( i == (int)_GrowType);
		}

		// Puts the upgraded character back into slot 1 of the level-up panel.
		UIPanelCharacterLevelUp uipclu = m_maingame.m_panelMain.GetPanelCharacterLvUp();
		if( uipclu != null ) {
			uipclu.SetSlot1(_ninfo);
		}

		// The max-level marker compares the new level against the maximum for the grade of the
		// character before growth.
		m_objMaxLvComplete.SetActive( _ninfo.Lev >= CGameConfig.GetMaxCharLvl( (byte)_cinfo.Grade ));

		m_maingame.playAudioClip("UI_Stamp.ogg");
		m_maingame.playAudioClip("UI_RankUp_Success.ogg");
		m_3dcharacterCount = 5;
	}

	public override void DidEndedAppearAnim() {
		
		m_maingame.ShowLobbyWindowProcess();
	}
	public override void DidEndedExitAnim() {
	}

	public override void ReponseMessageBox(int clickType)
	{
	}

	public override void EnterPanel()
	{
		m_popuppanelEntered = true;
		m_isEntered = true;
		SetViewportCameraToGameMain();
	}

	public override void ExitPanel()
	{
	}

	public void onClickOK(GameObject go)
	{
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
