/*
 * Shows the character held in the static _cinfo as a 3D model that the player can spin by
 * dragging, together with its info and a sound. EnterPanel only raises m_isEntered. The next
 * Update turns that flag into a five-frame countdown and marks the popup entered. When the count
 * reaches zero, setCharacter3D loads the model under m_charParent. _cinfo is read only when the
 * countdown ends, so it has to be set by then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MuhanDefine;
using GarmeLia.Common;

public class UIPanelCharacterMixResultFailed : UIPopupPanel
{   
	// 합성 대상 캐릭터 
    public static MuhanDefine.iCharacterInfo _cinfo;
	public GameObject m_BtnOK;
	public UICharacterInfo m_cinfo;
	public GameObject m_charParent;
	/// <summary>
	/// Invisible hit area (alpha 0 from Awake); a press starts a spin only when the ray hits its
	/// collider.
	/// </summary>
	public UISprite m_dragdummy;

    public UIViewport m_vportCamera;
	
	// drag character to spin.
	private GameObject m_dragcharacter;
	/// <summary>
	/// Last touch position; each frame the horizontal difference from it becomes degrees of
	/// rotation.
	/// </summary>
	private Vector3 m_mouseposition = Vector3.zero;
	
	private GameMain m_maingame;
	/// <summary>
	/// Frames left before the 3D character loads; 0 means no load is pending.
	/// </summary>
	private int m_3dcharacterCount;
	
	// Use this for initialization	
	void Awake()
	{
		OnAwake();
		
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;	

		Define.Instance.AddClickEventListener(m_BtnOK, onClickOK);
		m_dragdummy.alpha = 0.0f;		
	}

	// Use this for initialization
	void Start()
	{
	}

	void OnEnable()
	{		
		// Reassigned on every enable so the viewport always renders through GameMain's 2D UI
		// camera.
		m_vportCamera.sourceCamera = m_maingame.m_uicamera2d;
	}
	
	public override void EnterPanel()
	{
        m_isEntered = true;
        m_maingame.playAudioClip("UI_RankUp_Fail.ogg", false);
        SetViewportCameraToGameMain();
    
    }

	public override void ExitPanel()
	{
        m_popuppanelEntered = false;
	}

    public override void DidEndedExitAnim()
    {
    }

	IEnumerator setCharacter3D()
	{
        // A CharID of 0 or less loads no model, but the animator lookup below still runs on
        // whatever is under m_charParent.
        if (_cinfo.CharID > 0)
        {
            Define.Instance.PlayCharacterSpeech(_cinfo);
            m_cinfo.set_charinfo(_cinfo);
            m_maingame.load_character(_cinfo, m_charParent.transform, LayerMask.NameToLayer("GUI3DViewport"), true, false);
        }
        
		// apply animator state
		m_maingame.apply_characterAnim(m_charParent.GetComponentInChildren<Animator>(), false);
		
		yield return null;
	}

	void update_enterpanel()
	{
        // Update decrements this once per frame, so setCharacter3D starts on the fifth Update
        // after entering.
        m_3dcharacterCount = 5;

        m_isEntered = false;		
		m_popuppanelEntered = true;
	}
	
	// Update is called once per frame
	void Update()
	{
		// Entering, countdown and loading run in this order, so the coroutine starts on the frame
		// the count hits zero.
		if (m_isEntered == true) update_enterpanel();
		if (m_3dcharacterCount > 0)
		{
			m_3dcharacterCount--;
			if (m_3dcharacterCount == 0)
				StartCoroutine(setCharacter3D());
		}
		
		update_spin_character();
	}

	void update_spin_character()
	{
		if (InputHelper.IsPress == true)
		{
			// A fresh press records the start point and picks the Animator's object only if the
			// dummy collider is hit.
			if (m_dragcharacter == null)
			{
				m_mouseposition = InputHelper.TouchPos;
				
				RaycastHit hit;
				Ray ray = m_maingame.m_uicamera2d.ScreenPointToRay(InputHelper.TouchPos);
				if (m_charParent != null && m_dragdummy.collider.Raycast(ray, out hit, 100000f))
				{
					m_dragcharacter = m_charParent.GetComponentInChildren<Animator>().gameObject;
				}
			}
			else
			{
				Vector3 deltaPos = m_mouseposition - InputHelper.TouchPos;
				if (deltaPos.x != 0f)
				{
					// One degree of yaw per pixel, applied in parent space on top of the current
					// rotation: dragging 10 px left gives deltaPos.x = 10 and a 10° turn.
					m_dragcharacter.transform.localRotation = Quaternion.Euler(0f, deltaPos.x * 1f, 0f) * m_dragcharacter.transform.localRotation;
				}
				m_mouseposition = InputHelper.TouchPos;
			}
		}
		else 
		{
			// Releasing clears the target, so the next press must hit the dummy again.
			m_dragcharacter = null;
		}
	}

	void onClickOK(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
		// Passes the click on to the button's own onAnimActivityTriggerEvent handler.
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
