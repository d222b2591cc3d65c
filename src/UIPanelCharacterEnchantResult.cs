/*
 * Shows the outcome of a reinforce attempt from the static _isSuccess, _cinfo and _ninfo, which
 * the upgrade panel fills before this panel opens. EnterPanel sets m_isEntered, and the next
 * Update fills the before/after views, effects and labels. It then counts down five frames before
 * loading the after-character's 3D model into m_charParent.
 */
using UnityEngine;
using System.Collections;
using MuhanDefine;
using SytaLin;


public class UIPanelCharacterEnchantResult : UIPopupPanel
{
	GameMain m_maingame;

	/// <summary>
	/// Frames left before the 3D model loads; 0 means idle. Only the step from 1 to 0 starts the
	/// load.
	/// </summary>
	int m_3dcharacterCount;

	public GameObject m_charParent;
	
	public GameObject m_BtnOK;
	
	public UICharacterInfo m_cinfo;
	public UICharacterInfo m_ninfo;

	public GameObject m_effectSuccess;
	public GameObject m_effectFailed;

	public GameObject m_objMaxReinforce;

	public GameObject m_objCharStat;
	public GameObject m_objCharStatFailed;
	public UILabel m_strFailedCurEnchantLv;
	public UILabel m_strFailedIncreseBonusPer;
	public UILabel m_strFailedFinalBonusPer;
	public UIViewport m_vportCamera;

    public static bool _isSuccess = false;
	public static iCharacterInfo _cinfo;
	public static iCharacterInfo _ninfo;

	void Awake()
	{
		OnAwake ();
		
		m_maingame = GameMain.GetGameMain();
		
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		Define.Instance.AddClickEventListener(m_BtnOK, onClickOK);
	}

	void OnEnable()
	{
        m_vportCamera.sourceCamera = m_maingame.m_uicamera2d;
        m_charParent.SetActive(false);
	}

	void Update()
	{
		if (m_isEntered)
		{
			SetEntered();
		}

		if(m_3dcharacterCount > 0)
		{
			--m_3dcharacterCount;

			if(m_3dcharacterCount == 0)
			{
				StartCoroutine( setCharacter3D() );
			}
		}
	}

	IEnumerator setCharacter3D()
	{
		// Above level 5, the team's existing 3D model of this character is removed before a new
		// one is loaded.
		if( _ninfo.ReinforceLvl > 5 )
		{
			m_maingame.removeArrTeamCharacter3D(_ninfo);
		}

		m_charParent.SetActive(true);
		m_maingame.load_character(_ninfo, m_charParent.transform, LayerMask.NameToLayer("GUI3DViewport"), true, false);
		m_maingame.apply_characterAnim(m_charParent.GetComponentInChildren<Animator>(), false);
		yield return null;
	}

	void SetEntered()
	{
		m_isEntered = false;

		m_cinfo.set_charinfo( _cinfo );
		m_ninfo.set_charinfo( _ninfo );

        m_effectSuccess.SetActive(_isSuccess);
		m_effectFailed.SetActive(!_isSuccess);

		m_objCharStat.SetActive(_isSuccess);
		m_objCharStatFailed.SetActive(!m_objCharStat.activeSelf);

		m_strFailedCurEnchantLv.text = "+" + _cinfo.ReinforceLvl;
		// Point gain for the failure view; for example, 20 before and 35 after shows 15.
		m_strFailedIncreseBonusPer.text = (_ninfo.ReinforcePoint - _cinfo.ReinforcePoint).ToString();
		m_strFailedFinalBonusPer.text = _ninfo.ReinforcePoint.ToString();

        m_maingame.playAudioClip(_isSuccess ? "UI_RankUp_Success.ogg" : "UI_RankUp_Fail.ogg", false);

		// Shown once the after-state reaches level 5 or more.
		m_objMaxReinforce.SetActive(_ninfo.ReinforceLvl >= 5);
		m_maingame.playAudioClip( "UI_Stamp.ogg", false );
		
		// Delays the 3D load by five Update calls after the labels are set.
		m_3dcharacterCount = 5;

	}
	
	public override void ReponseMessageBox (int clickType)
	{
	}

	public override void EnterPanel ()
	{
		m_popuppanelEntered = true;
		m_isEntered = true;
        SetViewportCameraToGameMain();
	}
	
	
	public override void ExitPanel ()
	{
        m_effectSuccess.SetActive(false);
        m_effectFailed.SetActive(false);
	}


    public override void DidEndedAppearAnim()
    {
        m_maingame.ShowLobbyWindowProcess();
    }

    public override void DidEndedExitAnim()
    {
    }

	public void onClickOK (GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}

}
