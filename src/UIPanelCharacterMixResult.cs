/*
 * Shows the character that came from a mix, purchase or recruitment, taking every input from
 * static fields that the caller sets before opening the panel. EnterPanel puts the character on
 * screen, adds it to the local roster unless _isCharacterExcept is set, and starts a coroutine
 * that loads the 3D model. The next Update then runs update_enterpanel once, picking effects,
 * sounds and buttons from _isSuccess before resetting it to None. Each frame Update also lets the
 * player turn the model by dragging over m_dragdummy.
 */
using UnityEngine;
using System.Collections;

public class UIPanelCharacterMixResult : UIPopupPanel {
	GameMain				m_maingame;

	public GameObject 		m_BtnMixOK;
	public GameObject		m_objMix;
	public GameObject 		m_BtnBuyAgain;
	public GameObject 		m_BtnBuyOK;
	public GameObject		m_objBuy;
	public UILabel 			m_strSailPrice;
	public UILabel			m_strMaxLevelEffectNum;

	public UIViewport		m_vportCamera;			// 레전드 캐릭터 연출용 카메라
	public UICharacterInfo	m_cinfo;
	public GameObject		m_charParent;
	public UISprite			m_dragdummy;
	public GameObject		m_effectBuy;
	public GameObject		m_effectHeadhunting;
	public GameObject		m_effectMaxLeveled;
	public GameObject		m_effectMaxPowered;
	public GameObject		m_effectAwakened;

	public static MuhanDefine.iCharacterInfo	_cinfo;
	public static int							_AgainGacha;
	
	public enum MixResultType {
		None		= 0,
		Success		= 1,	// 조합 성공
		Failed		= 2,	// 실패
		Buy			= 3,	// 구입
		Headhunting	= 4,	// 신입생 모집 성공
	}
		
	public static MixResultType					_isSuccess;
	public static int							_BuyPrice;
	/// <summary>
	/// When above zero, the purchase effect is shown and confirming tells the mail box panel not to
	/// send a packet.
	/// </summary>
	public static long 							_isMailboxReceive = 0;
	/// <summary>
	/// When set, the next EnterPanel skips adding the character to the roster; it is cleared right
	/// after being read.
	/// </summary>
	public static bool							_isCharacterExcept	= false;
	public static bool							_isLegendCharacterMake = false; // 레전드 캐릭터 조합?
	public static bool							_isAdmireSound	= false;
	
	public UISkillSlot[]						m_skill;
	
