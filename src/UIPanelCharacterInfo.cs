/*
 * Shows one character's details in a popup panel. The character comes from the static _cinfo and
 * the static _ViewType decides which action buttons are visible. EnterPanel only raises
 * m_isEntered, so the actual fill-in (labels, equipment slots, button states) runs in the next
 * LateUpdate through update_entered. That same pass arms a frame countdown that starts
 * setCharacter3D to load the 3D model, which the player can spin by dragging. Button handlers
 * either pass the character to other panels through their static fields and an animation trigger,
 * or send a server request whose callback rewrites the team arrays in iLogin.Inst.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MuhanDefine;
using SytaLin;

public class UIPanelCharacterInfo : UIPopupPanel {

    /// <summary>
    /// The character being shown, read by update_entered, every click handler and the server
    /// callbacks. It must be set before EnterPanel, because nothing in this class assigns it.
    /// </summary>
    public static iCharacterInfo _cinfo;

    public UILabel      m_strPartyNumber            = null;
    /// <summary>
    /// Needs at least three elements. initialize_info shows entries 0 and 1 when the selected team
    /// index is above zero and always hides entry 2.
    /// </summary>
    public GameObject[] m_joining                   = null;
    public UILabel      m_strSpeech                 = null;

    public GameObject   m_BtnClose                  = null;
    public GameObject   m_BtnChangePos              = null;
    public GameObject   m_BtnSelect                 = null;
    public GameObject   m_BtnTeamOut                = null;
    public GameObject   m_BtnTeamEnter              = null;
    public GameObject   m_BtnVSTeamEnter            = null;
    public GameObject   m_BtnVSTeamOut              = null;
    public GameObject   m_BtnVSChangePos            = null;
    public GameObject   m_BtnSell                   = null;

    public GameObject   m_BtnMixing                 = null;
    public GameObject   m_BtnMixingFull             = null;
    public UISprite     m_mixFullGrade              = null;
    public GameObject   m_BtnEnchant                = null;
    public GameObject   m_BtnEnchantFull            = null;
    public GameObject   m_BtnEquipment              = null;
    public GameObject   m_BtnLevelUP                = null;
    public GameObject   m_BtnLevelUPFull            = null;
    public GameObject   m_BtnSkillUp                = null;
    public GameObject   m_BtnSkillUpFull            = null;

    public GameObject   m_BtnStanceChange           = null;

    public UICharacterInfo  m_charinfo              = null;
    public GameObject       m_charParent            = null;

    public UISprite         m_dragdummy             = null;
    public UIViewport       m_viewport              = null;
    /// <summary>
    /// In OnEnable, 0 registers the VS buttons for the "4VSTeam" trigger scene and 1 registers them
    /// for "5RankTeam". Any other value registers neither.
    /// </summary>
    public static int       _EnterTeamMode          = 0;

    /// <summary>
    /// Filled by GameMain.SetCharacterSkillSlot from _cinfo whenever initialize_info runs.
    /// </summary>
    public UISkillSlot[]    m_slot_skill            = null;
    /// <summary>
    /// update_entered indexes both equipment arrays from 0 to 5, so each needs at least six
    /// entries, paired by index.
    /// </summary>
    public UIEquipSlot[]    m_slot_equip            = null;
    public GameObject[]     m_slot_equipEmpty       = null;

	/// <summary>
	/// The four PvP-style types hide every upgrade and sell button. LevelUpView, EnchantView,
	/// MixView, SkillUpView and OverEnchant show only the Select button among the team buttons.
	/// </summary>
	public enum EType { Default=0, PvPInfo=1,
        LevelUpView=2, EnchantView=3, MixView=4, SkillUpView=5,
        NewPvPInfoDefence=6,NewPvPInfoOffense=7,MuhanPvPInfo=8,OverEnchant=9 };
	
	/// <summary>
	/// Static so the opening code can choose the mode before entering. initialize_info,
	/// update_entered and onClickSelect all branch on it.
	/// </summary>
	public static EType	_ViewType						= EType.Default;
    
    /// <summary>
    /// Non-null only while a press that began on the drag dummy is still held.
    /// update_spin_character rotates this object.
    /// </summary>
    private GameObject          m_dragcharacter         = null;
    private Vector3             m_mouseposition  	    = Vector3.zero;
    private AudioClip           m_audioSpeech           = null;

    private GameMain            m_maingame              = null;

    /// <summary>
    /// Counts LateUpdate calls until the 3D model is loaded. Zero means no load is pending.
    /// </summary>
    private int                 m_3dcharacterCount      = 0;

    private int                 m_stancechangeCash      = 0;
    private float               m_discountStanceChangeCash
                                                        = 0.0f;
    
    #region unity MonoBehaviour functions
	/// <summary>
	/// The message box and loading panels are taken from GameMain here, so OpenMessageBox and
	/// StartNetworkLoading in the handlers depend on Awake having run. Each button's click listener
	/// is registered once for the object's lifetime.
	/// </summary>
	void Awake() {
        OnAwake();
		m_maingame = GameMain.GetGameMain();
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;
        
		Define.Instance.AddClickEventListener(m_BtnClose, 			        this.onClickClose);
		Define.Instance.AddClickEventListener(m_BtnChangePos, 		        this.onClickChangePosition);
		Define.Instance.AddClickEventListener(m_BtnTeamOut, 		        this.onClickTeamOut);
		Define.Instance.AddClickEventListener(m_BtnTeamEnter, 		        this.onClickTeamEnter);
		Define.Instance.AddClickEventListener(m_BtnVSTeamEnter, 	        this.onClickVSTeamEnter);
		Define.Instance.AddClickEventListener(m_BtnVSChangePos,		        this.onClickVSChangePosition);//Set Change
		Define.Instance.AddClickEventListener(m_BtnVSTeamOut, 		        this.onClickVSTeamOut);
		Define.Instance.AddClickEventListener(m_BtnSell, 			        this.onClickSell);
		Define.Instance.AddClickEventListener(m_BtnMixing, 			        this.onClickMix);
		Define.Instance.AddClickEventListener(m_BtnEnchant, 		        this.onClickEnchant);
		Define.Instance.AddClickEventListener(m_BtnEquipment, 		        this.onClickEquipment);
		Define.Instance.AddClickEventListener(m_BtnSelect,			        this.onClickSelect);
		Define.Instance.AddClickEventListener(m_BtnLevelUP, 		        this.onClickLevelUP);
		Define.Instance.AddClickEventListener(m_BtnSkillUp, 		        this.onClickSkillUpgrade);
        
        Define.Instance.AddClickEventListener(m_BtnStanceChange,            this.onClickStanceChange);
    }
	
	void Start() {
		// Only the sprite's alpha is zeroed. Its collider still receives the raycast in
		// update_spin_character, so it works as an invisible drag area.
		m_dragdummy.alpha = 0.0f;
	}

    void OnEnable()
    {
        m_viewport.sourceCamera = GameMain.GetGameMain().m_uicamera2d;

        // The model parent stays hidden until setCharacter3D activates it, so the previous
        // character is not shown while the new info is pending.
        m_charParent.SetActive(false);
        if (UIPanelCharacterInfo._EnterTeamMode == 0)
        {
            UIPanelAnimActivity.InsertActivityTriggerScene(m_BtnVSTeamEnter, "4VSTeam");
            UIPanelAnimActivity.InsertActivityTriggerScene(m_BtnVSChangePos, "4VSTeam");
        }
        else if (UIPanelCharacterInfo._EnterTeamMode == 1)
        {
            UIPanelAnimActivity.InsertActivityTriggerScene(m_BtnVSTeamEnter, "5RankTeam");
            UIPanelAnimActivity.InsertActivityTriggerScene(m_BtnVSChangePos, "5RankTeam");
        }
    }
	
    /// <summary>
    /// The order matters. update_entered sets m_3dcharacterCount to 1, and the check just below
    /// immediately decrements it to 0, so the model load starts in the same LateUpdate that filled
    /// in the panel.
    /// </summary>
    void LateUpdate() {

        if( m_isEntered ) {
            update_entered();
        }
        if( m_3dcharacterCount > 0 ) {
            // Decrement-then-test means a count of N starts the coroutine on the Nth pass,
            // counting the pass that set it.
            if( (m_3dcharacterCount -= 1) == 0 ) {
                StartCoroutine( setCharacter3D( m_charinfo.get_info() ) );
            }
        }
        update_spin_character();
    }
	
	/// <summary>
	/// On the first frame of a press it records the touch position and raycasts from the 2D UI
	/// camera against the drag dummy's collider. If that hits, later frames rotate m_charParent
	/// around Y by the horizontal movement since the last frame, one degree per pixel.
	/// </summary>
	void update_spin_character() {
        if (InputHelper.IsPress)
        {
            if (m_dragcharacter == null)
            {
                m_mouseposition = InputHelper.TouchPos;

                RaycastHit hit;
                Ray ray = m_maingame.m_uicamera2d.ScreenPointToRay(InputHelper.TouchPos);
                // A press that starts outside the dummy leaves m_dragcharacter null. The raycast
                // is then repeated on every held frame, so sliding onto the dummy starts the drag.
                if (m_charParent!=null && m_dragdummy.collider.Raycast(ray, out hit, 100000.0f))
                {
                    m_dragcharacter = m_charParent;
                }
            }
            else
            {
                // Example: the touch moves from x=300 to x=280, so delta.x is 20 and the model
                // turns 20 degrees. Moving right gives a negative delta and turns it the other
                // way.
                Vector3 delta = m_mouseposition - InputHelper.TouchPos;
                if (delta.x != 0.0f)
                {
                    // The new rotation is multiplied on the left, so the turn happens about the
                    // parent space's Y axis, not the model's own tilted axis.
                    m_dragcharacter.transform.localRotation = Quaternion.Euler(0.0f, delta.x * 1.0f, 0.0f) * m_dragcharacter.transform.localRotation;
                }
                // Storing the current position makes every rotation step relative to the previous
                // frame rather than to where the press began.
                m_mouseposition = InputHelper.TouchPos;
            }
        }
        else
        {
            // Clearing this on release means the next press must hit the dummy again before it can
            // rotate.
            m_dragcharacter = null;
        }
	}
	
	/// <summary>
	/// Returns before touching anything in test mode. Otherwise it fills the speech text, the team
	/// number and the joining markers from the team index that matches _ViewType, plays the speech,
	/// fills the info and skill slots, and clears the slot's new-character mark.
	/// </summary>
	public void initialize_info( iCharacterInfo ib ) {
        if (Define.Instance.isTestMode)
            return;
        m_maingame.adjustment_character3d(ib.CharID);	

		m_strSpeech.text = Localization.instance.Get( ib.SpeechKey );

		// A team index of 0 means "not in this team". The label then reads "0" and the markers are
		// hidden. The final else covers Default and every upgrade view, which all use PartyIdx.
		if( _ViewType == EType.PvPInfo ) {
			m_strPartyNumber.text = ib.PvPBattleTeamIdx.ToString();
			m_joining[0].SetActive( ib.PvPBattleTeamIdx > 0 );
			m_joining[1].SetActive( ib.PvPBattleTeamIdx > 0 );
			m_joining[2].SetActive( false );
		} else if( _ViewType == EType.NewPvPInfoOffense ) {
			m_strPartyNumber.text = ib.ArenaOffenseTeamIdx.ToString();
			m_joining[0].SetActive( ib.ArenaOffenseTeamIdx > 0 );
			m_joining[1].SetActive( ib.ArenaOffenseTeamIdx > 0 );
			m_joining[2].SetActive( false );
		} else if( _ViewType == EType.NewPvPInfoDefence ) {
			m_strPartyNumber.text = ib.ArenaDefenceTeamIdx.ToString();
			m_joining[0].SetActive( ib.ArenaDefenceTeamIdx > 0 );
			m_joining[1].SetActive( ib.ArenaDefenceTeamIdx > 0 );
			m_joining[2].SetActive( false );
		} else if( _ViewType == EType.MuhanPvPInfo ) {
			m_strPartyNumber.text = ib.InfinityPvEBattleTeamIdx.ToString();
			m_joining[0].SetActive( ib.InfinityPvEBattleTeamIdx > 0 );
			m_joining[1].SetActive( ib.InfinityPvEBattleTeamIdx > 0 );
			m_joining[2].SetActive( false );
		} else {
			m_strPartyNumber.text = ib.PartyIdx.ToString();
			m_joining[0].SetActive( ib.PartyIdx > 0 );
			m_joining[1].SetActive( ib.PartyIdx > 0 );
			m_joining[2].SetActive( false );
		}

        MuhanDefine.Define.Instance.PlayCharacterSpeech(ib);
        m_charinfo.set_charinfo( ib );
        // The skill slots are filled from the static _cinfo, not from the ib parameter.
        GameMain.SetCharacterSkillSlot(_cinfo, m_slot_skill);

        GameMain.removeNewGetCharacter(ib.Slot);
	}

    /// <summary>
    /// Moves the parent 10000 units down before activating it and loading the model. After one
    /// yielded frame it returns the parent to the position saved beforehand, so the model appears
    /// only after that frame.
    /// </summary>
    IEnumerator setCharacter3D(iCharacterInfo cb) {
        Vector3 vBackupPos = m_charParent.transform.position;

        m_charParent.transform.position = new Vector3(0.0f, -10000.0f, 0.0f);
        m_charParent.SetActive( true );
        // The model is loaded under m_charParent on the "GUI3DViewport" layer, which is the layer
        // the viewport camera renders.
        m_maingame.load_character(cb, m_charParent.transform, LayerMask.NameToLayer("GUI3DViewport"), true, false);
        m_maingame.apply_characterAnim(m_charParent.GetComponentInChildren<Animator>(), false);

        yield return null;

        m_charParent.transform.position = vBackupPos;
    }

	void update_entered() {

        // Cleared first so this whole pass runs once per EnterPanel, even though LateUpdate calls
        // it every frame.
        m_isEntered = false;

        initialize_info(_cinfo);
	
        int i = 0;
        for( ; i < 6 ; ++i ) {
        	// An equipment ID of 0 marks an empty slot. The placeholder is shown and the real slot
        	// is hidden. The real slot is initialized only when it is active.
        	m_slot_equipEmpty[i].SetActive( _cinfo.arrAttachEquipInfo[i].ID == 0 );
        	m_slot_equip[i].gameObject.SetActive( !m_slot_equipEmpty[i].activeSelf );
        	if( m_slot_equip[i].gameObject.activeSelf ) {
        		m_slot_equip[i].initialize( ref _cinfo.arrAttachEquipInfo[i] );
        	}
        }
        
        // Mix stays available while Grade is below 6, and enchant while ReinforceLvl is below 5.
        // The "Full" buttons stand in once those caps are reached. The level cap comes from
        // CGameConfig for the character's grade.
        bool isGradeFull = _cinfo.Grade >= 6;
        bool isMix = !isGradeFull;

        bool isEnchant = _cinfo.ReinforceLvl < 5;
        bool isEnchantFull = !isEnchant;

        bool isMaxLevel = _cinfo.Lev >= CGameConfig.GetMaxCharLvl((byte)_cinfo.Grade);
        
        m_BtnMixingFull.SetActive( isGradeFull );
        m_BtnMixing.SetActive( isMix );
        
        m_BtnEnchant.SetActive( isEnchant );
        m_BtnEnchantFull.SetActive( isEnchantFull );
        
        m_BtnEquipment.SetActive( true );

        if( m_BtnMixing.activeSelf ) {
            // The mix button is visible for any grade below 6 but enabled only at full reinforce
            // and max level. Example: grade 3, ReinforceLvl 5, level at the grade's cap gives an
            // enabled button. With ReinforceLvl 4 the button is shown but disabled.
            Define.Instance.SetButtonEnable( m_BtnMixing, ( _cinfo.Grade < 6 && _cinfo.ReinforceLvl >= 5 && _cinfo.Lev >= CGameConfig.GetMaxCharLvl((byte)_cinfo.Grade) ) );
        }

        if( m_BtnEnchant.activeSelf ) {
            Define.Instance.SetButtonEnable( m_BtnEnchant, ( _cinfo.ReinforceLvl < 5 ) );
        }
        
        if( m_BtnMixingFull.activeSelf ) {
            // The full-grade badge sprite name is "IconGrade" plus the grade string.
            // MakePixelPerfect resizes the sprite to that image.
            m_mixFullGrade.spriteName = "IconGrade" + _cinfo.GetGradeString(false);
            m_mixFullGrade.MakePixelPerfect();
        }

        m_BtnLevelUPFull.SetActive( isMaxLevel );
        m_BtnLevelUP.SetActive( !m_BtnLevelUPFull.activeSelf );       

        // Skill-up stays available if any skill has no stone (ID 0 or less) or a stone whose
        // static-data SkillLvl is below 7. A stone ID missing from the table sets nothing.
        // Example: every stone at level 7 shows the "Full" button instead.
        bool isActiveSkill = false;
        foreach( var kv in _cinfo.Skill ) {
            if( kv.Value.i32SkillStoneID > 0 ) {
                iSkillStoneItem si;
                if( StaticData.Instance.GetSkillStoneItem.TryGetValue(kv.Value.i32SkillStoneID,out si) == true ) {
                    if( si.SkillLvl < 7 ) {
                        isActiveSkill = true;
                    }
                }
            } else {
                isActiveSkill = true;
            }
        }
        m_BtnSkillUp.SetActive( isActiveSkill );
        m_BtnSkillUpFull.SetActive( !m_BtnSkillUp.activeSelf );

        // The buttons set above are overridden per view type. The PvP-style cases hide all of them
        // again, and only Default keeps sell and the party buttons.
        switch( _ViewType ) {
        case EType.Default:
            m_BtnVSChangePos.SetActive(false);
            m_BtnVSTeamEnter.SetActive(false);
            m_BtnVSTeamOut.SetActive(false);

            m_BtnSelect.SetActive(false);
            
            m_BtnSell.SetActive(true);
            // Selling is enabled only outside the party and below grade 4. onClickSell also
            // refuses arena defence members.
            bool isCharSellable = ( _cinfo.PartyIdx == 0 && _cinfo.Grade < 4 );
            Define.Instance.SetButtonEnable( m_BtnSell, isCharSellable );
            
            // PartyIdx 1 is the first party position. It can change position but not leave, and
            // change position is hidden when join slots 1 and 2 both have CharID 0.
            if( _cinfo.PartyIdx == 1 ) {
                if( m_BtnChangePos != null ) {  m_BtnChangePos.SetActive(true); }
                if( m_BtnTeamOut != null ) {    m_BtnTeamOut.SetActive(false); }
                if( m_BtnTeamEnter != null ) {  m_BtnTeamEnter.SetActive(false); }

                if(iLogin.Inst.ArrJoinChars[1].CharID == 0 && iLogin.Inst.ArrJoinChars[2].CharID == 0) 
                    m_BtnChangePos.SetActive(false);
            } else if( _cinfo.PartyIdx > 1 ) {
                if( m_BtnChangePos != null ) {  m_BtnChangePos.SetActive(true); }
                if( m_BtnTeamOut != null ) {    m_BtnTeamOut.SetActive(true); }
                if( m_BtnTeamEnter != null ) {  m_BtnTeamEnter.SetActive(false); }
            } else {
                if( m_BtnChangePos != null ) {  m_BtnChangePos.SetActive(false); }
                if( m_BtnTeamOut != null ) {    m_BtnTeamOut.SetActive(false); }
                if( m_BtnTeamEnter != null ) {  m_BtnTeamEnter.SetActive(true); }
            }
            break;
        case EType.PvPInfo:
            m_BtnChangePos.SetActive(false);
            m_BtnTeamOut.SetActive(false);
            m_BtnTeamEnter.SetActive(false);
            m_BtnSelect.SetActive(false);
            
            m_BtnMixing.SetActive(false);
            m_BtnEnchant.SetActive(false);
            m_BtnEquipment.SetActive(false);
            m_BtnLevelUP.SetActive(false);
            m_BtnSkillUp.SetActive(false);
            m_BtnSell.SetActive(false);
            m_BtnMixingFull.SetActive(false);
            m_BtnEnchantFull.SetActive(false);
            m_BtnSkillUpFull.SetActive(false);
            m_BtnLevelUPFull.SetActive(false);
            
            // PvP team members can change position or leave the team. Non-members see only the
            // enter button.
            if( _cinfo.PvPBattleTeamIdx >= 1 ) {
                Define.Instance.SetActiveGameObject(m_BtnVSChangePos,true);
                Define.Instance.SetActiveGameObject(m_BtnVSTeamOut,true);
                Define.Instance.SetActiveGameObject(m_BtnVSTeamEnter,false);
            } else {
                Define.Instance.SetActiveGameObject(m_BtnVSChangePos,false);
                Define.Instance.SetActiveGameObject(m_BtnVSTeamOut,false);
                Define.Instance.SetActiveGameObject(m_BtnVSTeamEnter,true);
            }
            break;
        case EType.NewPvPInfoDefence:
        case EType.NewPvPInfoOffense:
            m_BtnChangePos.SetActive(false);
            m_BtnTeamOut.SetActive(false);
            m_BtnTeamEnter.SetActive(false);
            m_BtnSelect.SetActive(false);
            
            m_BtnMixing.SetActive(false);
            m_BtnEnchant.SetActive(false);
            m_BtnEquipment.SetActive(false);
            m_BtnLevelUP.SetActive(false);
            m_BtnSkillUp.SetActive(false);
            m_BtnSell.SetActive(false);
            m_BtnMixingFull.SetActive(false);
            m_BtnEnchantFull.SetActive(false);
            m_BtnSkillUpFull.SetActive(false);
            m_BtnLevelUPFull.SetActive(false);
            
            // For both arena views, enter is the only VS button shown, whatever the character's
            // arena team index is.
            Define.Instance.SetActiveGameObject(m_BtnVSChangePos,false);
            Define.Instance.SetActiveGameObject(m_BtnVSTeamOut,false);
            Define.Instance.SetActiveGameObject(m_BtnVSTeamEnter,true);
            break;
        case EType.MuhanPvPInfo:
            m_BtnChangePos.SetActive(false);
            m_BtnTeamOut.SetActive(false);
            m_BtnTeamEnter.SetActive(false);
            m_BtnSelect.SetActive(false);
            
            m_BtnMixing.SetActive(false);
            m_BtnEnchant.SetActive(false);
            m_BtnEquipment.SetActive(false);
            m_BtnLevelUP.SetActive(false);
            m_BtnSkillUp.SetActive(false);
            m_BtnSell.SetActive(false);
            m_BtnMixingFull.SetActive(false);
            m_BtnEnchantFull.SetActive(false);
            m_BtnSkillUpFull.SetActive(false);
            m_BtnLevelUPFull.SetActive(false);
            
            // Same as the PvPInfo case, but keyed on the infinity PvE team index.
            if( _cinfo.InfinityPvEBattleTeamIdx >= 1 ) {
                Define.Instance.SetActiveGameObject(m_BtnVSChangePos,true);
                Define.Instance.SetActiveGameObject(m_BtnVSTeamOut,true);
                Define.Instance.SetActiveGameObject(m_BtnVSTeamEnter,false);
            } else {
                Define.Instance.SetActiveGameObject(m_BtnVSChangePos,false);
                Define.Instance.SetActiveGameObject(m_BtnVSTeamOut,false);
                Define.Instance.SetActiveGameObject(m_BtnVSTeamEnter,true);
            }
            break;
        case EType.LevelUpView:
        case EType.EnchantView:
        case EType.MixView:
        case EType.SkillUpView:
        case EType.OverEnchant:
            m_BtnVSChangePos.SetActive(false);
            m_BtnVSTeamEnter.SetActive(false);
            m_BtnVSTeamOut.SetActive(false);
            
            m_BtnChangePos.SetActive(false);
            m_BtnTeamOut.SetActive(false);
            m_BtnTeamEnter.SetActive(false);
            
            // In the upgrade-picking views the only action is Select, which onClickSelect routes
            // by _ViewType.
            m_BtnSelect.SetActive(true);
            m_BtnSell.SetActive(false);
            break;
        }

        // Picked up later in the same LateUpdate, which starts the model load at once.
        m_3dcharacterCount = 1;
        m_popuppanelEntered = true;
	}

    #endregion
    #region override UIPopupPanel functions
    public override void EnterPanel() {
        // Only raises the flag. All the panel setup waits for LateUpdate, so _cinfo and _ViewType
        // may still be set after this call, within the same frame.
        m_isEntered = true;
        SetViewportCameraToGameMain();
    }

    public override void ExitPanel() {
        m_popuppanelEntered = false;
    }
	
	/// <summary>
	/// Acts only on clickType 1 for the box opened with attribute 9, which onClickSell uses for its
	/// sell confirmation.
	/// </summary>
	public override void ReponseMessageBox( int clickType ) {
	    if(clickType == 1) {
            if(UIPanelMessageBox.m_attribute == 9) {//캐릭 팔<-텍스트랑 btn enum맞춰둠
                StartNetworkLoading();

                // The callback is assigned before the request is sent, so the notify can reach
                // SellCharToShopCallBack.
                WebClient.Instance.EventDelegate.OnSellCharToShop =
                 new MuhanServer_NotifyHandler.EventHandler_SellCharToShop(SellCharToShopCallBack);

                CSellCharToShopRequest req = new CSellCharToShopRequest();
                // The request carries a list of slots, but only the shown character's slot is
                // added.
                req.listCharSlot.Add((short)_cinfo.Slot);
                WebClient.Instance.Command.SellCharToShop(req);
            }
	    }
    }

    public override void DidEndedAppearAnim() {}
    #endregion

    /// <summary>
    /// Always stops the loading indicator first. On success it sets the gold, removes the
    /// character, saves the arena offense formation again since the sold character may have been in
    /// it, refreshes the top panel and closes through the close button's trigger event. On failure
    /// it shows the server's error text.
    /// </summary>
    void SellCharToShopCallBack(CSellCharToShopNotify notify)
    {
        bool result = notify.Result;
        int errCode = notify.ErrorCode;

        StopNetworkLoading();

        if (result)
        {
            iLogin.Inst.GameMoney = notify.i32ReminGold;//재화 업뎃
            iLogin.Inst.remove_character_value(_cinfo.Slot);//판 캐릭 삭제후 업데이트
            Define.Instance.SaveArenaOffenseRegister(iLogin.Inst.ArrArenaOffenseChars);//판 캐릭이 포함된 진성투기장 등록진형처리
            m_maingame.update_panelMainTopPanel();

            // DontRequireReceiver keeps the close step from raising an error if nothing on the
            // button handles the message.
            m_BtnClose.SendMessage("onAnimActivityTriggerEvent", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            OpenMessageBox(UIPopupPanel.GetErrorMsg(errCode));
        }
    }

	void onClickClose( GameObject go ) {
        m_maingame.playAudioClip("UI_Cancel.ogg");
        // SendMessage without options requires a receiver on the button for this close trigger.
        go.SendMessage("onAnimActivityTriggerEvent");
	}

	void onClickChangePosition( GameObject go ) {
        if (Define.Instance.isTestMode)
            return;
        m_maingame.playAudioClip("UI_Button.ogg");
        // Team panel mode 2 is the position-change mode. onClickTeamEnter uses mode 1 for joining.
        m_maingame.m_panelMain.GetPanelTeam().setTeamEnterMode(2);
        go.SendMessage("onAnimActivityTriggerEvent");
	}

    void onClickVSChangePosition(GameObject go)
    {
        if (Define.Instance.isTestMode)
            return;
        m_maingame.playAudioClip("UI_Button.ogg");
        // Mode 2 here mirrors onClickChangePosition and mode 1 mirrors onClickVSTeamEnter.
        // UIPanelVSTeam reads the value after the trigger event.
        UIPanelVSTeam._SelectMode = 2;
        go.SendMessage("onAnimActivityTriggerEvent");
    }

	void onClickTeamOut( GameObject go ) {
        if (Define.Instance.isTestMode)
            return;
        m_maingame.playAudioClip("UI_Button.ogg");

        // Leaving the party is a server call. The panel stays open until
        // UpdateCharPartyInfoCallBack fires the team-out button's trigger.
        StartNetworkLoading();

        WebClient.Instance.EventDelegate.OnUpdatePartyInfo = 
            new MuhanServer_NotifyHandler.EventHandler_UpdatePartyInfo( UpdateCharPartyInfoCallBack );

        CUpdatePartyInfoRequest req = new CUpdatePartyInfoRequest();
        // ePartyIndex_None as the target index requests removal of the slot from the party.
        req.eUpdatePartyIdx = EPARTY_INDEX.ePartyIndex_None;
        req.i16CharSlot = (short)_cinfo.Slot;
        WebClient.Instance.Command.UpdatePartyInfo(req);
	}
	
	void onClickVSTeamOut( GameObject go ) {
        if (Define.Instance.isTestMode)
            return;
        m_maingame.playAudioClip("UI_Button.ogg");
        StartNetworkLoading();

        // Same flow as onClickTeamOut, but for the PvP battle team, with
        // UpdatePvPBattleTeamInfoCallback handling the reply.
        WebClient.Instance.EventDelegate.OnUpdatePvPBattleTeamInfo = 
         new MuhanServer_NotifyHandler.EventHandler_UpdatePvPBattleTeamInfo(UpdatePvPBattleTeamInfoCallback);

        CUpdatePvPBattleTeamInfoRequest req = new CUpdatePvPBattleTeamInfoRequest();
        req.eUpdateTeamIdx = EPARTY_INDEX.ePartyIndex_None;
        req.i16CharSlot = (short)_cinfo.Slot;
        WebClient.Instance.Command.UpdatePvPBattleTeamInfo(req);
	}
	
    public void onClickTeamEnter(GameObject go)
    {
        if (Define.Instance.isTestMode)
            return;
        m_maingame.playAudioClip("UI_Button.ogg");
        m_maingame.m_panelMain.GetPanelTeam().setTeamEnterMode(1);
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    public void onClickVSTeamEnter(GameObject go)
    {
        if (Define.Instance.isTestMode)
            return;
        m_maingame.playAudioClip("UI_Button.ogg");
        UIPanelVSTeam._SelectMode = 1;
        go.SendMessage("onAnimActivityTriggerEvent");
    }
		
	/// <summary>
	/// Checks run in order (normal party, then arena defence, then grade 4 or higher), and the
	/// first failing check shows its message. Only a character passing all three reaches the
	/// confirmation box.
	/// </summary>
	void onClickSell( GameObject go ) {
        if (Define.Instance.isTestMode)
            return;
        m_maingame.playAudioClip("UI_Button.ogg");
        if (_cinfo.PartyIdx > 0)
        {
            OpenMessageBox(Localization.instance.Get("NotCharSell"));
        }
        else if( _cinfo.ArenaDefenceTeamIdx > 0 ) {
            OpenMessageBox(Localization.instance.Get("NotCharSellArena"));
        }
		else if (_cinfo.Grade >= 4)
		{
			OpenMessageBox(Localization.instance.Get("NotCharSellHighGrade"));
		}
		else
		{
            int price = CGameConfig.GetSellCharPrice((byte)_cinfo.Grade);
			// The bracketed hex codes color the character's name and reset to white for the
			// localized text, which is formatted with the sell price for the grade.
			string msg = "[FF9999]" + _cinfo.GetName()+ "[FFFFFF]" + Localization.instance.Get("CharSellMsg", price);
			// Attribute 9 is what ReponseMessageBox looks for to send the sell request.
			OpenMessageBox(msg, UIPanelMessageBox.MsgType.MB_OKCancel, 9, base.gameObject);
		}
	}
	
	void onClickEnchant( GameObject go ) {
        if (Define.Instance.isTestMode)
            return;
        m_maingame.playAudioClip("UI_Button.ogg");
        m_maingame.playAudioClip("UI_MenuOpen.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
        // The team list is switched to the enchant tab and the enchant panel is told the character
        // came from this panel.
        m_maingame.m_panelMain.GetPanelTeamList().setPanelState(TeamManageTab.Enchant);
        UIPanelTeamList._ViewType = UIPanelTeamList.EType.EnchantMode;
        UIPanelCharacterEnchant._MemberParty = true;
	}

	void onClickMix( GameObject go ) {
        if (Define.Instance.isTestMode)
            return;
        m_maingame.playAudioClip("UI_Button.ogg");
        // Mixing refuses any character in the normal party before any menu sound or trigger fires.
        if (_cinfo.PartyIdx > 0)
        {
            OpenMessageBox(Localization.instance.Get("NotCharMix"));
            return;
        }

        m_maingame.playAudioClip("UI_MenuOpen.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
        m_maingame.m_panelMain.GetPanelTeamList().setPanelState(TeamManageTab.Mix);
        UIPanelTeamList._ViewType = UIPanelTeamList.EType.MixMode;
        UIPanelCharacterMix._MemberParty = true;
	}
	
	void onClickEquipment( GameObject go ) {
        if (Define.Instance.isTestMode)
            return;
        m_maingame.playAudioClip("UI_Button.ogg");
        m_maingame.playAudioClip("UI_MenuOpen.ogg");
        // Sets the inventory open type before firing the trigger.
        UIPanelInventoryChar._OpenType = 1;
        go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void onClickSkillUpgrade(GameObject go) {
        m_maingame.playAudioClip("UI_Button.ogg");
        m_maingame.playAudioClip("UI_MenuOpen.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
        m_maingame.m_panelMain.GetPanelTeamList().setPanelState(TeamManageTab.SkillUP);
        UIPanelTeamList._ViewType = UIPanelTeamList.EType.SkillUpMode;

        // Unlike the other upgrade handlers, it hands the character straight to the skill panel in
        // state 1 and flags that the character came from this panel.
        UIPanelCharacterSkill panelSkill = m_maingame.m_panelMain.GetPanelCharacterSkill();
        panelSkill.SetState(1);
        panelSkill.SetCharacter(_cinfo);
        panelSkill.m_isSetCharacterFromCharInfoPanel = true;
	}

    void onClickLevelUP(GameObject go) {
        if (Define.Instance.isTestMode)
            return;
        m_maingame.playAudioClip("UI_Button.ogg");
        m_maingame.playAudioClip("UI_MenuOpen.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
        m_maingame.m_panelMain.GetPanelTeamList().setPanelState(TeamManageTab.LevelUP);
        UIPanelTeamList._ViewType = UIPanelTeamList.EType.LevelUpSelect;
        UIPanelCharacterLevelUp._Member_party = true;
    }
	
	public void onClickSelect(GameObject go) {
        m_maingame.playAudioClip("UI_Button.ogg");
        m_maingame.playAudioClip("UI_MenuOpen.ogg");

        // In each case the character goes to the target panel first. The team list view type is
        // set and the trigger fired only if InsertActivityTriggerScene returns true.
        switch( _ViewType ) {
        case EType.LevelUpView:
            m_maingame.m_panelMain.GetPanelCharacterLvUp().SetSlot1(_cinfo);
            if(UIPanelAnimActivity.InsertActivityTriggerScene(go,"11CharacterLevelUp") == true ) {
                UIPanelTeamList._ViewType = UIPanelTeamList.EType.LevelUpSelect;
                go.SendMessage("onAnimActivityTriggerEvent");
            }
            break;
        case EType.EnchantView:
            m_maingame.m_panelMain.GetPanelCharacterEnchant().SetSlot1(_cinfo);
            if(UIPanelAnimActivity.InsertActivityTriggerScene(go,"11CharacterEnchant") == true ) {
                UIPanelTeamList._ViewType = UIPanelTeamList.EType.EnchantMode;
                go.SendMessage("onAnimActivityTriggerEvent");
            }
            break;
        case EType.MixView:
            // The party check runs only when level is at least 30 and reinforce at least 5.
            // Example: level 30, reinforce 5, party 2 is refused, while level 29 in party 2 goes
            // through.
            if( _cinfo.Lev >= 30 && _cinfo.ReinforceLvl >= 5 ) {
                if( _cinfo.PartyIdx > 0 ) {
                    OpenMessageBox( Localization.instance.Get("NotCharMix") );
                    return;
                }
            }

            // The mix panel and the over-enchant panel are null-checked before SetSlot1. The other
            // view types use their panels directly.
            if( m_maingame.m_panelMain.GetPanelCharacterMix() != null ) {
                m_maingame.m_panelMain.GetPanelCharacterMix().SetSlot1(_cinfo);
            }
            
            if( UIPanelAnimActivity.InsertActivityTriggerScene(go,"11CharacterMix") == true ) {
                UIPanelTeamList._ViewType = UIPanelTeamList.EType.MixMode;
                go.SendMessage("onAnimActivityTriggerEvent");
            }
            break;
        case EType.SkillUpView:
            m_maingame.m_panelMain.GetPanelCharacterSkill().SetCharacter(_cinfo);
            if(UIPanelAnimActivity.InsertActivityTriggerScene(go,"11CharacterSkill") == true) {
                UIPanelTeamList._ViewType = UIPanelTeamList.EType.SkillUpMode;
                go.SendMessage("onAnimActivityTriggerEvent");
            }
            break;
        case EType.OverEnchant: {
            if( m_maingame.m_panelMain.GetPanelCharacterOverEnchant() != null ) {
                m_maingame.m_panelMain.GetPanelCharacterOverEnchant().SetSlot1(_cinfo);
            }
            
            if( UIPanelAnimActivity.InsertActivityTriggerScene(go,"11CharacterOverEnchant") == true ) {
                // Over-enchant returns the team list to EnchantMode, the same mode the EnchantView
                // case uses.
                UIPanelTeamList._ViewType = UIPanelTeamList.EType.EnchantMode;
                go.SendMessage("onAnimActivityTriggerEvent");
            }
            break;
        }
        }
	}
	
	void onClickStanceChange(GameObject go) {
	}

	/// <summary>
	/// On success with a dictionary, it clears the three join slots and applies each slot-to-party
	/// pair to the matching character. It then rebuilds every team array from all characters at
	/// index teamIdx-1.
	/// </summary>
	void UpdateCharPartyInfoCallBack( CUpdatePartyInfoNotify notify )
	{
		bool	result = notify.Result;
		int		errCode = notify.ErrorCode;

		StopNetworkLoading();

		if( result )
		{
            int idx = 0;
            int slot = 0;
            if (notify.DicUpdatePartyInfo != null)
            {
                for( int i=0;i<3;++i ) {
                    // Only the join slots are cleared. The PvP, arena and infinity arrays are just
                    // overwritten at the indices whose members exist.
                    iLogin.Inst.clearJoinCharacter(i);
                }

                foreach (KeyValuePair<short, EPARTY_INDEX> kv in notify.DicUpdatePartyInfo)
                {
                    slot = kv.Key;
                    idx = (int)kv.Value;

                    for(int i=0;i<iLogin.Inst.ArrChars.Count;++i) {
                        iCharacterInfo ib = iLogin.Inst.ArrChars[i];
                        if( ib.Slot == slot ) {
                            ib.PartyIdx = idx;
                            iLogin.Inst.change_character_value(slot, ib);
                            // Each changed slot is also redrawn in the team list so its party
                            // marker matches.
                            m_maingame.m_panelMain.GetPanelTeamList().updateSlotCharacter(slot);
                            break;
                        }
                    }
                }
                foreach( iCharacterInfo ib in iLogin.Inst.ArrChars ) {
                    if (ib.PartyIdx > 0)
                        iLogin.Inst.ArrJoinChars[ib.PartyIdx - 1] = ib;
                    if (ib.PvPBattleTeamIdx > 0)
                        iLogin.Inst.ArrPvPChars[ib.PvPBattleTeamIdx - 1] = ib;

					if( ib.ArenaOffenseTeamIdx > 0 ) {
                        iLogin.Inst.ArrArenaOffenseChars[ib.ArenaOffenseTeamIdx - 1] = ib;
					}
					if( ib.ArenaDefenceTeamIdx > 0 ) {
                        iLogin.Inst.ArrArenaDefenceChars[ib.ArenaDefenceTeamIdx - 1] = ib;
					}
					if( ib.InfinityPvEBattleTeamIdx > 0 ) {
                        iLogin.Inst.ArrInfinityPvEChars[ib.InfinityPvEBattleTeamIdx - 1] = ib;
					}
                }
			    m_maingame.adjustment_character3d(_cinfo.CharID);
            }
			// Fired on any success, including when the dictionary is null, and closes the panel
			// through the team-out button.
			m_BtnTeamOut.SendMessage("onAnimActivityTriggerEvent");
		} else {
			OpenMessageBox(UIPopupPanel.GetErrorMsg(errCode));
		}
	}

    /// <summary>
    /// Same rebuild as UpdateCharPartyInfoCallBack, but it clears and reassigns PvP team indices
    /// and does not redraw team list slots.
    /// </summary>
    void UpdatePvPBattleTeamInfoCallback(CUpdatePvPBattleTeamInfoNotify notify)
    {
        bool result = notify.Result;
        int errCode = notify.ErrorCode;

        StopNetworkLoading();

        if (result)
        {
            int idx = 0;
            int slot = 0;
            if (notify.DicUpdateTeamInfo != null)
            {
                for (int i = 0; i < 3; ++i)
                {
                    iLogin.Inst.clearPvPCharacter(i);
                }

                foreach (KeyValuePair<short, EPARTY_INDEX> kv in notify.DicUpdateTeamInfo)
                {
                    slot = kv.Key;
                    idx = (int)kv.Value;

                    for (int i = 0; i < iLogin.Inst.ArrChars.Count; ++i)
                    {
                        iCharacterInfo ib = iLogin.Inst.ArrChars[i];
                        if (ib.Slot == slot)
                        {
                            ib.PvPBattleTeamIdx = idx;
                            iLogin.Inst.change_character_value(slot, ib);
                            break;
                        }
                    }
                }
                foreach (iCharacterInfo ib in iLogin.Inst.ArrChars)
                {
                    if (ib.PartyIdx > 0)
                        iLogin.Inst.ArrJoinChars[ib.PartyIdx - 1] = ib;
                    if (ib.PvPBattleTeamIdx > 0)
                        iLogin.Inst.ArrPvPChars[ib.PvPBattleTeamIdx - 1] = ib;
                    if (ib.ArenaOffenseTeamIdx > 0)
                    {
                        iLogin.Inst.ArrArenaOffenseChars[ib.ArenaOffenseTeamIdx - 1] = ib;
                    }
                    if (ib.ArenaDefenceTeamIdx > 0)
                    {
                        iLogin.Inst.ArrArenaDefenceChars[ib.ArenaDefenceTeamIdx - 1] = ib;
                    }
                    if (ib.InfinityPvEBattleTeamIdx > 0)
                    {
                        iLogin.Inst.ArrInfinityPvEChars[ib.InfinityPvEBattleTeamIdx - 1] = ib;
                    }
                }
            }
            // Unlike the party callback, the 3D adjustment and the closing trigger both run on
            // success even when the dictionary is null.
            m_maingame.adjustment_character3d(_cinfo.CharID);
            m_BtnVSTeamOut.SendMessage("onAnimActivityTriggerEvent");
        }
        else
        {
            OpenMessageBox(UIPopupPanel.GetErrorMsg(errCode));
        }
    }
}
