/*
 * Shows the reward for one mission and, once the player confirms, asks the server to grant it.
 * EnterPanel takes the mission id left in the static _EnterMissionIdnr and passes it to initializ.
 * initializ hides every reward and mission-type widget, then shows only the ones that match that
 * mission's static data. The reward button or the escape key sends a reward request, and the reply
 * arrives in onRewardMissionEventHandler. That handler updates local mission state, moves the
 * in-game result popups on when in the Ingame scene, and hides the panel. Scene checks on "Ingame"
 * versus "Main" decide whether GameRuns or GameMain supplies message boxes, sound, posting and
 * login.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;

public class UIPanelMissionReward : UIPopupPanel
{
    /// <summary>
    /// Image file name passed with every Twitter boast post from this panel.
    /// </summary>
    const string strBoastFileName = "Mission.jpg";

    /// <summary>
    /// Handoff slot that other code sets before the panel is entered. EnterPanel consumes it and
    /// resets it to 0, so a later entry without a new id leaves the widgets as the last initializ
    /// call set them.
    /// </summary>
    public static int _EnterMissionIdnr = 0;
    public GameObject m_BtnGetReward;

    public UILabel m_strMissionTitle;
    public UILabel m_strMissinDesc;

    public UIGrid m_contentsGrid;

    private GameMain m_maingame;

    public bool m_isEnteredFromMissionList;

    public GameObject[] m_objRewards;
    public GameObject[] m_objMissionType;

    public UILabel m_labelCashReward;
    public UILabel m_labelCharName;
    public UISprite m_spriteCharGrade;
    public UITexture m_texCharPortrait;
    public UILabel m_labelCharCouponName;
    public UILabel m_labelItemCouponName;
    public UISprite m_spriteGachaItem;
    public UILabel m_labelGold;
    public UILabel m_labelItemName;
    public UISprite m_spriteItemGrade;
    public UITexture m_texItemIcon;
    public UILabel m_labelSocialPoint;
    public UILabel m_labelStamina;

    /// <summary>
    /// Mission whose reward is requested. While it is 0, onClickGetReward sends nothing.
    /// </summary>
    private int m_iMissionID;

    public GameObject m_objRewardParticle;
    public GameObject m_btnFacebook;
    public GameObject m_btnTwitter;
    public UILabel m_strTwitterPostReward;
    public UILabel m_strFacebookPostReward;

    /// <summary>
    /// Filled in OnEnable from external config. It is compared with
    /// iLogin.Inst.iDailyMissionCompleteCnt both to decide whether the boast buttons appear and to
    /// refuse a post when the count has reached it.
    /// </summary>
    private int m_nMaxRewardMissionCnt;

    #region Function

    void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();

        // The same panel runs in both scenes, so the message box and loading panels come from
        // GameRuns in game and from GameMain elsewhere.
        if (Define._currentScene == "Ingame")
        {
            m_panel_msgbox = GameRuns.GetGameRuns().m_panel_msgbox;
            m_panel_loading = GameRuns.GetGameRuns().m_panel_loading;
        }
        else
        {
            m_panel_msgbox = GameMain.GetGameMain().m_panel_msgbox;
            m_panel_loading = GameMain.GetGameMain().m_panel_loading;
        }

        //
        // 보상받기 버튼
        //
        Define.Instance.AddClickEventListener(m_BtnGetReward, onClickGetReward);
        //
        // 페이스북 포스팅
        //
        Define.Instance.AddClickEventListener(m_btnFacebook, onClickPostFaceBook);
        //
        // 트윗하기
        //
        Define.Instance.AddClickEventListener(m_btnTwitter, onClickPostTwitter);
    }

    void Start()
    {
        playSoundClip( "UI_CompletePopUp.ogg" );

		if( Define._currentScene == "Ingame" ) 
			playSoundClip("UI_Reward.ogg");
    }

    void OnEnable()
    {
        //
        // 버튼재생성
        //
        if (m_BtnGetReward != null)
        {
            // onClickGetReward disables this collider to block repeat taps, so re-enabling it here
            // makes a reopened panel clickable again.
            m_BtnGetReward.collider.enabled = true;
        }

        //
        // 보스트 보상 최대 미션갯수~
        //
        m_nMaxRewardMissionCnt = Define.Instance.ExternValue.GetInt32("MaxRewardMissionCnt");
        
        // Boasting needs the config switch, the _isSocialBoast flag, and a daily count still under
        // the limit. For example, with a limit of 3 and a count of 3 both buttons are hidden.
        if (Define.Instance.ExternValue.GetBoolean("EnableBoastFunction") && Define._isSocialBoast && 
			iLogin.Inst.iDailyMissionCompleteCnt < m_nMaxRewardMissionCnt)
        {
            m_btnFacebook.SetActive(true);
            m_btnTwitter.SetActive(true);
            // The reward amounts shown next to the buttons are raw config strings, shown as given.
            m_strFacebookPostReward.text = Define.Instance.ExternValue.Get("FacebookBoastGold");
            m_strTwitterPostReward.text = Define.Instance.ExternValue.Get("TwitterBoastGold");
        }
        else
        {
            m_btnFacebook.SetActive(false);
            m_btnTwitter.SetActive(false);
        }
    }

    void OnDisable()
    {
        // Hiding the panel in the lobby brings the lobby windows back. In the Main scene the
        // reward handler also calls ShowLobbyWindowProcess just before it deactivates this object.
        if (Define._currentScene == "Main")
        {
            GameMain.GetGameMain().ShowLobbyWindowProcess();
        }
    }

    /// <summary>
    /// Appear 애니메이션이 끝났을때
    /// </summary>
    public override void DidEndedAppearAnim()
    {
        // The particle object is optional, and it plays only after the appear animation finishes.
        if (m_objRewardParticle != null)
        {
            m_objRewardParticle.SetActive(true);
            m_objRewardParticle.particleSystem.Play();
        }
    }

    public override void EnterPanel()
    {
        m_popuppanelEntered = true;

        // 0 means no mission was queued, so the current contents are left as they are.
        if( _EnterMissionIdnr > 0 )
        {
            initializ(_EnterMissionIdnr);
            _EnterMissionIdnr = 0;
        }
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    void Update()
    {
        // Escape goes through the same handler as the reward button, including the server request.
        if ( GameMain.isEscapeKey() )
        {
            onClickGetReward(m_BtnGetReward);
        }
    }

    void playSoundClip( string strAudio )
    {
        // Without a GameMain, sound falls back to the GameRuns component on the object tagged
        // "GameState". That fallback runs only in the Ingame scene, and nothing plays if either
        // lookup fails.
        if (m_maingame != null)
        {
            m_maingame.playAudioClip(strAudio, false);
        }
        else
        {
            if (Define._currentScene == "Ingame")
            {
                GameObject _gameState = GameObject.FindWithTag("GameState");
                
                if (_gameState != null)
                {
                    GameRuns gameRuns = _gameState.GetComponent<GameRuns>();

                    if (gameRuns != null)
                    {
                        gameRuns.playAudioClip(strAudio);
                    }
                }
            }
        }
    }
    #endregion


    /// <summary>
    /// 미션 번호로 초기화
    /// 미션 정보도 바뀜.
    /// </summary>
    /// <param name="iMissionID"></param>
    public void initializ( int iMissionID )
    {
        //
        // 미션 번호
        //
        m_iMissionID = iMissionID;

        //
        // 보상 모님을 숨김. 
        //
        foreach( GameObject _reward in m_objRewards )
            _reward.SetActive( false );

        // Every mission-type marker is hidden too, so exactly one is shown after a match below.
        foreach (GameObject _missioontype in m_objMissionType)
            _missioontype.SetActive(false);
        
        // Linear search through the static mission table that stops at the first matching id. If
        // no mission matches, every reward and type widget stays hidden and the title and
        // description keep their old text.
        foreach( iMission info in StaticData.Instance.GetMissionInfo )
        {
            if( info.MissionID == iMissionID )
            {
                // RewardPaymentType picks the m_objRewards slot: 1 cash is slot 0, 2 stamina slot
                // 1, 3 gold slot 2, 4 character slot 3, 5 equipment slot 4, 6 social point slot 5
                // and 7 coupon slot 6. Type 0 and unknown types show no reward.
                switch( info.RewardPaymentType )
                {
                    case 0:
						break;
                    case 1:
                        m_objRewards[0].SetActive(true);
                        // The "#,##0" format adds group separators, so 12500 is shown as 12,500
                        // under the current culture.
                        m_labelCashReward.text = info.RewardCnt.ToString("#,##0");
                        break;
                    case 2:
                        m_objRewards[1].SetActive(true);
                        m_labelStamina.text = info.RewardCnt.ToString();
                        break;
                    case 3:
                        m_objRewards[2].SetActive(true);
                        m_labelGold.text = info.RewardCnt.ToString("#,##0");
                        break;
                    case 4:
                        {
                        StaticData.iMuhan_BT_Char charInfo;

                        // If the character id is missing from the table, the reward slot is still
                        // shown but keeps the name and portrait from an earlier call.
                        if( StaticData.Instance.GetMuhanCharacters.TryGetValue(info.RewardItemID, out charInfo ))
                        {
                            m_labelCharName.text = charInfo.CharName;
                            m_texCharPortrait.mainTexture = Define.Instance.GetPortrait(charInfo.strID);
                        }
                        
                        m_objRewards[3].SetActive(true);
                        }
                        break;
                    case 5:
                        {
                        iEquip equipInfo;

                        // Same rule as the character case: a missing equipment id leaves the old
                        // name and icon in a visible slot.
                        if( StaticData.Instance.GetEquipments.TryGetValue(info.RewardItemID, out equipInfo))
                        {
                            m_labelItemName.text = equipInfo.GetName();
                            m_texItemIcon.mainTexture = equipInfo.GetPortrait();
                        }

                        m_objRewards[4].SetActive(true);
                        }

                        break;

                    case 6:
                        m_labelSocialPoint.text = info.RewardCnt.ToString();
                        m_objRewards[5].SetActive(true);
                        break;
                    case 7:
                        {
                            // The thousands digit of RewardItemID picks the coupon category. For
                            // example, 2015 / 1000 = 2 gives sprite IconRewardMission2, and 1003
                            // gives category 1. Ids below 1000 or of 4000 and up show nothing.
                            int rewardTpye = info.RewardItemID / 1000;
                            
                            switch (rewardTpye)
                            {
                                case 0:
                                    break;
                                case 1:
                                    m_objRewards[6].gameObject.SetActive(true);
                                    // The localization key is the id appended to a prefix, so id
                                    // 2015 reads "CouponCodeName_2015".
                                    m_labelItemCouponName.text = Localization.instance.Get("CouponCodeName_" + info.RewardItemID.ToString());
                                    m_spriteGachaItem.spriteName = "IconRewardMission1";
                                    break;
                                case 2:
                                    m_objRewards[6].gameObject.SetActive(true);
                                    m_labelItemCouponName.text = Localization.instance.Get("CouponCodeName_" + info.RewardItemID.ToString());
                                    m_spriteGachaItem.spriteName = "IconRewardMission2";
                                    break;
                                case 3:
                                    m_objRewards[6].gameObject.SetActive(true);
                                    m_labelItemCouponName.text = Localization.instance.Get("CouponCodeName_" + info.RewardItemID.ToString());
                                    m_spriteGachaItem.spriteName = "IconRewardMission1";
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;

                    default:
                        break;
                }

                // MissionType is 1-based, so it must lie between 1 and the length of
                // m_objMissionType. Type 1 shows element 0.
                m_objMissionType[info.MissionType - 1].SetActive(true);

                // The localized title is later read back from this label as the mission name in
                // both boast messages.
                m_strMissionTitle.text = Localization.instance.Get( info.CodeName );
                m_strMissinDesc.text = Localization.instance.Get(info.DescKey);
                break;
            }
        }
    }

    /// <summary>
    /// 보상 받기 버튼입니다.
    /// </summary>
    void onClickGetReward(GameObject go)
    {
        playSoundClip("UI_Button.ogg");

        //
        // 더블클릭시 실행방지
        //
        if (m_BtnGetReward != null)
        {
            // The collider stays off until onRewardMissionEventHandler or OnEnable turns it back
            // on, which stops a second request while one is pending.
            m_BtnGetReward.collider.enabled = false;
        }

        // With no mission loaded nothing is sent, and the button stays disabled until the panel is
        // enabled again.
        if( m_iMissionID > 0 )
        {
            // 네트워크로딩시작한다고 알려줌.
            StartNetworkLoading();

            //
            // 보상받기 요청~
            //
            CRewardMissionRequest request = new CRewardMissionRequest();
            request.i32MissionID = m_iMissionID;
            // The reply delegate is assigned just before sending, and it replaces any earlier
            // handler for this message.
            WebClient.Instance.EventDelegate.OnRewardMission = onRewardMissionEventHandler;
            WebClient.Instance.Command.RewardMission(request);
        }
    }

    
    void onClickPostTwitter(GameObject go)
    {

        // The same daily limit as OnEnable, checked again at click time because the buttons stay
        // visible after they are shown.
        if (iLogin.Inst.iDailyMissionCompleteCnt >= m_nMaxRewardMissionCnt)
        {
            OpenMessageBox(Localization.instance.Get("BoastLimit"), UIPanelMessageBox.MsgType.MB_OK);
            return;
        }


        // The localized template receives the mission title as its only format argument, and the
        // configured suffix is appended after it.
        string msg = Localization.instance.Get("BoastMission_Twitter", new object[] { m_strMissionTitle.text });

        string m_strTwitterSuffix = Define.Instance.ExternValue.Get("TwitterPost_Suffix");

        msg += m_strTwitterSuffix;

        // The post is handed to whichever scene controller exists, with this panel's object passed
        // along with it.
        if (Define._currentScene == "Ingame")
            GameRuns.GetGameRuns().onPostTwBoast(this.gameObject, EBOAST_TYPE.MissionComplete, msg, strBoastFileName);
        else
            m_maingame.onPostTwBoast(this.gameObject, EBOAST_TYPE.MissionComplete, msg, strBoastFileName);
    }

    void onClickPostFaceBook(GameObject go)
    {
        //페이스북 포스팅 횟수를 체크해서 제한을 둔다.
        if (iLogin.Inst.iDailyMissionCompleteCnt >= m_nMaxRewardMissionCnt)
        {
            OpenMessageBox(Localization.instance.Get("BoastLimit"), UIPanelMessageBox.MsgType.MB_OK); 
            return;
        }

        // When not logged in, the click only starts a Facebook login, and the player must press
        // again to post.
        if (FB.IsLoggedIn)
        {
            string linkName = Localization.instance.Get("BoastGameName");
            string postTitle = string.Empty;
            string postMessage = string.Empty;
            postTitle = Localization.instance.Get("BoastMission_FB_Title");

            // Only the English template takes a second argument, the player's Facebook first name.
            if (Localization.instance.currentLanguage == "English")
            {
	            string firstName = FacebookManager.Instance.FirstName;

                postMessage = Localization.instance.Get("BoastMission_FB_Desc",
                    new object[] { m_strMissionTitle.text,firstName });
            }
            else
                postMessage = Localization.instance.Get("BoastMission_FB_Desc",
                    new object[] { m_strMissionTitle.text });

            if (Define._currentScene == "Ingame")
            {
				// The same fixed image location is used in both scenes.
				string img = "http://banner.example:25000/bannerNotice/Mission.jpg";

                GameRuns.GetGameRuns().onPostFbBoast(this.gameObject, EBOAST_TYPE.MissionComplete, postTitle, linkName, postMessage, img);
            }
            else
            {
				string img = "http://banner.example:25000/bannerNotice/Mission.jpg";

                m_maingame.onPostFbBoast(this.gameObject, EBOAST_TYPE.MissionComplete, postTitle, linkName, postMessage, img);
            }
        }
        else
        {
            if (Define._currentScene == "Ingame")
            {
                GameRuns.GetGameRuns().LoginFacebook();
            }
            else
            {
                m_maingame.LoginFacebook();
            }
        }
    }

    /// <summary>
    /// 트위터 포스팅이 끝나면 버튼을 없앰.
    /// </summary>
    void onPostTWBoastComplete()
    {
        m_btnTwitter.SetActive(false);
    }

    /// <summary>
    /// 페이스북 포스팅이 끝나면 버튼을 없앰 ~
    /// </summary>
    void onPostFBBoastComplete()
    {
        m_btnFacebook.SetActive(false);
    }


    //----------------------------------------------
    // 서버 처리되었을 때.
    //----------------------------------------------
    void onRewardMissionEventHandler(CRewardMissionNotify notify)
    {
        // The loading indicator is cleared first, so it goes away on both success and failure.
        StopNetworkLoading();

        //
        // 보상 받기 시도에 대한 콜백 ~
        //
        bool bRet = GameMain.RewardMissionCallBack(notify.Result, notify.ErrorCode, notify);

        //
        // 보상받기 처리:
        //		아이템 처리 및 해당화면 종료
        //		네트워크 오류발생시 메세지 표시 ~
        //
        if (bRet)
        {
            //
            // 모든 미션 완료 체크 목록 지우기.
            //
            if (m_maingame != null)
            {
                // Clearing the completed list and refreshing the top panel keep the lobby's
                // mission notice in step with the claim.
                m_maingame.ClearCompletedMissionList();

                //
                // 마을에서는 미션 알림 표시를 갱신해야 함.
                //
                m_maingame.update_panelMainTopPanel();
            }
            else
            {
                // Without a GameMain instance the static completion list is cleared directly, so
                // it is emptied in either scene.
                GameMain._ArrMissionComplete.Clear();
            }

            //
            // 로그인해서 받은 미션 정보도 갱신해주자 ~
            //
            iMission m = new iMission();

            // 미션 번호로 검색~

            for (int i = 0; i < iLogin.Inst.ArrMissionInfo.Count; i++)
            {
                // The updated entry is written back into ArrMissionInfo, so the progress change is
                // kept whether iMission is copied or shared. The loop stops at the first match.
                if (iLogin.Inst.ArrMissionInfo[i].MissionID == m_iMissionID)
                {
                    m = iLogin.Inst.ArrMissionInfo[i];

                    // 보상 받음으로 상태 처리 ~
                    m.ProgressType = (int)EMISSION_PROGRESS_TYPE.eMissionProgressType_RecvReward;

                    // 배열 업데이트.
                    iLogin.Inst.ArrMissionInfo[i] = m;

					// 미션 보상 클리어시 해당 미션의 도전과제를 클리어 시켜준다.
					GPGManager.Instance.SetAchievementComplete( m_iMissionID );
                    break;
                }
            }

        }
        else
        {
            //
            // 오류 때문에 실패했으면 오류 메세지 보여주자.
            //
            if (m_maingame != null)
            {
                // A failure opens a message box only through GameMain; when m_maingame is null, no
                // error is shown here.
                m_maingame.OpenMessageBox(GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK);
            }
        }

        //
        // 인게임에선 메뉴를 여기서 처리하자.
        //
        if (Define._currentScene == "Ingame")
        {
            // Each in-game result screen is tried in a fixed order: stage, stress, versus, then
            // failed. Only the first one found is told to show its next popup.
            UIPanelGameResultStage _stage = UnityEngine.Object.FindObjectOfType(typeof(UIPanelGameResultStage)) as UIPanelGameResultStage;
            if (_stage != null)
            {
                _stage.NextShowPopup();
            }
            else
            {
                UIPanelResultStress _stress = UnityEngine.Object.FindObjectOfType(typeof(UIPanelResultStress)) as UIPanelResultStress;
                if (_stress != null)
                {
                    _stress.NextShowPopup();
                }
                else
                {
                    UIPanelGameResultVS _vs = UnityEngine.Object.FindObjectOfType(typeof(UIPanelGameResultVS)) as UIPanelGameResultVS;
                    if (_vs != null)
                    {
                        _vs.NextShowPopup();
                    }
                    else
                    {
                        UIPanelGameResultFailed _failed = UnityEngine.Object.FindObjectOfType(typeof(UIPanelGameResultFailed)) as UIPanelGameResultFailed;

                        if (_failed != null)
                        {
                            _failed.NextShowPopup();
                        }
                    }
                    
                }
            }
        }

        //
        // 더블클릭시 실행방지
        //
        if (m_BtnGetReward != null)
        {
            // Re-enabled on success and failure alike, so the button works again if the panel is
            // reopened.
            m_BtnGetReward.collider.enabled = true;
        }

        playSoundClip("UI_CompleteGet.ogg");

        if (Define._currentScene == "Main")
        {
            // The lobby's quest button shows the next quest or hides, as after 99Quest's own claim.
            m_maingame.m_panelMain.SetQuestInfo();
            m_maingame.ShowLobbyWindowProcess();
        }

        // Deactivating the object runs OnDisable, which returns to the lobby in the Main scene.
        gameObject.SetActive(false);
    }
}
