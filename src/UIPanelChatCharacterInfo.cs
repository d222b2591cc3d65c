/*
 * Shows a popup with one character's details, a 3D model that can be turned by dragging, and the
 * character's skill slots. Callers fill the static fields before the panel is entered. EnterPanel
 * only raises m_isEntered, and the next LateUpdate fills the info through initialize_info and then
 * starts setCharacter3D. Dragging across the hidden drag dummy spins the model around its vertical
 * axis.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MuhanDefine;

public class UIPanelChatCharacterInfo : UIPopupPanel {
	public enum EType {
		Default = 0,
		PvPInfo,
		LevelUpView,
		EnchantView,
		MixView,
		SkillUpView
	}
	/// <summary>
	/// These static inputs must be set before EnterPanel, because update_entered reads them on the
	/// following LateUpdate.
	/// </summary>
	public static MuhanDefine.iCharacterInfo _cinfo;
	public static UIPanelChatCharacterInfo.EType _eViewType;
	public static int _iLevel;
	public static int _iEnchantLevel;
	public static bool _isBigGradeIcon = false;
	public UILabel m_strSpeech;
	
	public GameObject m_BtnClose;
	public UICharacterInfo m_charinfo;
	public GameObject m_charParent;
	public UISprite m_dragdummy;
	public UISkillSlot[] m_slot_skill;
	public GameObject m_EnchantTextObj;
	public GameObject m_LevelTextObj;
	public UILabel m_LabelEnchant;
	public UILabel m_LabelLevel;
	//카메라 시야
	public UIViewport	m_vportCamera;
	
	GameObject m_dragcharacter = null;
	AudioClip m_audioSpeech = null;
	private GameMain m_maingame;
	/// <summary>
	/// Frame countdown before the 3D model is loaded; 0 means no load is pending.
	/// </summary>
	private int		m_3dcharacterCount = 0;

	private Vector3 m_mouseposition = Vector3.zero;
	public override void ReponseMessageBox (int clickType){
	}
	
	public override void DidEndedAppearAnim (){
	}

	// Use this for initialization
	void Awake () {
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose );
	}
		
	void Start () {
		// Only the dummy's visuals are hidden; its collider is still the hit area that
		// update_spin_character raycasts against.
		m_dragdummy.alpha = 0;
	}
	
	void OnEnable () {
		m_vportCamera.sourceCamera = m_maingame.m_uicamera2d;
		setCharacter3D(m_charinfo.get_info());
	}
	
	void LateUpdate () {
		if (m_isEntered) update_entered();
		
		// update_entered has just set the counter to 1, so in that same LateUpdate it drops to 0
		// and the model load starts right after the info is filled.
		if (m_3dcharacterCount > 0 && --m_3dcharacterCount == 0) StartCoroutine(setCharacter3D(m_charinfo.get_info()));
		
		update_spin_character();
	}
	
	void update_spin_character() {
		if (InputHelper.IsPress) {
			if (m_dragcharacter == null) {
				m_mouseposition = InputHelper.TouchPos;
				RaycastHit hit;
				Ray ray = m_maingame.m_uicamera2d.ScreenPointToRay(InputHelper.TouchPos);
				if (m_charParent != null)
				if (m_dragdummy.collider.Raycast(ray, out hit, 100000f)) {
					m_dragcharacter = m_charParent;
				}
			}
			else {
				// Each pixel of horizontal movement turns the model one degree. Because delta is
				// the previous position minus the current one, moving right by 20 pixels turns it
				// -20 degrees about its local Y axis.
				Vector3 delta = m_mouseposition - InputHelper.TouchPos;
				if (delta.x != 0) {
					m_dragcharacter.transform.localRotation = Quaternion.Euler(0f, delta.x * 1f, 0f) * m_dragcharacter.transform.localRotation;
				}
				m_mouseposition = InputHelper.TouchPos ;
			}
		}
		else {
			m_dragcharacter = null;
		}
	}
	
	public void initialize_info(MuhanDefine.iCharacterInfo ib) {
		MuhanDefine.Define.Instance.PlayCharacterSpeech(ib);

		m_charinfo.m_isBigGradeIcon = _isBigGradeIcon;
		m_charinfo.set_charinfo(ib);

		m_EnchantTextObj.SetActive(false);
		m_LevelTextObj.SetActive(false);
		// Both labels start hidden; only EnchantView and LevelUpView show one, and every other
		// view type shows neither.
		switch (_eViewType)
		{
		case EType.EnchantView:
			  m_EnchantTextObj.SetActive(true);
			  m_LabelEnchant.text = _iEnchantLevel.ToString();
			  break;
		case EType.LevelUpView:
			  m_LevelTextObj.SetActive(true);
			  m_LabelLevel.text = _iLevel.ToString();
			  break;
		default:
			break;
		}
		GameMain.SetCharacterSkillSlot(_cinfo, m_slot_skill);
	}

	IEnumerator setCharacter3D(MuhanDefine.iCharacterInfo ib) {
		Vector3 vBackupPos = m_charParent.transform.position;
		// The model is loaded far below the view and moved back only after one frame, so that
		// first frame is not seen.
		m_charParent.transform.position = new Vector3(0f, -10000f, 0f);
		m_charParent.SetActive(true);
		
		m_maingame.load_character(ib, m_charParent.transform, LayerMask.NameToLayer("GUI3DViewport"), false);
		m_maingame.apply_characterAnim(m_charParent.GetComponentInChildren<Animator>(), false);
	
		yield return null;
		m_charParent.transform.position = vBackupPos;
	}
	
	void set_skillslot() {
		var tb = StaticData.Instance;
		StaticData.iMuhan_BT_Char _char;
		if (tb.GetMuhan_BT_Char(_cinfo.CharID, out _char)) {
			for (int i = 0; i < m_slot_skill.Length; i++) {
				// Slots past the number of opened skills are left as they are, and nothing is done
				// when the character ID is missing from the static table.
				if (i < _cinfo.m_listFullOpenedSkillID.Count) {
					m_slot_skill[i].GetComponent<UISkillSlot>().initialize(_cinfo.m_listFullOpenedSkillID[i], _cinfo);
					m_slot_skill[i].gameObject.SetActive(true);
				}
			}
		}
	}
		
	void update_entered() {
		m_isEntered = false;
		initialize_info(_cinfo);
		m_3dcharacterCount = 1;
		m_popuppanelEntered = true;
	}
	
	public override void EnterPanel(){
		m_isEntered = true;
		SetViewportCameraToGameMain();
	}
	
	public override void ExitPanel() {
		m_popuppanelEntered = false;
	}

	void onClickClose (GameObject go) {
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
