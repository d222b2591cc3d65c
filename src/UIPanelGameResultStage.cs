/*
 * Drives the end-of-stage result popup. start_gameresult fills the stage header and sends the
 * end-game report. The story or special server reply then rebuilds the shared reward list,
 * animates each joined character's experience bar and plays the panel animation. Animation events
 * stamp win or lose and reveal one reward per event until the list runs out, which sets
 * m_isEndExpUP so Update shows the Main, Next and Retry buttons. A button press first queues any
 * pending popups, which Update opens one at a time; when the queue empties, the remembered press
 * is replayed to leave the screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SytaLin;
using MuhanDefine;
using TnkAd;
using UnityEngine;

public class UIPanelGameResultStage : UIPopupPanel
{
	/// <summary>
	/// Reset on every result and raised when a clear lands on the stage number read from the
	/// NeedFacebookLoginStage extern value while Facebook is not logged in.
	/// </summary>
	public static bool _NeedFacebookLogin = false;
	/// <summary>
	/// Raised by CheckWindowProcessResult for a story loss in act index 2 at stage 4 or later while
	/// that act's stage 10 is uncleared.
	/// </summary>
	public static bool _NeedAdviceHardMode;

	public GameObject m_btnGoMain;
	public GameObject m_btnNextStage;
	public GameObject m_btnRetry;
	public GameObject m_particleWin;
	public GameObject m_msgWin;
	public GameObject m_msgLose;
	public UIPanelMissionReward m_panelMissionReward;
	public UIPanelStageClearMsgBox m_panelStageClearMsgBox;

	public UILabel 	m_strstoryDifficylt;
	public UISprite m_storyDifficyltColor;
	public UILabel 	m_labelStoryStageNum;
	public UILabel 	m_labelSpecialStageNum;
	public UILabel 	m_labelStageName;
	public UILabel 	m_labelAcquiredGold;
	public UILabel 	m_labelRequiredStaminaForRetry;

	public UICharacterInfo[] m_arrCharInfo;
	public UISlider[] m_arrSliderCharExp;
	public UILabel[] m_arrStrAcquiredExp;
	public GameObject[] m_objMaxLevelReached;
	public GameObject[] m_objLeveledUp;
	public GameObject[] m_spriteShadowBack;
	public GameObject[] m_arrObjRewardPosition;
	public GameObject[] m_arrParticleGameMoney;
	public GameObject[] m_arrParticleCharacter;
	public GameObject[] m_arrParticleEquipment;
	public GameObject[] m_arrSpriteRewardIconBack;
	public GameObject[] m_arrObjectCharGroup;
	public GameObject[] m_arrParticleGrowUp;
	public UIRewardContents m_objRewardGameMoney;
	public UIEquipSlot m_objRewardEliments;
	public UIPanelSkillStoneContent m_objRewardSkillStone;
	public UICharacterInfo m_objRewardChar;
	public UIEquipSlot m_objRewardEquip;
	public UILabel m_strNonRewardFound;
	public UILabel m_strTeamPower;

	/// <summary>
	/// Only its NickName is read here, for the friend support and thank-you messages.
	/// </summary>
	private MuhanDefine.iFriend m_fb = new iFriend();
	/// <summary>
	/// Popup queue built by CheckAppearPopup; update_resultPopup takes entries from the front, so
	/// popups appear in the order they were queued.
	/// </summary>
	private List<GamePopupType> m_arrPopup = new List<GamePopupType>();
	private int m_iCleartime;
	private bool m_bGameClear;
	private bool m_bLastStage = false;
	private int m_iAcquiredExp;
	private int m_iAcquiredGold;
	private int m_iAdditionalGoldProb = 0;
	private float m_oldUserExp;
	private int m_oldUserLev;
	private int m_ClearActIndex, m_ClearStageIndex;
	/// <summary>
	/// Button pressed while popups were pending: 1 Main, 2 Next stage, 3 Retry, 0 none.
	/// NextShowPopup replays it once the queue is empty.
	/// </summary>
	private int m_clickButtonType;
	private bool m_isLevelUp = false;
	/// <summary>
	/// Set by NextShowPopup and consumed in Update, so each popup opens on a frame after the
	/// previous one was closed.
	/// </summary>
	private bool m_nextPopup = false;
	/// <summary>
	/// A nonzero code makes Update open a message box with m_msgBoxMessgae on the next frame; 80
	/// marks the social-point messages on which an OK click advances the popup queue.
	/// </summary>
	private int m_msgBoxCode = 0;
	private string m_msgBoxMessgae = "";
	/// <summary>
	/// Set when the reward reveal passes the last entry; Update then shows the result buttons once
	/// and clears it.
	/// </summary>
	private bool m_isEndExpUP = false;
	/// <summary>
	/// Joined characters as they were when the panel was enabled; the level-up offer check compares
	/// against them.
	/// </summary>
	private iCharacterInfo[] m_prevChars = new iCharacterInfo[3];
	private GameRuns m_maingame;
	/// <summary>
	/// Per-slot level and experience from the end-game reply; updateCharExpGauge matches its
	/// entries by slot.
	/// </summary>
	private List<CCharLevelInfo> m_listCharLevelInfoStageEnded = new List<CCharLevelInfo>();
	/// <summary>
	/// Reward widgets created during the reveal; Clear detaches them from their particle parents.
	/// </summary>
	private List<GameObject> m_listInstantiatedObjected = new List<GameObject>();
	private List<int> m_listLevelupCharindex = new List<int>();
	private GameObject m_panelUserLevelUp;

	/// <summary>
	/// Set once a retry request is sent, so later presses cannot send a second start request.
	/// </summary>
	bool m_isStartBattle = false;
	/// <summary>
	/// True only when this clear is the stage's first; the hard mode notice needs it.
	/// </summary>
	bool m_isFirstStageClear = false;
	private int m_clearNPCCnt = 0, m_clearBossCnt = 0;
	/// <summary>
	/// Counts automatic resends of the end-game report; at most one resend is made.
	/// </summary>
	int m_resolveErrorCnt = 0;

	/// <summary>
	/// Takes the shared loading, message box and mission reward panels from the in-game UI, wires
	/// the three buttons and resets the visuals. Clear runs last, so no particles or rewards from
	/// an earlier result remain.
	/// </summary>
	void Awake()
	{
		OnAwake ();

		m_maingame = GameRuns.GetGameRuns ();

		m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
		m_panel_msgbox  = InGameSystem.Instance.m_InGameUI.GetMessageBox;
		m_panelMissionReward = InGameSystem.Instance.m_InGameUI.GetPanelMissionReward;

		Define.Instance.AddClickEventListener( m_btnGoMain, OnClickGoMain );
		Define.Instance.AddClickEventListener( m_btnNextStage, OnClickNextStage );
		Define.Instance.AddClickEventListener( m_btnRetry, OnClickRetryStage );

		// The win particle plays once per result; OnAnimationEvent starts it again on a win.
		m_particleWin.particleSystem.loop = false;
		m_particleWin.SetActive( false );
		m_msgLose.SetActive (false);
		m_msgWin.SetActive (false);
		
		// The click handlers disable these colliders to block repeat presses; a new panel starts
		// with them enabled again.
		m_btnGoMain.collider.enabled = true;
		m_btnNextStage.collider.enabled = true;
		m_btnRetry.collider.enabled = true;

		Clear ();
	}
	
	// Use this for initialization
	void Start () 
	{
		m_listCharLevelInfoStageEnded.Clear();

		// Hides every per-slot widget; SetCharacterInfo below shows them again only for occupied
		// slots. All six arrays need at least three entries.
		for( int i = 0; i < 3; ++i )
		{		
			m_arrCharInfo[i].gameObject.SetActive( false );
			m_objMaxLevelReached[i].SetActive( false );
			m_objLeveledUp[i].SetActive( false );
			m_spriteShadowBack[i].SetActive( false );
			m_arrStrAcquiredExp[i].gameObject.SetActive( false );
			m_arrSliderCharExp[i].gameObject.SetActive( false );
		}
		
		m_labelAcquiredGold.text = string.Empty;
		
		m_listInstantiatedObjected.Clear ();
		
		// Under the "#,###" format a cost of 0 shows as an empty string.
		m_labelRequiredStaminaForRetry.text = GameMain._DeductStaminaNum.ToString( "#,###" );
		
		SetCharacterInfo();

		// The bars start from the pre-stage experience, so updateCharExpGauge can animate upward
		// from there when the server reply arrives.
		setBeforeEndStageExpGauge();

		m_strTeamPower.text = iLogin.Inst.GetTeamPower(0).ToString();

		AdManager.Instance.ADMOB.ChangeBannerAttrib(Admob.BannerType.iPhoneiPad_320x50, Admob.BannerPosition.TopRight);
	}

	void OnEnable()
	{
		// This snapshot is taken before any level change from this result is written back into
		// ArrJoinChars.
		m_prevChars[0] = iLogin.Inst.ArrJoinChars[0];
		m_prevChars[1] = iLogin.Inst.ArrJoinChars[1];
		m_prevChars[2] = iLogin.Inst.ArrJoinChars[2];
	}

	void OnDisable()
	{
		Clear();
	}

	/// <summary>
	/// Resets the reward reveal. It detaches spawned reward widgets, hides the first ten slots of
	/// each reward particle array and every grow-up particle, and empties the shared StartGameInfo
	/// reward list so the next result starts with none. Each of the three reward particle arrays
	/// needs at least ten entries.
	/// </summary>
	private void Clear()
	{
		m_listCharLevelInfoStageEnded.Clear ();

		foreach( GameObject go in m_listInstantiatedObjected )
			go.transform.parent = null;
		
		for( int i = 0; i < 10; ++i )
		{		
			m_arrParticleEquipment[i].SetActive( false );
			m_arrParticleGameMoney[i].SetActive( false );
			m_arrParticleCharacter[i].SetActive( false );
		}

		for (int i = 0; i < m_arrParticleGrowUp.Length;++i) {
			m_arrParticleGrowUp[i].SetActive(false);
		}

		m_listInstantiatedObjected.Clear ();

		StartGameInfo.arrReserveRewardsInfo.Clear();
		// Stopping the panel animation means no further reward animation events fire after the
		// clear.
		this.animation.Stop(); 

        AdManager.Instance.ADMOB.HideBanner();
	}
	
	
	public override void DidEndedAppearAnim()
	{
    	
	}


	/// <summary>
	/// Called from the panel animation. Shows exactly one of the win and lose stamps and, on a win,
	/// plays the win particle again.
	/// </summary>
	void OnAnimationEvent()
	{
		m_msgLose.SetActive( m_bGameClear == false );
		m_msgWin.SetActive( m_bGameClear == true );
		
		if( m_bGameClear )		
		{
			m_msgWin.animation.Play();
			m_particleWin.SetActive( true );
			m_particleWin.particleSystem.Play();	
		}
		else
			m_msgLose.animation.Play();

		m_maingame.playAudioClip( "UI_Stamp.ogg" );
	}

	/// <summary>
	/// Clones source under parent at its local origin with unit scale.
	/// </summary>
	void CreateRewardParticle( GameObject source, Transform parent )
	{
		GameObject obj = Instantiate( source ) as GameObject;
		obj.SetActive( true );
		obj.transform.parent = parent;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = new Vector3( 1f, 1f, 1f );
	}

	/// <summary>
	/// Shows the reward at position ix of the shared reward list, by RewardType: 2 gold, 3
	/// character, 4 equipment, 5 skill stone, 6 awaken material. Each reward gets a clone of its
	/// widget, parented to the particle slot at ix so it appears at that slot. An index past the
	/// end of the list ends the reveal instead.
	/// </summary>
	void UpdateRewardResultItem( int ix )
	{
		if( ix < StartGameInfo.arrReserveRewardsInfo.Count )
		{
			iReserveRewardsInfo info = StartGameInfo.arrReserveRewardsInfo[ix];

			// On a clear of act 1010 stage 9 while its rating is at most 1, the character reward
			// with item 10672 is left out of the reveal.
			if(m_bGameClear && GameMain.m_selectAct == 1010 && GameMain.m_selectstage == 9 && iLogin.Inst.isClearStage(1010, 9) <= 1 && info.RewardType == 3 && info.ItemID == 10672 ) {
				return;
			}
			m_arrSpriteRewardIconBack[ix].SetActive(true);

			GameObject go = null;
			if( info.RewardType == 2 )//게임머니
			{
				go = ((UIRewardContents)Instantiate( m_objRewardGameMoney )).gameObject;
			}
			else if( info.RewardType == 3 )//캐릭터
			{
				go = ((UICharacterInfo)Instantiate( m_objRewardChar )).gameObject;
			}
			else if( info.RewardType == 4 )//장비
			{
				go = ((UIEquipSlot)Instantiate( m_objRewardEquip )).gameObject;
			}
			else if( info.RewardType == 5 )
			{
				go = ((UIPanelSkillStoneContent)Instantiate( m_objRewardSkillStone )).gameObject;
			}
			else if( info.RewardType == 6 )
			{
				go = ((UIEquipSlot)Instantiate( m_objRewardEliments )).gameObject;
			}

			m_listInstantiatedObjected.Add (go);
			
			if( go != null )
			{
				m_maingame.playAudioClip( "UI_Get_Reward.ogg" );

				// Types 5 and 6 reuse the equipment particle array, so they appear in the same
				// slots and effects as equipment.
				if( info.RewardType == 2 )
				{
					m_arrParticleGameMoney[ix].SetActive( true );
					m_arrParticleGameMoney[ix].particleSystem.Play();
					go.transform.parent = m_arrParticleGameMoney[ix].transform;
				}
				else if( info.RewardType == 3 )
				{
					m_arrParticleCharacter[ix].SetActive( true );
					m_arrParticleCharacter[ix].particleSystem.Play();
					go.transform.parent = m_arrParticleCharacter[ix].transform;
				}
				else if( info.RewardType == 4 )
				{
					m_arrParticleEquipment[ix].SetActive( true );
					m_arrParticleEquipment[ix].particleSystem.Play();
					go.transform.parent = m_arrParticleEquipment[ix].transform;
				}
				else if( info.RewardType == 5 )
				{
						m_arrParticleEquipment[ix].SetActive( true );
						m_arrParticleEquipment[ix].particleSystem.Play();
						go.transform.parent = m_arrParticleEquipment[ix].transform;
				}
				else if( info.RewardType == 6 )
				{
						m_arrParticleEquipment[ix].SetActive( true );
						m_arrParticleEquipment[ix].particleSystem.Play();
						go.transform.parent = m_arrParticleEquipment[ix].transform;
				}

				// Resetting the local transform after parenting puts the widget exactly on its
				// particle slot at unit scale.
				go.SetActive( true );
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = new Vector3( 1f, 1f, 1f );

				if( info.RewardType == 2 )
				{
					// For gold the label shows the amount gained, e.g. 300 shows as "300", while 0
					// would show empty.
					go.GetComponent<UIRewardContents>().m_strName.text = info.ItemCnt.ToString( "#,###" );
				}
				else if( info.RewardType == 3 )
				{
					iCharacterInfo cinfo;
					// For characters, ItemCnt holds the grade set by RefreshReserveRewardInfo.
					if( StaticData.Instance.CreateCharacter( info.ItemID, out cinfo,info.ItemCnt ) )
						go.SendMessage( "set_charinfo", cinfo, SendMessageOptions.DontRequireReceiver );
				}
				else if( info.RewardType == 4 )
				{
					iEquip einfo;
					if( StaticData.Instance.CreateEquipment( info.ItemID, out einfo ) )
						go.SendMessage( "initialize", einfo, SendMessageOptions.DontRequireReceiver );
				} else if( info.RewardType == 5 )
				{
						iSkillStoneItem sinfo;
						// The panel is initialized only if the skill stone ID exists in static
						// data.
						if( StaticData.Instance.GetSkillStoneItem.TryGetValue( info.ItemID, out sinfo ) )
								go.GetComponent<UIPanelSkillStoneContent>().initialize( info.ItemID );
				} else if( info.RewardType == 6 )
				{
						// For awaken materials the icon and name keys join the element type and
						// the grade held in ItemID, e.g. element 2 and grade 3 give
						// "IconStance23.png". The count label shows the amount gained.
						go.GetComponent<UIEquipSlot>().m_texIcon.mainTexture = Define.Instance.LoadTextureFromAssetBundle( String.Format("IconStance{0}{1}.png",info.ElementalType, info.ItemID) , "equipmentData.ab" );
						go.GetComponent<UIEquipSlot>().m_strName.text = Localization.instance.Get( String.Format("WakeElementName{0}{1}",info.ElementalType, info.ItemID));
						go.GetComponent<UIEquipSlot>().m_strCount.text = info.ItemCnt.ToString();


				}
			}
		}
		else
		{
			// Reaching the end of the list stops the animation so no more reward events fire, and
			// signals Update to show the buttons.
			this.animation.Stop(); 
			m_isEndExpUP = true;
		}
	}
	/// <summary>
	/// Animation event receiver. The event value gives the reward slot in hundreds, so 100 reveals
	/// slot 0 and 300 reveals slot 2; values below 100 give a negative index and are ignored.
	/// Waiting for the end of the frame runs the reveal after the animation callback returns.
	/// </summary>
	public IEnumerator onEventAnimation(int intValue)
	{
		yield return new WaitForEndOfFrame();

		int index = intValue / 100 - 1;
		
		if( index >= 0 )
			UpdateRewardResultItem( index );
 
	}

	/// <summary>
	/// Facebook reported the thank-you post as sent. The Facebook callbacks are cleared so they
	/// fire only once, and the server is asked to grant the social point;
	/// SendSocialPointToMeCallback handles its reply.
	/// </summary>
	void ThanksMsgSuccess()
	{
		if(Define.Instance.m_eSocialType == Define.SocialType.eFacebook){
			FacebookManager.Instance.sendSocialPointComplete = null;
			FacebookManager.Instance.sendSocialPointCancel = null;
			FacebookManager.Instance.sendSocialPointError = null;
		}
		WebClient.Instance.EventDelegate.OnSendSocialPointToMe = new MuhanServer_NotifyHandler.EventHandler_SendSocialPointToMe( SendSocialPointToMeCallback );
		
		NoneRequest request = new NoneRequest();
		WebClient.Instance.Command.SendSocialPointToMe( request );
	}

	/// <summary>
	/// Cancelled post: hides loading and, for Facebook, moves straight on to the next queued popup.
	/// </summary>
	void ThanksMsgCancel()
	{
		m_panel_loading.gameObject.SetActive( false );
		if(Define.Instance.m_eSocialType == Define.SocialType.eFacebook){
			FacebookManager.Instance.sendSocialPointComplete = null;
			FacebookManager.Instance.sendSocialPointCancel = null;
			FacebookManager.Instance.sendSocialPointError = null;
			
			m_msgBoxCode = 0;
			NextShowPopup();	
		}
	}
	
	/// <summary>
	/// Failed post: hides loading and, for Facebook, queues the error text as a code 80 message
	/// box. An OK click on it advances the popup queue through ReponseMessageBox.
	/// </summary>
	void ThanksMsgFailed( string status, string message )
	{
		m_panel_loading.gameObject.SetActive( false );

		if(Define.Instance.m_eSocialType == Define.SocialType.eFacebook){
			FacebookManager.Instance.sendSocialPointComplete = null;
			FacebookManager.Instance.sendSocialPointCancel = null;
			FacebookManager.Instance.sendSocialPointError = null;
			
			m_msgBoxCode = 80;
			m_msgBoxMessgae = message;	
		}
	}

	/// <summary>
	/// Advances the popup sequence. With popups left, it flags Update to open the next one and
	/// hides the banner on a clear with stage-end ads. With none left, it shows the banner again
	/// unless the result tutorial is running, and replays the press that started the sequence.
	/// </summary>
	public void NextShowPopup()
	{
		if( m_arrPopup.Count > 0 )
		{
			m_nextPopup = true;

            if (m_bGameClear && iLogin.Inst.IsCPM_StageEnd)
            {
                AdManager.Instance.ADMOB.HideBanner();
            }
		}
		else
		{
            if (m_bGameClear && iLogin.Inst.IsCPM_StageEnd && (UIPanelTutorialIngameResult.isRunning() == false))
            {
                AdManager.Instance.ADMOB.ShowBanner();	
            }


			// m_clickButtonType is still nonzero during this replay, so CheckAppearPopup returns
			// false at once and the handler goes on to leave the screen. It is reset only after
			// the handler returns.
			if( m_clickButtonType == 1 )
				OnClickGoMain( m_btnGoMain );
			else if( m_clickButtonType == 2 )
				OnClickNextStage( m_btnNextStage );
			else if( m_clickButtonType == 3 )
				OnClickRetryStage( m_btnRetry );

			m_clickButtonType = 0;
		}
	}

	/// <summary>
	/// Takes the front popup and opens it. The entry is removed before the tutorial check, so while
	/// the result tutorial runs the dequeued popup is dropped without being shown.
	/// </summary>
	void update_resultPopup()
	{
		m_nextPopup = false;
		GamePopupType popupType = m_arrPopup[0];
		m_arrPopup.RemoveAt( 0 );

		if(UIPanelTutorialIngameResult.isRunning())
			return;

		switch( popupType )
		{
		case GamePopupType.FriendSupport :
		{
			string sendMessage = Localization.instance.Get( "FriendSupport",  m_fb.NickName );
			
			// Friend support posts a thank-you to the supporting friend through Facebook, with all
			// three Facebook callbacks routed to the ThanksMsg handlers.
			if(Define.Instance.m_eSocialType == Define.SocialType.eFacebook)
			{
				FacebookManager.Instance.sendSocialPointComplete = (FacebookManager.delegateSendSocialPointComplete)ThanksMsgSuccess;
				FacebookManager.Instance.sendSocialPointCancel =  (FacebookManager.delegateSendSocialPointCancel) ThanksMsgCancel;
				FacebookManager.Instance.sendSocialPointError =  (FacebookManager.delegateSendSocialPointError)ThanksMsgFailed;

                string sendMessageTitle = Localization.instance.Get("FriendSupportTitle");
				FacebookManager.Instance.CallFBSocialPoint(StartGameInfo.FriendPID.ToString(), sendMessageTitle, sendMessage);
			}
		}
		break;
		case GamePopupType.MisstionReward :
		{
			// Shows the last entry of _ArrMissionComplete; if the list is empty, it advances
			// straight to the next popup.
			if( GameMain._ArrMissionComplete.Count > 0 )
			{
				int iIndex = GameMain._ArrMissionComplete[GameMain._ArrMissionComplete.Count-1];
				m_panelMissionReward.gameObject.SetActive(true);
				m_panelMissionReward.initializ(iIndex);
			}
			else
			{
				NextShowPopup();
			}
		}
			break;
		case GamePopupType.UserLevelUP :
        {
			LoadandPlayUserLevelUp();
        }
			break;

        case GamePopupType.NoticOpenHardMode :
		{
			// Fetched from the in-game UI the first time the notice is needed.
			if( null == m_panelStageClearMsgBox )
				m_panelStageClearMsgBox = InGameSystem.Instance.m_InGameUI.GetPanelStageClearMsgBox;
			m_panelStageClearMsgBox.gameObject.SetActive( true );
			m_maingame.playAudioClip("UI_MODEOPEN.ogg");
		}
        	break;
		case GamePopupType.OfferLevelUp :
		case GamePopupType.OfferMonth :
		case GamePopupType.OfferExpBoost :
		case GamePopupType.OfferAwakenMat1 :
		case GamePopupType.OfferSkillUp :
			{
				string[] arrPrefabName = new string[]{"PanelOffer01.prefab","PanelOffer02.prefab","PanelOffer03.prefab","PanelOffer04.prefab","PanelOffer05.prefab","PanelOffer06.prefab"};
				// The popup enum value minus 21 indexes the prefab names, so a value of 21 loads
				// the first one; the panel opens in front at z -500.
				GameObject obj = Define.Instance.LoadPrefabFromAssetBundle( arrPrefabName[(int)popupType-21],"commonData.ab");
				Define.Instance.CreateUIPanelPrefabs( m_maingame.m_parentAnchor.transform, obj, new Vector3(0,0,-500.0f) );
			}

		break;
		}
	}

	/// <summary>
	/// Per-frame driver of the result flow. A pending message box opens first and ends the frame,
	/// so popups and buttons wait one frame. After that, the next queued popup opens if one is
	/// flagged, and once the reveal has ended the buttons appear.
	/// </summary>
	void Update()
	{
		if( m_msgBoxCode > 0 )
		{
			m_panel_msgbox.m_hookingObject = this.gameObject;
			UIPanelMessageBox.OpenMessageBox( m_panel_msgbox, m_msgBoxMessgae, UIPanelMessageBox.MsgType.MB_OK, m_msgBoxCode );
			m_msgBoxCode = 0;
			return;
		}

		if( m_nextPopup )
			update_resultPopup();

		if( m_isEndExpUP )
		{
			m_isEndExpUP = false;
			
			m_btnGoMain.SetActive( true );
			// Next stage is offered only after a clear that is not the act's last stage.
			m_btnNextStage.SetActive( m_bGameClear && !m_bLastStage );
			m_btnRetry.SetActive( true );
			// Retry needs at least the stamina deducted per game; in special mode it also needs a
			// daily play left.
			Define.Instance.SetButtonEnable(m_btnRetry, iLogin.Inst.Stamina >= GameMain._DeductStaminaNum);
			if(UIPanelMainStage._EnterMode == EGAME_TYPE.eGameType_SpecialMode)
			{
				if( iLogin.Inst.DailySpecialStagePlayCount <= 0 )
					Define.Instance.SetButtonEnable(m_btnRetry, false); 
			}
		}
	}

	/// <summary>
	/// Creates the user level-up panel under the main UI anchor on first use and reactivates the
	/// same panel afterwards.
	/// </summary>
	void LoadandPlayUserLevelUp()
	{
		if(m_panelUserLevelUp == null)
		{
			if(m_panelUserLevelUp == null)
				m_panelUserLevelUp = InGameSystem.Instance.InstantiateMainPanelMember( "TestResources/Prefab/InGamePopup/PanelUserLevelUp",InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,new Vector3(0.0f,0.0f,-200.0f));
		}
		if(m_panelUserLevelUp.activeInHierarchy == false)
			m_panelUserLevelUp.SetActive(true);


	}

	/// <summary>
	/// Message box reply. An OK click advances the popup queue only for the code 80 social-point
	/// messages; any other click type always advances it.
	/// </summary>
	public override void ReponseMessageBox( int clickType )
	{
		if( clickType == 1 )
		{
			if( UIPanelMessageBox.m_attribute == 80 )
				NextShowPopup();
		}
		else
			NextShowPopup();
	}

	/// <summary>
	/// Builds the popup queue for a button press and starts it, returning true when popups will
	/// show so the caller stops. It returns false without queuing while a press is being replayed
	/// or the result tutorial runs. The queue order is: hard mode notice, one mission reward per
	/// completed mission, user level-up, then at most one offer.
	/// </summary>
	bool CheckAppearPopup( int lastClickButton )
	{
		if( m_clickButtonType > 0 )
			return false;

		if(UIPanelTutorialIngameResult.isRunning())
			return false;

		m_clickButtonType = lastClickButton;
		
		if( StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode )
		{
			int lastStageNum = StaticData.Instance.getLastStageID( GameMain.m_selectAct );		
			// Act number modulo 10, e.g. 1012 gives 2. The notice needs a value below 3 together
			// with a first clear of the act's last stage.
			int actnum = GameMain.m_selectAct % 10;

			if( m_isFirstStageClear && lastStageNum == GameMain.m_selectstage && actnum < 3 )
				m_arrPopup.Add( GamePopupType.NoticOpenHardMode );//하드모드가 나오는지 공지
		}

		for( int i = 0; i < GameMain._ArrMissionComplete.Count; ++i ) 
			m_arrPopup.Add( GamePopupType.MisstionReward );
		
		if( m_isLevelUp )//레벨업팝업
		{
			m_isLevelUp = false;
			m_arrPopup.Add( GamePopupType.UserLevelUP );
		}


		// Offers are checked in this priority order and only the first that qualifies is queued.
		// The level-up check compares against the snapshot taken in OnEnable.
		if( UIPanelOfferEvent.isOfferWindowLevelUp( m_prevChars ) )
		{
			m_arrPopup.Add( GamePopupType.OfferLevelUp );
		}
		else if(UIPanelOfferEvent.isOfferWindowExpBoost())
		{
			m_arrPopup.Add( GamePopupType.OfferExpBoost );
		}
		else if(UIPanelOfferEvent.isOfferWindowAwakenMat1())
		{
			m_arrPopup.Add( GamePopupType.OfferAwakenMat1 );
		}
		else if(UIPanelOfferEvent.isOfferWindowSkillUp())
		{
			m_arrPopup.Add( GamePopupType.OfferSkillUp );
		}
		
		// NextShowPopup sets m_nextPopup when the queue is not empty, and that flag becomes the
		// return value.
		if( m_arrPopup.Count > 0 )
			NextShowPopup();
		
		return m_nextPopup;
	}


	/// <summary>
	/// Reports clears of act 1010 stages 3, 5 and 10 as named TnkAd actions.
	/// </summary>
	private void ClearedStage()
    {
		if(GameMain.m_selectAct == 1010 && GameMain.m_selectstage == 3)
			TnkAd.Plugin.Instance.actionCompleted("clearstage_1_3");
		
		if(GameMain.m_selectAct == 1010 && GameMain.m_selectstage == 5)
			TnkAd.Plugin.Instance.actionCompleted("clearstage_1_5");
		
		if(GameMain.m_selectAct == 1010 && GameMain.m_selectstage == 10)
			TnkAd.Plugin.Instance.actionCompleted("clearstage_1_10");
		
    }

	/// <summary>
	/// Sends the end-game report for the current mode, registering the reply handler before
	/// sending. Clear time is cast to short and the NPC and boss counts to byte, so larger values
	/// wrap. Modes other than story and special send nothing.
	/// </summary>
	private void SendEndGameProtocall()
	{
		ESTAGE_CLEAR_TYPE stagetype = m_bGameClear ? ESTAGE_CLEAR_TYPE.eStageClearType_Clear : ESTAGE_CLEAR_TYPE.eStageClearType_Failed;

		if( m_bGameClear )
			m_maingame.playAudioClip( "IN_027.ogg" );

		if( UIPanelMainStage._EnterMode == EGAME_TYPE.eGameType_StoryMode )
		{
			WebClient.Instance.EventDelegate.OnEndGameForStoryMode = new MuhanServer_NotifyHandler.EventHandler_EndGameForStoryMode( EndGameForStoryCallBackFunction );
			
			CEndGameForStoryModeRequest request = new CEndGameForStoryModeRequest();			
			request.i32GameToken 	 = StartGameInfo.GameToken;			
			request.i32ActID 		 = GameMain.m_selectAct;
			request.i32StageID	 	 = GameMain.m_selectstage;
			request.eStageClearType  = stagetype;
			request.i16ClearTime	 = (short)m_iCleartime;
			request.u8ClearNPCCnt	 = (byte)m_clearNPCCnt;
			request.u8ClearBossCnt	 = (byte)m_clearBossCnt;

			WebClient.Instance.Command.EndGameForStoryMode( request );
		}
		else if( UIPanelMainStage._EnterMode == EGAME_TYPE.eGameType_SpecialMode)
		{
			WebClient.Instance.EventDelegate.OnEndGameForSpecialMode = new MuhanServer_NotifyHandler.EventHandler_EndGameForSpecialMode( EndGameForSpecialCallBackFunction );
			
			CEndGameForSpecialModeRequest request = new CEndGameForSpecialModeRequest();			
			request.i32GameToken 	 	= StartGameInfo.GameToken;			
			request.i32ActID 		 	= GameMain.m_selectAct;
			request.i32StageID	 	 	= GameMain.m_selectstage;
			request.eStageClearType  	= stagetype;
			request.i16ClearTime	 	= (short)m_iCleartime;
			request.u8ClearNPCCnt	 	= (byte)m_clearNPCCnt;
			request.u8ClearBossCnt	 	= (byte)m_clearBossCnt;
			
			WebClient.Instance.Command.EndGameForSpecialMode( request );
		}
	}

	/// <summary>
	/// Must run before the reply updates clear records, because a first clear is detected by
	/// isClearStage still returning ESR_NONE for this stage.
	/// </summary>
	private void SetClearStageEventAtFirst(bool isGameClear)
	{
		_NeedFacebookLogin = false;

		if( isGameClear )
		{
			GameMain._ClearLastActNo 	= GameMain.m_selectAct;
			GameMain._ClearLastStageNo 	= GameMain.m_selectstage;
		}		

		if( isGameClear )
		{
			if( iLogin.Inst.isClearStage(GameMain.m_selectAct, GameMain.m_selectstage) == (int)ESTAR_RATING.ESR_NONE )
			{
				m_isFirstStageClear = true;
				GameMain._ClearFirstLastActNo 	= GameMain.m_selectAct;
				GameMain._ClearFirstLastStageNo = GameMain.m_selectstage;
			}

			int NeedFacebookLoginStage = Define.Instance.ExternValue.GetInt32( "NeedFacebookLoginStage");
			// Raises the login flag for a clear whose stage equals the configured value, in an act
			// whose number ends in 0, while Facebook is not logged in.
			if (false == FB.IsLoggedIn && GameMain._ClearLastStageNo == NeedFacebookLoginStage && GameMain._ClearLastActNo % 10 == 0)
			{
				_NeedFacebookLogin = true;
			}		
		}
	}

	/// <summary>
	/// Entry point when a stage ends. Hides the result buttons until the reveal finishes, fills the
	/// stage header and gold label, and for story and special modes sends the end-game report; the
	/// reply handler drives the rest. The loading indicator started here is stopped by that
	/// handler.
	/// </summary>
	public void start_gameresult( int cleartime, bool isGameClear, bool isBossClear )
	{
		UIPanelGameResultFailed._NeedSupportGMFriend = false;
		CheckWindowProcessResult (true);
		m_btnGoMain.SetActive(false);	
		m_btnNextStage.SetActive(false);
		m_btnRetry.SetActive(false);

		SetClearStageEventAtFirst(isGameClear);

		// A negative NPC count is reported as 0.
		int 	npccnt 		= InGameSystem.Instance.NPCCount;
		if( npccnt < 0)
			npccnt = 0;

		m_iCleartime 	= cleartime;
		m_bGameClear 	= isGameClear;
		
		int lastStageNum = StaticData.Instance.getLastStageID( GameMain.m_selectAct ); 	
		m_bLastStage = (lastStageNum == GameMain.m_selectstage);
		
		if( m_bGameClear )
		{
			ClearedStage();
			if (false == UIPanelTutorialIngameResult.isRunning ())
			{
				if(iLogin.Inst.IsCPM_StageEnd)
					AdManager.Instance.ADMOB.ShowBanner();	
			}
		}

		StartNetworkLoading();

		bool bSpecial = StartGameInfo.GameType == EGAME_TYPE.eGameType_SpecialMode;
		if( !bSpecial )
		{			
			// The difficulty index is clamped to the three colors and keywords, so an index of 5
			// shows as the third, "Hell".
			Color[] arrColorDifficylt = { new Color(127f/255.0f, 208f/255.0f, 49f/255.0f),new Color(4f/255.0f, 128f/255.0f, 186f/255.0f),new Color(223f/255.0f, 50f/255.0f, 30f/255.0f) };	
			int iActIndex = Define.Instance.GetGameAct(GameMain.m_selectAct);
			int itempColorIndex = GameMain.m_selectDifficulty[iActIndex];
			
			itempColorIndex = Mathf.Clamp(itempColorIndex,0,arrColorDifficylt.Length-1);
			
			string[] arrColorKeyword={ "Normal", "Hard", "Hell" };
			m_storyDifficyltColor.color = arrColorDifficylt[itempColorIndex];
			m_strstoryDifficylt.text    = Localization.instance.Get( arrColorKeyword[ itempColorIndex ] );
		}
		
		m_labelSpecialStageNum.transform.parent.gameObject.SetActive( bSpecial );
		m_labelStoryStageNum.transform.parent.gameObject.SetActive( !bSpecial );

		int actNo 	 = GameMain.m_selectAct;
		int stageNo  = GameMain.m_selectstage;
		// Stages show by their last digit, with 0 shown as 10; e.g. 7 shows "07" and 20 shows
		// "10".
		int stageIdx = stageNo % 10;
		
		if( stageNo % 10 == 0 )
			stageIdx = 10;

		m_labelStoryStageNum.text 	 = stageIdx.ToString("D2");
		m_labelSpecialStageNum.text = stageIdx.ToString("D2");
		
		if( StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode )
		{
			iStageData stageInfo = StaticData.Instance.get_stageinfo( actNo, stageNo );
			m_labelStageName.text	  	 = Localization.instance.Get( stageInfo.DescKey );
		}
		else if( StartGameInfo.GameType == EGAME_TYPE.eGameType_SpecialMode )
		{
			iStageData info = new iStageData();
			StaticData.Instance.get_specialStageInfo( actNo, stageNo, ref info );
			m_labelStageName.text = Localization.instance.Get( info.DescKey );
		}

		m_strNonRewardFound.gameObject.SetActive( false );

		int clearState      = iLogin.Inst.isClearStage( actNo, stageNo );
		m_iAcquiredGold = StartGameInfo.RewardGold;
		int 	currentGoldRate = StartGameInfo.RewardGold;
		
		if( clearState >= 4 && clearState < 10 )
		{
			currentGoldRate += Mathf.RoundToInt( currentGoldRate * 0.03f );
		}
		else if( clearState >= 10 )
		{
			currentGoldRate += Mathf.RoundToInt( currentGoldRate * 0.05f );
		}			
		
		// Temporary gold label; the reply handler replaces it with the gold total from the reward
		// list.
		m_labelAcquiredGold.text = m_iAcquiredGold.ToString();

		// Relies on enum order: only game types whose value is at most the special mode's send an
		// end-game report.
		if( (int)StartGameInfo.GameType <= (int)EGAME_TYPE.eGameType_SpecialMode )
		{
			m_clearNPCCnt = npccnt;
			m_clearBossCnt = isBossClear ? 1 : 0;

			SendEndGameProtocall();
		}
	}

	/// <summary>
	/// Animates each joined character's experience bar from its pre-stage fill to the server
	/// result, then writes the new level and experience back into iLogin. On a level-up the bar
	/// runs to full, and the gain is totaled over every level passed. Otherwise the bar runs to the
	/// new fraction of the current level's requirement.
	/// </summary>
	IEnumerator updateCharExpGauge()
	{
		bool bLevelUp = false;

		for( int i = 0; i < iLogin.Inst.ArrJoinChars.Length; ++i )
		{
			bLevelUp = false;

			// Characters already at their grade's cap keep a full bar with the max marker and no
			// experience label.
			if( iLogin.Inst.ArrJoinChars[i].Lev >= CGameConfig.GetMaxCharLvl( (byte)iLogin.Inst.ArrJoinChars[i].Grade ) )
			{
				m_arrSliderCharExp[i].sliderValue = 1.0f;
				m_objMaxLevelReached[i].SetActive( true );
				m_arrStrAcquiredExp[i].gameObject.SetActive( false );
				continue;
			}

			if( iLogin.Inst.ArrJoinChars[i].CharID == 0 )
				continue;

			// Server entries are matched by slot; a joined character without an entry is left
			// unchanged.
			CCharLevelInfo info = m_listCharLevelInfoStageEnded.Find( delegate( CCharLevelInfo x ) { return x.i16Slot == iLogin.Inst.ArrJoinChars[i].Slot; } );
			
			if( info == null )
				continue;

			int expAfterEndStage = info.i32CharExp;
			int expCurrentLevelMax = CGameConfig.GetNecessaryCharExp( (byte)iLogin.Inst.ArrJoinChars[i].Grade, (byte)iLogin.Inst.ArrJoinChars[i].Lev );
			int MaxLevelCurrentGrade = CGameConfig.GetMaxCharLvl( (byte)iLogin.Inst.ArrJoinChars[i].Grade );
			bool bMaxLevel = MaxLevelCurrentGrade == info.u8CharLvl;

			float fLastValue = 0.0f;
			
			if( iLogin.Inst.ArrJoinChars[i].Lev < info.u8CharLvl )// 레벨업 체크 
			{
				fLastValue = 1.0f;
				bLevelUp = true;

				// Gain across several levels is the rest of the old level, plus every full level
				// in between, plus the server experience in the new level. E.g. from level 5 at 80
				// of 100, needing 150 at level 6, ending at level 7 with 30: 30 + 150 + (100 - 80)
				// = 200.
				int LevelDiff = info.u8CharLvl - iLogin.Inst.ArrJoinChars[i].Lev;
				int prevExp = iLogin.Inst.ArrJoinChars[i].Exp;

				if( LevelDiff == 1 )
				{
					// One level up: 80 of 100 before and 30 after gives 30 + 20 = 50 gained.
					expAfterEndStage += expCurrentLevelMax - prevExp;
				}
				else
				{	
					for (int iindex = LevelDiff - 1; iindex >= 0; --iindex)
					{	
						if (iindex == 0)
						{
							int LevelEXP = CGameConfig.GetNecessaryCharExp((byte)iLogin.Inst.ArrJoinChars[i].Grade, (byte)(iLogin.Inst.ArrJoinChars[i].Lev + iindex)); 
							expAfterEndStage += LevelEXP - prevExp;
							break;
						}
						else
						{
							int LevelEXP = CGameConfig.GetNecessaryCharExp((byte)iLogin.Inst.ArrJoinChars[i].Grade, (byte)(iLogin.Inst.ArrJoinChars[i].Lev + iindex)); 
							expAfterEndStage += LevelEXP;
						}
					}					
				}			
			}
			else 
			{
				// No level-up: the target is the new experience over this level's requirement,
				// e.g. 74 of 100 gives 0.74.
				fLastValue = (float)expAfterEndStage / (float)expCurrentLevelMax;

			}
			{
				// Moves the bar in equal steps, each one seventeenth of the gap between the target
				// and the held experience's fill, 0.02 s apart. E.g. from 0.4 to 0.74 each step is
				// 0.02, giving 17 steps. Held experience does not change inside the loop, so the
				// step size stays the same.
				while( m_arrSliderCharExp[i].sliderValue < fLastValue )
				{
					int currentEXP = iLogin.Inst.ArrJoinChars[i].Exp;
					float fAddValue = 0.0f;
					if (currentEXP == 0)
						fAddValue = fLastValue / 17.0f;
					else
						fAddValue = ((fLastValue - ((float)iLogin.Inst.ArrJoinChars[i].Exp / (float)expCurrentLevelMax)) / 17.0f);


					m_arrSliderCharExp[i].sliderValue += fAddValue;
					yield return new WaitForSeconds( 0.02f );
				}




				//레벨업 체크  
				if( bLevelUp )
				{
					// The level-up marker shows only if the new level is still below the cap. The
					// new level is written back only after the bar has finished.
					m_objLeveledUp[i].SetActive(info.u8CharLvl < MaxLevelCurrentGrade);
					m_arrParticleGrowUp[i].SetActive(true);
					m_arrSliderCharExp[i].sliderValue = 1.0f;
					m_spriteShadowBack[i].gameObject.SetActive( true );
					iLogin.Inst.ArrJoinChars[i].Lev =  info.u8CharLvl;	
				}						
				else
					m_spriteShadowBack[i].gameObject.SetActive( false );

				if( info.u8CharLvl >= MaxLevelCurrentGrade )
				{
					m_arrSliderCharExp[i].sliderValue = 1.0f;
					m_objMaxLevelReached[i].SetActive( true );
					m_spriteShadowBack[i].gameObject.SetActive( true );
				}


				// Without a level-up, the gain is server experience minus held experience, and it
				// is added to the held value. With a level-up, the total computed above is shown
				// and held experience becomes the server's value in the new level. A gain of 0
				// shows as "+EXP" under "#,###".
				int AcquiredEXP = 0;
				if(false == bLevelUp)
				{
					AcquiredEXP = expAfterEndStage - iLogin.Inst.ArrJoinChars[i].Exp;
					iLogin.Inst.ArrJoinChars[i].Exp += AcquiredEXP;
				}
				else
				{
					AcquiredEXP = expAfterEndStage;
					iLogin.Inst.ArrJoinChars[i].Exp = info.i32CharExp;
				}
				m_arrStrAcquiredExp[i].text = "+" + AcquiredEXP.ToString( "#,###" ) + "EXP";			
				m_arrStrAcquiredExp[i].gameObject.SetActive( info.u8CharLvl < MaxLevelCurrentGrade );
				
				if( bLevelUp )
				{
					// After a level-up, all slot cards refresh to show the new level.
					SetCharacterInfo();
				}				

				iCharacterInfo data = iLogin.Inst.ArrJoinChars[i];
				// The updated character is stored back by slot into both the character list and
				// the joined list.
				iLogin.Inst.change_character_value( data.Slot, data );
				iLogin.Inst.change_joincharacter_value( data.Slot, data );
			}			
		}

		// bLevelUp is reset at the start of every iteration, so here it reflects only the last
		// slot examined.
		if( bLevelUp )
			m_maingame.playAudioClip("IN_020.ogg");
	}

	// 게임전 조인 캐릭터의 경험치게이지를 세팅.
	void setBeforeEndStageExpGauge()
	{
		// Sets each bar to held experience over the current level's requirement; zero experience
		// gives 0 directly, which also avoids 0/0 when the requirement is 0. ArrJoinChars is
		// indexed by the slider count, so it needs at least that many entries.
		for( int i = 0; i < m_arrSliderCharExp.Length; ++i )
		{
			int maxExpToNextLevel = CGameConfig.GetNecessaryCharExp( (byte)iLogin.Inst.ArrJoinChars[i].Grade, (byte)iLogin.Inst.ArrJoinChars[i].Lev );
            m_arrSliderCharExp[i].sliderValue = iLogin.Inst.ArrJoinChars[i].Exp == 0 ? 0 : (float)iLogin.Inst.ArrJoinChars[i].Exp / (float)maxExpToNextLevel;
		}
	}

	void SetCharacterInfo()
	{
		//캐릭터 슬롯과 심볼 레벨 그레이드를 읽어 드는다.
		for( int i = 0; i < 3; ++i )
		{
			// A slot is shown only when a joined character with a nonzero CharID is there.
			if( i < iLogin.Inst.ArrJoinChars.Length && iLogin.Inst.ArrJoinChars[i].CharID != 0 )
			{
				m_arrObjectCharGroup[i].SetActive( true );
				
				m_arrCharInfo[i].set_charinfo( iLogin.Inst.ArrJoinChars[i] );
				m_arrCharInfo[i].gameObject.SetActive( true );
				m_arrSliderCharExp[i].gameObject.SetActive( true );
			}
			else
			{
				m_arrObjectCharGroup[i].SetActive( false );
			}
		}
	}

	/// <summary>
	/// Marks the reveal as ended, so Update shows the buttons, then yields one frame.
	/// </summary>
	IEnumerator ProcessCharEXP()
	{
		m_isEndExpUP = true;

		yield return null;
	}

	/// <summary>
	/// When the in-game result tutorial is running and past its first page, opens its panel in
	/// front and enters it if the panel came up active.
	/// </summary>
	void CreateIngameTutorial()
	{
		if(UIPanelTutorialIngameResult.isRunning())
		{
			UIPanelTutorialIngameResult.ResetPosition();
			
			int curPage = UIPanelTutorial.GetCurrentPage();

			if(curPage > 0)
			{
				UIPanel panel = Define.Instance.CreateUIPanelPrefabs( m_maingame.m_parentAnchor.transform, "TestResources/Prefab/Tutorials/PanelTutorialIngameResult", new Vector3(0.0f,0.0f,-500.0f) );
				if(panel.gameObject.activeSelf)
				{
					UIPanelTutorialIngameResult tutorials = panel.GetComponent<UIPanelTutorialIngameResult>();
					tutorials.EnterPanel();
				}
			}
		}
	}


	/// <summary>
	/// Rebuilds the shared reward list from the server reward info in the order gold, characters,
	/// equipment, awaken materials, skill stones; the reveal shows them in that order. Gold and
	/// awaken counts are differences from the values iLogin still holds, so this must run before
	/// those values are updated.
	/// </summary>
	private void RefreshReserveRewardInfo( CProvideRewardsInfo listRewardInfo )
	{
		StartGameInfo.arrReserveRewardsInfo.Clear();
		// A remaining gold of -1 means no gold entry. Otherwise the gain is the server's remaining
		// gold minus the held gold, e.g. 1500 - 1200 = 300.
		if( listRewardInfo.i32RemainGold > -1 )
		{
			iReserveRewardsInfo info = new iReserveRewardsInfo();
			info.RewardType = 2;
			info.ItemCnt = listRewardInfo.i32RemainGold - iLogin.Inst.GameMoney;
			StartGameInfo.arrReserveRewardsInfo.Add( info );
		}

		if( listRewardInfo.listRewardCharInfo.Count > 0 )
		{
			for( int i = 0; i < listRewardInfo.listRewardCharInfo.Count; ++i )
			{	
				iReserveRewardsInfo info = new iReserveRewardsInfo();
				info.RewardType = 3;
			    info.ItemID = listRewardInfo.listRewardCharInfo[i].i32CharID;
				info.ItemCnt = listRewardInfo.listRewardCharInfo[i].u8CurGrade;
				StartGameInfo.arrReserveRewardsInfo.Add( info );
			}
		}

		if( listRewardInfo.listRewardEquipInfo.Count > 0 )
		{
			for( int j = 0; j < listRewardInfo.listRewardEquipInfo.Count; ++j )
			{
				iReserveRewardsInfo info = new iReserveRewardsInfo();			
				info.RewardType = 4;
				info.ItemID = listRewardInfo.listRewardEquipInfo[j].i32EquipID;
				StartGameInfo.arrReserveRewardsInfo.Add( info );
			}
		}
		
		
		if(listRewardInfo.listRewardAwakeMaterialInfo.Count > 0)
		{
			for(int k = 0; k <  listRewardInfo.listRewardAwakeMaterialInfo.Count; ++k)
			{
				iReserveRewardsInfo info = new iReserveRewardsInfo();	
				info.RewardType = 6;
				info.ElementalType  = (int)listRewardInfo.listRewardAwakeMaterialInfo[k].eElementalType;

				info.ItemID  = listRewardInfo.listRewardAwakeMaterialInfo[k].u8Grade;	
				int countCheck =  listRewardInfo.listRewardAwakeMaterialInfo[k].i16Cnt;
				info.ItemCnt =  countCheck;
				// The awaken count is the server total minus the held count of the same element
				// and grade, e.g. 7 - 5 = 2. With none held, the full server count is kept.
				foreach(iAwakenMaterial awakeMat in iLogin.Inst.ArrAwakenMaterials)
				{
					if(awakeMat.ElementType == info.ElementalType && awakeMat.Grade == info.ItemID)
					{
						info.ItemCnt =(short)(countCheck - awakeMat.Count);	
					}
				}
				StartGameInfo.arrReserveRewardsInfo.Add( info );
			}
		}
		

        if (listRewardInfo.listRewardSkillStoneInfo.Count > 0)
        {
            for (int j = 0; j < listRewardInfo.listRewardSkillStoneInfo.Count; ++j)
            {
                iReserveRewardsInfo info = new iReserveRewardsInfo();
                info.RewardType = 5;
                info.ItemID = listRewardInfo.listRewardSkillStoneInfo[j].i32SkillStoneID;
                StartGameInfo.arrReserveRewardsInfo.Add(info);
            }
        }
	}

	/// <summary>
	/// The server granted the social point. Stores the remaining points and queues a code 80
	/// confirmation naming the friend; an OK click on it advances the popup queue.
	/// </summary>
	private void SendSocialPointToMeCallback( CSendSocialPointToMeNotify notify )
	{
		m_panel_loading.gameObject.SetActive( false ); 

		iLogin.Inst.SocialPoint = notify.i32RemainSocialPoint;

		m_msgBoxCode = 80;
		m_msgBoxMessgae = Localization.instance.Get( "SendMessageOK", m_fb.NickName ); 
	}

	/// <summary>
	/// Story-mode end reply. The reward list is built before GameMain.EndGameForStoryModeCallback,
	/// so gold and material gains are differences from pre-reply values. On success it records the
	/// clear, starts the experience bars, flags the user level-up popup on a level change, shows
	/// the gold total and plays the panel animation that drives the reveal.
	/// </summary>
	private void EndGameForStoryCallBackFunction( CEndGameForStoryModeNotify notify )
	{
        int result = notify.ErrorCode;

        m_oldUserLev = iLogin.Inst.UserLevel;
        m_oldUserExp = iLogin.Inst.UserExp;
		int oldGameMoney = iLogin.Inst.GameMoney;


		RefreshReserveRewardInfo( notify.cRewardInfo );

		// Counts a battle toward the interstitial in ShowAdMobInstitial for non-VIP players with
		// full ads enabled.
		if( iLogin.Inst.IsNotVIP && iLogin.Inst.IsCPM_Full && notify.Result )
		{
			iLogin.Inst.nBattleCount++;
		}
		
		bool success = GameMain.EndGameForStoryModeCallback( notify );

		if( success )
		{
			if( m_bGameClear )
			{
				// The clear record uses an NPC count of 0 and the three joined characters.
				iLogin.Inst.add_clearstageinfo( GameMain.m_selectAct,
												GameMain.m_selectstage,
												m_iCleartime,
												0, //npc cnt 0 - no bonus
												iLogin.Inst.ArrJoinChars[0].CharID,
												iLogin.Inst.ArrJoinChars[1].CharID,
												iLogin.Inst.ArrJoinChars[2].CharID );
			}

			//레벨업 리스트
			m_listLevelupCharindex.Clear();

            //캐릭터 경험치 정보얻기
			if( notify.cRewardInfo.listCharLevelInfo.Count > 0 )
			{
				m_listCharLevelInfoStageEnded.Clear();
				// The field now refers to the reply's own list, so clearing the field also empties
				// that list.
				m_listCharLevelInfoStageEnded = notify.cRewardInfo.listCharLevelInfo;

				StartCoroutine( updateCharExpGauge() );
			}
			
			// Any change of user level, up or down, flags the level-up popup and takes the level
			// and experience ratio from the reply.
			if( m_oldUserLev != notify.cRewardInfo.cPlayerLevelInfo.u8Lvl )
			{
				m_isLevelUp = true;

				iLogin.Inst.UserExp = notify.cRewardInfo.cPlayerLevelInfo.u8ExpRatio;
				iLogin.Inst.UserLevel = notify.cRewardInfo.cPlayerLevelInfo.u8Lvl;
			}

			int gold = 0;
			// Sums the gold entries; a total of 0 leaves the label empty under "#,###".
			for (int i = 0; i < StartGameInfo.arrReserveRewardsInfo.Count; ++i)
			{
				if (i < StartGameInfo.arrReserveRewardsInfo.Count)
				{
					iReserveRewardsInfo info = StartGameInfo.arrReserveRewardsInfo[i];
					if( info.RewardType == 2 )
					{
						gold += info.ItemCnt;
					}
				}
			}
			int currentGoldRate = gold;
			m_labelAcquiredGold.text = currentGoldRate.ToString( "#,###" );

			this.animation.Play();
			CreateIngameTutorial();
		}
        else if (result == 19 || result == 20 || result == 122 || result == 154)
        {
		    OpenMessageBox(GetErrorMsg( result ), UIPanelMessageBox.MsgType.MB_OK , 0);
        }
        else
		{		
			// A failed reply with error code 0 triggers one automatic resend. Returning here keeps
			// the loading indicator up while the resend is pending. A second failure shows an
			// error box with code 2000, hooked to the main game object.
			if (result == 0 && m_resolveErrorCnt == 0)
			{
				m_resolveErrorCnt++;
				SendEndGameProtocall();
				return;
			}

			OpenMessageBox( GetErrorMsg( result ), UIPanelMessageBox.MsgType.MB_OK, 2000, m_maingame.gameObject);
		}

		StopNetworkLoading();
	}

	/// <summary>
	/// Special-mode end reply. Works like the story handler, except that the gold label is set
	/// before the clear record and no result tutorial is opened.
	/// </summary>
	private void EndGameForSpecialCallBackFunction( CEndGameForSpecialModeNotify notify )
	{
        int result = notify.ErrorCode;

        m_oldUserLev = iLogin.Inst.UserLevel;
        m_oldUserExp = iLogin.Inst.UserExp;

		if(iLogin.Inst.IsNotVIP && iLogin.Inst.IsCPM_Full &&  notify.Result){
			iLogin.Inst.nBattleCount++;
		}

		RefreshReserveRewardInfo( notify.cRewardInfo );
		int oldGameMoney = iLogin.Inst.GameMoney;

		bool success = GameMain.EndGameForSpecialModeCallback( notify );
		if ( success )
		{
			//레벨업 리스트
			m_listLevelupCharindex.Clear();

			int gold = 0;
			for (int i = 0; i < StartGameInfo.arrReserveRewardsInfo.Count; ++i)
			{
				if (i < StartGameInfo.arrReserveRewardsInfo.Count)
				{
					iReserveRewardsInfo info = StartGameInfo.arrReserveRewardsInfo[i];
					if( info.RewardType == 2 )
					{
						gold += info.ItemCnt;
					}
				}
			}
			int currentGoldRate = gold;
			m_labelAcquiredGold.text = currentGoldRate.ToString( "#,###" );

			if(m_bGameClear)
			{
				iLogin.Inst.add_clearstageinfo( GameMain.m_selectAct,
												GameMain.m_selectstage,
												m_iCleartime,
												0, //npc cnt 0 - no bonus
												iLogin.Inst.ArrJoinChars[0].CharID,
												iLogin.Inst.ArrJoinChars[1].CharID,
												iLogin.Inst.ArrJoinChars[2].CharID );
			}

            //캐릭터 경험치 정보얻기
			if( notify.cRewardInfo.listCharLevelInfo.Count > 0 )
			{
				m_listCharLevelInfoStageEnded.Clear();
				m_listCharLevelInfoStageEnded = notify.cRewardInfo.listCharLevelInfo;

				StartCoroutine( updateCharExpGauge() );
			}
			
			if( m_oldUserLev != notify.cRewardInfo.cPlayerLevelInfo.u8Lvl )
			{
				m_isLevelUp = true;
				iLogin.Inst.UserExp = notify.cRewardInfo.cPlayerLevelInfo.u8ExpRatio;
				iLogin.Inst.UserLevel = notify.cRewardInfo.cPlayerLevelInfo.u8Lvl;
			}

			this.animation.Play();
		}else if (result == 19 || result == 20 || result == 122 || result == 154)
		{
			OpenMessageBox(GetErrorMsg( result ), UIPanelMessageBox.MsgType.MB_OK, 0);
		}
		else
		{
			if (result == 0 && m_resolveErrorCnt == 0)
			{
				m_resolveErrorCnt++;
				SendEndGameProtocall();
				return;
			}
			OpenMessageBox( GetErrorMsg( result ), UIPanelMessageBox.MsgType.MB_OK, 2000, m_maingame.gameObject );
		}

		StopNetworkLoading();
	}

	/// <summary>
	/// Retry reply: loads the in-game scene on success, otherwise shows the error with code 2000.
	/// </summary>
	private void StartGameForStoryModeCallback( CStartGameForStoryModeNotify notify )
	{
		StopNetworkLoading();
	
		bool success = GameMain.StartGameForStoryModeCallback( notify.Result, ref notify );
		
		if( success )
		{
			GameMain.BeginLoadingScene( "Ingame" );
        }
        else 
			OpenMessageBox( GetErrorMsg( notify.ErrorCode ), UIPanelMessageBox.MsgType.MB_OK, 2000, m_maingame.gameObject );
	}

	private void StartGameForSpecialModeCallback( CStartGameForSpecialModeNotify notify )
	{
		StopNetworkLoading();
	
		bool success = GameMain.StartGameForSpecialModeCallback( notify.Result, ref notify );
		
		if( success )
			GameMain.BeginLoadingScene( "Ingame" );
		else
			OpenMessageBox( GetErrorMsg( notify.ErrorCode ), UIPanelMessageBox.MsgType.MB_OK, 2000, m_maingame.gameObject);
	}

	/// <summary>
	/// Shows an interstitial to non-VIP players with full ads at user level 3 or above once at
	/// least five battles are counted, then resets the count. Nothing is shown while the result
	/// tutorial runs.
	/// </summary>
	void ShowAdMobInstitial()
	{
		if (true == UIPanelTutorialIngameResult.isRunning ())
		{
			return;
		}

		if(iLogin.Inst.IsNotVIP && iLogin.Inst.IsCPM_Full && iLogin.Inst.UserLevel >= 3 && iLogin.Inst.nBattleCount >= 5){
			iLogin.Inst.nBattleCount = 0;
			AdManager.Instance.ADMOB.ShowInstitial();
		}
	}

	/// <summary>
	/// All three buttons lose their colliders first, so a second press cannot run during popups or
	/// loading. They stay disabled; when the popups end, NextShowPopup calls this handler again
	/// directly.
	/// </summary>
	public void OnClickGoMain( GameObject GO )
	{
		m_btnGoMain.collider.enabled = false;
		m_btnNextStage.collider.enabled = false;
		m_btnRetry.collider.enabled = false;

		AudioManager.Instance.StopAudioClip(InGameSystem.Instance.m_InGameUI.ResultBGM);

		// The act index and stage are captured here, before any stage advance.
		m_ClearActIndex = Define.Instance.GetGameAct(GameMain.m_selectAct);
		m_ClearStageIndex = GameMain.m_selectstage;

		// Queued popups hold back the exit; this handler runs again once they end.
		if( m_arrPopup.Count > 0 || CheckAppearPopup( 1 ) )
			return;
		
		ShowAdMobInstitial();
		
		// Enter state 0 returns to the main scene.
		onGoToLobby(0); 
	}

	public void OnClickNextStage( GameObject GO )
	{
		m_btnGoMain.collider.enabled = false;
		m_btnNextStage.collider.enabled = false;
		m_btnRetry.collider.enabled = false;

		AudioManager.Instance.StopAudioClip(InGameSystem.Instance.m_InGameUI.ResultBGM);
		
		m_ClearActIndex = Define.Instance.GetGameAct(GameMain.m_selectAct);
		m_ClearStageIndex = GameMain.m_selectstage;
		
		if( m_arrPopup.Count > 0 || CheckAppearPopup( 2 ) )
			return;

		// Finds the current stage in static data and selects the entry after it if that entry
		// belongs to the same act; otherwise the stage stays unchanged. The result depends on the
		// enumeration order of the stage collections.
		bool search = false;
		if( StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode )
		{
			foreach( KeyValuePair<int, iStageData> data in StaticData.Instance.GetStageData )
			{
				if( !search )
				{
					if( data.Value.ActID == GameMain.m_selectAct )
					{
						if( data.Value.StageID == GameMain.m_selectstage )
						{
							search = true;
						}
					}
				}
				else
				{
					if( data.Value.ActID == GameMain.m_selectAct )
						GameMain.m_selectstage = data.Value.StageID;
					break;
				}
			}
		}
		else if( StartGameInfo.GameType == EGAME_TYPE.eGameType_SpecialMode )
		{
			foreach( iStageData info in StaticData.Instance.GetSpecialStage )
			{		
				if( !search )
				{
					if( info.ActID == GameMain.m_selectAct && info.StageID == GameMain.m_selectstage )
						search = true;
				}
				else
				{
					if( info.ActID == GameMain.m_selectAct )
						GameMain.m_selectstage = info.StageID;
					break;
				}
			}		
		}
		
		ShowAdMobInstitial();
		
		// State 1 returns to the main scene with the advanced stage selected.
		onGoToLobby(1);
	}

	public void OnClickRetryStage( GameObject GO )
	{
		m_btnGoMain.collider.enabled = false;
		m_btnNextStage.collider.enabled = false;
		m_btnRetry.collider.enabled = false;

		AudioManager.Instance.StopAudioClip(InGameSystem.Instance.m_InGameUI.ResultBGM);
		
		m_ClearActIndex = Define.Instance.GetGameAct(GameMain.m_selectAct);
		m_ClearStageIndex = GameMain.m_selectstage;
		
		if( m_arrPopup.Count > 0 || CheckAppearPopup( 3 ) )
			return;
		
		ShowAdMobInstitial();
		
		// State 4 starts the same stage again through the server.
		onGoToLobby(4);
	}

	/// <summary>
	/// Leaves the result screen. Stores the enter state for the main scene and records battle time,
	/// then either sends a new start request for state 4 or loads the main scene.
	/// </summary>
	void onGoToLobby(int enterMainState)
	{
		if( m_isStartBattle )
			return;
		
		m_maingame.playAudioClip( "UI_Button.ogg" );
		GameMain._MainEnterState = enterMainState;

		UIMainGameTimer.Instance.calc_finishbattle_time();
		
		bool bCutScene = false;
		if( StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode )
		{
			//메인 1-10, 1-7 엔딩컷씬
			//메인 2-7 엔딩컷씬
			switch( m_ClearActIndex )
			{
			case 1://1-7, 1-10
				if( m_ClearStageIndex == 7 || m_ClearStageIndex == 10 )
					bCutScene = true;
				break;
			case 2://2-7
				if( m_ClearStageIndex == 7 )
					bCutScene = true;
				break;
			}
		}

		bCutScene = false;

		if(bCutScene)
		{		
			// The cut-scene key joins the act index and stage, e.g. act 1 stage 10 gives
			// PanelCutSceneEnd110; the PlayerPrefs flag limits each cut scene to one showing.
			UIPanelCutScene._strCutSceneName = "PanelCutSceneEnd" + m_ClearActIndex + m_ClearStageIndex;
			int cutSceneCountKey = PlayerPrefs.GetInt(UIPanelCutScene._strCutSceneName, 0 );

			if(cutSceneCountKey == 0)
			{
				PlayerPrefs.SetInt( UIPanelCutScene._strCutSceneName, 1 );
				Define.Instance.LoadSceneLevel( "CutScene" );
				return;
			}
		}

		// The reply handler is registered before each start request is sent, and m_isStartBattle
		// blocks a second request.
		if (enterMainState == 4)
		{
			StartNetworkLoading();
			m_isStartBattle = true;
			if( StartGameInfo.GameType == EGAME_TYPE.eGameType_SpecialMode )
			{
				WebClient.Instance.EventDelegate.OnStartGameForSpecialMode = new MuhanServer_NotifyHandler.EventHandler_StartGameForSpecialMode( StartGameForSpecialModeCallback );
				
				CStartGameForSpecialModeRequest request = new CStartGameForSpecialModeRequest();
				
				request.i32ActID   = GameMain.m_selectAct;
				request.i32StageID = GameMain.m_selectstage;
				
				WebClient.Instance.Command.StartGameForSpecialMode( request );
			}
			else
			{
				WebClient.Instance.EventDelegate.OnStartGameForStoryMode = new MuhanServer_NotifyHandler.EventHandler_StartGameForStoryMode( StartGameForStoryModeCallback );
				
				CStartGameForStoryModeRequest request = new CStartGameForStoryModeRequest();
				
				request.i32ActID   = GameMain.m_selectAct;
				request.i32StageID = GameMain.m_selectstage;
				
				WebClient.Instance.Command.StartGameForStoryMode( request );
			}
		}
		else
			GameMain.BeginLoadingScene( "Main" );
	}
	
	/// <summary>
	/// Splits the act number into its last digit and act index, e.g. 1020 gives 0 and 2. In story
	/// mode with last digit 0, it raises _NeedAdviceHardMode on a loss in act index 2 from stage 4
	/// on. That also needs stage 10 uncleared and a non-positive time delta from the stored
	/// PlayerPrefs value.
	/// </summary>
	public static void CheckWindowProcessResult(bool isWin)
	{
		int selActIndex = GameMain.m_selectAct % 10;
		int actIndex = (GameMain.m_selectAct - selActIndex) % 1000 / 10;
		int stageIndex = GameMain.m_selectstage;
		
		if( selActIndex == 0 && StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode )
		{
			// With no stored value, the current time is used as the default.
			long savedTimeBianry = long.Parse(PlayerPrefs.GetString(iLogin.Inst.GetPrefsName("isAdviceHardMode"), DateTime.Now.ToBinary().ToString()));
			TimeSpan deltaTime = Utility.DeltaTime( Utility.CurrentNowTimeBinary(), savedTimeBianry );
			
			if (actIndex == 2 && stageIndex >= 4 && iLogin.Inst.isClearStage(GameMain.m_selectAct, 10) == 0 && !isWin && deltaTime.TotalSeconds <= 0)
			{
				_NeedAdviceHardMode =true;
				
				// After the flag is raised, the stored time moves 9999 days ahead, so later checks
				// compare against a time far in the future.
				PlayerPrefs.SetString (iLogin.Inst.GetPrefsName("isAdviceHardMode"), DateTime.Now.AddDays (9999).ToBinary ().ToString ());
			}
		}
	}

}
