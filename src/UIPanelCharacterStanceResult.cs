/*
 * Shows a character's stance result popup: grade, level, enchant level, experience, the old and
 * new stance attribute, and a rotatable 3D model of the character. EnterPanel raises m_isEntered,
 * and the next Update calls SetData once. SetData fills the labels from
 * UIPanelCharacterInfo._cinfo and the two static interaction fields, then arms a one-frame
 * counter. LateUpdate uses that counter to load the 3D model after the data is set. On every
 * frame, LateUpdate also lets the user spin the model by dragging across the drag dummy's
 * collider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MuhanDefine;

public class UIPanelCharacterStanceResult : UIPopupPanel 
{
	#region inspector
	/// <summary>
	/// The stance type and ratio are static, so callers set them before the panel is entered. A
	/// type of 0 or less hides the new-attribute icon and label.
	/// </summary>
	public static int nCharInteractionType				= 0;
	public static int nInteractionRatio					= 0;
	
	public GameObject	m_BtnClose						= null;
	
	public UISprite		m_grade							= null;
	public GameObject[] m_gradeBack						= null;
	public UILabel		m_name							= null;
	public UILabel		m_Lv							= null;
	public UILabel		m_enchantLv					    = null;
	public UISlider		m_progressExp					= null;
	public UILabel		m_strExp						= null;
	
	public UISprite		m_attribute						= null;
	public UILabel		m_strAttribute					= null;
	public UILabel		m_strAttributePer				= null;
	public UISprite		m_NewAttribute					= null;
	public UILabel		m_strNewAttribute				= null;
	public UILabel		m_strNewAttributePer			= null;
	
	public GameObject	m_charParent					= null;
	public bool			m_isBigGradeIcon				= false;
	public UISprite		m_dragdummy						= null;
	public UIViewport	m_vportCamera					= null;
	#endregion
	
	#region game variable
	/// <summary>
	/// Slot whose character info SetData writes back through iLogin when it finishes.
	/// </summary>
	public static int			nCharSlot				= 0;
	
	private GameMain			m_maingame				= null;
	/// <summary>
	/// Frames left before the 3D model loads. SetData sets it to 1, and LateUpdate counts it down
	/// to 0 in that same frame, then starts the load.
	/// </summary>
	private int					m_3dcharacterCount		= 0;
	/// <summary>
	/// The object being rotated while the press lasts. It is null when no drag is active.
	/// </summary>
	private GameObject			m_dragcharacter			= null;
	private Vector3				m_mouseposition			= Vector3.zero;
	#endregion
	
	private void Awake()
	{
		OnAwake();
		
		m_maingame = GameMain.GetGameMain();
		
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
	}
	
	private void OnEnable()
	{
		// The model parent stays hidden until setCharacter3D loads a character into it.
		m_charParent.SetActive(false);
		m_vportCamera.sourceCamera = m_maingame.m_uicamera2d;
	}
	
	private void OnDisable()
	{
	}

	// Update is called once per frame
	void Update () 
	{
		if(m_isEntered) 
		{ 
			SetEnter();
		}
	}
	
	void SetEnter()
	{
		m_isEntered = false;
		
		SetData();
	}
	
	void LateUpdate()
	{
		if(m_3dcharacterCount > 0) 
		{
			// Only the step from 1 to 0 starts the coroutine, so each SetData loads the model at
			// most once.
			if(--m_3dcharacterCount == 0)
			{
				StartCoroutine(setCharacter3D());
			}
		}
		
		update_spin_character();
	}
	
	IEnumerator setCharacter3D()
	{
		m_charParent.SetActive(true);
		
		// Loads the current character under m_charParent on the "GUI3DViewport" layer, then
		// applies its animator.
		m_maingame.load_character(UIPanelCharacterInfo._cinfo, m_charParent.transform, LayerMask.NameToLayer("GUI3DViewport"), true, false);
		m_maingame.apply_characterAnim(m_charParent.GetComponentInChildren<Animator>(),false);
		
		yield return null;
	}
	
	
	void update_spin_character()
	{
		if(InputHelper.IsPress)
		{
			if(m_dragcharacter == null)
			{
				// Records where the press starts so the next frame can measure the horizontal
				// movement.
				m_mouseposition = InputHelper.TouchPos;
				
				RaycastHit hit;
				Ray ray = m_maingame.m_uicamera2d.ScreenPointToRay(InputHelper.TouchPos);
				// A drag starts only when the press ray hits the drag dummy's collider. The model
				// itself is not tested.
				if(m_charParent != null && m_dragdummy.collider.Raycast(ray, out hit, 100000.0f))
				{
					m_dragcharacter = m_charParent;
				}
			}
			else
			{
				// The rotation is one degree per pixel of horizontal movement around Y. Moving 12
				// px right gives sub.x = -12, which is a -12° turn. Vertical movement is ignored.
				Vector3 sub = m_mouseposition - InputHelper.TouchPos;
				if(sub.x != 0.0f) m_dragcharacter.transform.localRotation = Quaternion.Euler(0.0f, sub.x * 1.0f, 0.0f) * m_dragcharacter.transform.localRotation;
				
				m_mouseposition = InputHelper.TouchPos;
			}
		}
		else
		{
			// Releasing the press ends the drag, so a new press has to hit the dummy again.
			m_dragcharacter = null;
		}
	}
	
	#region override
	public override void EnterPanel()
	{
		m_isEntered = true;
		m_popuppanelEntered = true;
		
		// Points the viewport camera at the main game's camera. OnEnable also assigns the UI 2D
		// camera as the source.
		SetViewportCameraToGameMain();
	}
	
	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}
	
	public override void DidEndedAppearAnim()
	{
		// Plays the rank-up sound half a second after the appear animation ends.
		Invoke("PlayCompleteGetSound", 0.5f);
	}
	
	void PlayCompleteGetSound()
	{
		m_maingame.playAudioClip("UI_RankUp_Success.ogg", false);
	}
	#endregion
	
	public void SetData()
	{
		iCharacterInfo cinfo = UIPanelCharacterInfo._cinfo;
		
		if(m_name != null)
		{
			m_name.text = cinfo.GetName();
		}
		
		if(m_Lv != null)
		{
			m_Lv.text = cinfo.Lev.ToString();
		}
		
		if(m_grade != null)
		{
			m_grade.spriteName = (m_isBigGradeIcon ? "IconGradeBig" : "IconGrade") + cinfo.GetGradeString(false);
			m_grade.MakePixelPerfect();
		}
		
		if(m_gradeBack != null && m_gradeBack.Length >= 7)
		{
			// Hides every background except the one at index Grade-1. If Grade is outside 1..7,
			// all seven stay hidden.
			for(int i = 0; i < 7; i++) 
			{
				if(i != (cinfo.Grade - 1)) m_gradeBack[i].SetActive(false);
			}
			
			if(cinfo.Grade >= 1 && cinfo.Grade <= 7)
			{
				m_gradeBack[cinfo.Grade - 1].SetActive(true);
			}
		}
		
		if(m_enchantLv != null)
		{
			m_enchantLv.text = "+" + cinfo.ReinforceLvl;
		}
		
		if(m_progressExp != null)
		{
			// At or above the grade's maximum level, the bar is shown full and the exp ratio is
			// not used.
			if(cinfo.Lev >= SytaLin.CGameConfig.GetMaxCharLvl((byte)cinfo.Grade))
			{
				m_progressExp.sliderValue = 1.0f;
			}
			else
			{
				m_progressExp.sliderValue = (float)cinfo.Exp / (float)SytaLin.CGameConfig.GetNecessaryCharExp((byte)cinfo.Grade, (byte)cinfo.Lev);
			}
		}
		
		if(m_strExp != null)
		{
			// The percent is truncated toward zero. For example, Exp 45 of a needed 200 gives 22%.
			int sliderPercent	= (int)(((float)cinfo.Exp / (float)SytaLin.CGameConfig.GetNecessaryCharExp((byte)cinfo.Grade, (byte)cinfo.Lev)) * 100);
			
			if(cinfo.Lev >= SytaLin.CGameConfig.GetMaxCharLvl((byte)cinfo.Grade))
			{
				sliderPercent = 100;
			}
			
			m_strExp.text = sliderPercent + "%";
		}
		
		if(m_attribute != null)		m_attribute.gameObject.SetActive(false);
		if(m_strAttribute != null)	m_strAttribute.gameObject.SetActive(false);
		if(m_attribute != null)
		{
			// The old attribute always uses stance icon 1 and the New1 comment with 0%, and both
			// of its objects are hidden.
			m_attribute.spriteName = "IconStanceSuper" + 1;
			m_attribute.MakePixelPerfect();
		}
		if(m_strAttribute != null)
		{
			m_strAttribute.text = Localization.instance.Get("InterationComment_New1");
		}
		if(m_strAttributePer != null)
		{
			m_strAttributePer.text = Localization.instance.Get("Percent", new object[1] {0});
		}
		
		if(m_NewAttribute != null)		m_NewAttribute.gameObject.SetActive(nCharInteractionType > 0);
		if(m_strNewAttribute != null)	m_strNewAttribute.gameObject.SetActive(nCharInteractionType > 0);
		if(m_NewAttribute != null)
		{
			m_NewAttribute.spriteName = "IconStanceSuper" + nCharInteractionType;
			m_NewAttribute.MakePixelPerfect();
		}
		if(m_strNewAttribute != null)
		{
			m_strNewAttribute.text = Localization.instance.Get("InterationComment_New" + nCharInteractionType);
		}
		if(m_strNewAttributePer != null)
		{
			// Integer division drops the remainder. A ratio of 1550 shows as 15.
			m_strNewAttributePer.text = Localization.instance.Get("Percent", new object[1] {(nInteractionRatio/100)});
		}
		
		iCharacterInfo cinfo_last = iLogin.Inst.get_character_slot(nCharSlot);
		iLogin.Inst.change_character_value(nCharSlot, cinfo_last);
		iLogin.Inst.change_joincharacter_value(nCharSlot, cinfo_last);

		// Arms the model load for the following LateUpdate.
		m_3dcharacterCount = 1;
	}
	
	public IEnumerator onEventAnimation(int intValue)
	{
		yield return new WaitForEndOfFrame();
		
		if(intValue == 1000)
		{
			m_maingame.playAudioClip("UI_Cancel.ogg", false);
		}
	}
	
	void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