	void Awake() {
		OnAwake();

		m_maingame				= GameMain.GetGameMain();
		m_panel_msgbox			= m_maingame.m_panel_msgbox;
		m_panel_loading			= m_maingame.m_panel_loading;
		
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnMixOK, onClickMixOK);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnBuyOK, onClickBuyOK);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnBuyAgain, onClickAgainGacha);

		// Only the dummy's image is hidden; its collider is still used in update_spin_character.
		m_dragdummy.alpha = 0;
	}

	Vector3 m_mouseposition = Vector3.zero;
	GameObject m_dragcharacter;

	void Start()
	{
	}

	void OnEnable()
	{ 
		m_vportCamera.sourceCamera = m_maingame.m_uicamera2d;
	}
	
	public override void EnterPanel()
	{
		m_isEntered			= true;
		// m_isEntered makes the next Update run update_enterpanel.
		m_cinfo.set_charinfo(_cinfo);
		
		if(!_isCharacterExcept)
			MuhanDefine.iLogin.Inst.AddCharacter(_cinfo);
		_isCharacterExcept	= false;
		
		StartCoroutine(setCharacter3D());

		SetViewportCameraToGameMain();
	}
	
	public override void ExitPanel()
	{
		m_popuppanelEntered	= false;
		_isLegendCharacterMake = false;
		m_charParent.SetActive(false);
	}
	
	public override void DidEndedAppearAnim()
	{
		m_maingame.ShowLobbyWindowProcess();
	}

	public override void DidEndedExitAnim()
	{
	}

	// 캐릭터 로드 코루틴
	IEnumerator setCharacter3D()
	{
		// A model is loaded only for a real character. It is parked far below view while it loads
		// and until the end of that frame, then moved back.
		if(_cinfo.CharID > 0) {
		    MuhanDefine.Define.Instance.PlayCharacterSpeech(_cinfo);

		    yield return null;
		    m_charParent.SetActive(true);
		    Vector3 bkPos = m_charParent.transform.localPosition;
		    m_charParent.transform.localPosition = new Vector3(0, -10000, 0);
		    m_maingame.load_character(_cinfo, m_charParent.transform, LayerMask.NameToLayer("GUI3DViewport"), true, false);
		    m_maingame.apply_characterAnim(m_charParent.GetComponentInChildren<Animator>());
		    yield return new WaitForEndOfFrame();
		    m_charParent.transform.localPosition = bkPos;
		}
	}
	
	void update_enterpanel()
	{
		const bool _false	= false;
		const bool _true	= true;
		bool _activeAni		= _false;

		// These three effects appear only for Buy or None results. A new level-1, unreinforced,
		// unawakened character shows none of them, which leaves room for m_effectBuy.
		m_effectMaxLeveled.SetActive(_cinfo.Lev > 1 && (_isSuccess == MixResultType.Buy || _isSuccess == MixResultType.None));
		m_effectMaxPowered.SetActive(_cinfo.ReinforceLvl > 0 && (_isSuccess == MixResultType.Buy || _isSuccess == MixResultType.None));
		m_effectAwakened.SetActive(_cinfo.bIsAwakening && (_isSuccess == MixResultType.Buy || _isSuccess == MixResultType.None));
		_activeAni	= (m_effectAwakened.activeSelf || m_effectMaxPowered.activeSelf || m_effectMaxLeveled.activeSelf) == _true;
		m_effectBuy.SetActive((_isSuccess == MixResultType.Buy || _isMailboxReceive > 0) && !_activeAni);
		
		m_effectHeadhunting.SetActive(_isSuccess == MixResultType.Headhunting || _isSuccess == MixResultType.Success);
		
		if(m_effectMaxLeveled.activeSelf) {
			m_strMaxLevelEffectNum.text	= _cinfo.Lev.ToString();
		}
		
		if(_isLegendCharacterMake == true)
		{
			m_maingame.playAudioClip("UI_Equip_LegendCharacter.ogg");
		}
		else
		{
			m_maingame.playAudioClip(_isSuccess == MixResultType.Success ? "UI_RankUp_Success.ogg" : "UI_Get_Reward.ogg");
		}
		
		// 상급 등급 물품 연출
		if(_isAdmireSound) {
			_isAdmireSound	= false;
			// Grades 3 to 6 map to sound index 6−Grade, so grade 6 uses index 0 and grade 3 uses
			// index 3.
			if(_cinfo.Grade >= 3 && _cinfo.Grade < 7) {
				string[] effect_sound = new string[]{"IN_024.ogg", "IN_023.ogg", "IN_022.ogg", "IN_021.ogg"};
				m_maingame.playAudioClipReserve(effect_sound[6 - _cinfo.Grade], 1.0f);
			}
		}
		// The resale price is 90% rounded; for example, 333 gives 299.7, shown as 300.
		int sailprice		= Mathf.RoundToInt(_BuyPrice * 0.9f);
		m_strSailPrice.text	= sailprice.ToString();

		// 3d 출력시 프레임 딜레이
		m_3dcharacterCount	= 5;

		// The buy-again group appears only for a purchase with _AgainGacha set and a positive
		// price; otherwise the confirm group is shown.
		m_objBuy.SetActive(_isSuccess == MixResultType.Buy && _AgainGacha > 0 && sailprice > 0);
		m_objMix.SetActive(!m_objBuy.activeSelf);
		
		// 언어별 스킬
		GameMain.SetCharacterSkillSlot(_cinfo, m_skill);
		
		// Resetting these makes update_enterpanel run only once per entry.
		_isSuccess			= MixResultType.None;
		m_isEntered			= false;
		m_popuppanelEntered	= true;
	}

	private int m_3dcharacterCount;
	
	void Update() {
		if(m_isEntered) {
			update_enterpanel();
		}
		
		if(m_3dcharacterCount>0) {
			if(--m_3dcharacterCount == 0) {
			}
		}

		update_spin_character();
	}

	void update_spin_character()
	{
		// A press starts a drag only if a ray from the 2D UI camera hits the dummy collider. While
		// held, each pixel of horizontal movement turns the model one degree about Y; for example,
		// moving 20 pixels left turns it 20 degrees. Releasing ends the drag.
		if(InputHelper.IsPress)
		{
			if(m_dragcharacter == null)
			{
				m_mouseposition	= InputHelper.TouchPos;
				RaycastHit hit;
				Ray ray = m_maingame.m_uicamera2d.ScreenPointToRay(InputHelper.TouchPos);
				if( m_charParent != null && m_dragdummy.collider.Raycast(ray, out hit, 100000) )
				{
					m_dragcharacter	= m_charParent.GetComponentInChildren<Animator>().gameObject;
				}
			}
			else
			{
				Vector3	tmp	= (m_mouseposition - InputHelper.TouchPos);
				
				if(tmp.x != 0)
				{
					m_dragcharacter.transform.localRotation	= Quaternion.Euler(0,tmp.x*1,0) * m_dragcharacter.transform.localRotation;
				}
				
				m_mouseposition = InputHelper.TouchPos;
			}
		}
		else
		{
			m_dragcharacter	= null;
		}
	}
	
	public override void ReponseMessageBox(int clickType)
	{
		if (clickType == 1)
		{
		}
	}
	
	void onClickMixOK(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg");
		m_maingame.playAudioClip("UI_MenuOpen.ogg");
		// Tells the mail box panel not to send its packet when this result came from the mail box.
		if(_isMailboxReceive > 0) {
			UIPanelMailBox._DonotPacket	= true;
		}
		_AgainGacha			= 0;
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void onClickBuyOK(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg");
		m_maingame.playAudioClip("UI_MenuOpen.ogg");
		_AgainGacha			= 0;
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void onClickAgainGacha(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg");

		// The roster limit is checked before the cost.
		if(MuhanDefine.iLogin.Inst.ArrChars.Count >= MuhanDefine.Define.Instance.MaxCharacterCount) {
			m_maingame.OpenMessageBox(Localization.instance.Get("NotCharBuy"), UIPanelMessageBox.MsgType.MB_OK);
			return;
		}
		
		MuhanDefine.iShopItem item	= StaticData.Instance.GetHiringShop[UIPanelShopConfirm._Kind];
		// The price check uses 90% of the shop cost; for example, 300 diamonds becomes 270.
		if(MuhanDefine.iLogin.Inst.Diamond < Mathf.RoundToInt(item.Cost * 0.9f)) {
			m_maingame.find_UIPanelAnimScene("100BuyCash").onBeginEvent();
			return;
		}

		m_maingame.playAudioClip("UI_MenuOpen.ogg");
		// Marks the next shop process as a repurchase, and _AgainGacha makes this panel offer the
		// buy-again group next time.
		UIPanelShopCharacterProcess._isRePurchase			= true;
		_AgainGacha			= 1;
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
