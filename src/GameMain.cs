/*
 * Drives the main lobby scene. On Awake and Start it loads global data and audio, rebuilds the
 * stack of animated UI scenes for whatever entry state the previous scene left in _MainEnterState,
 * and fills a queue of lobby popups. Update shows those popups one at a time, and message box
 * answers come back through ReponseMessageBox. One instance is found by the GameState tag and
 * cached, while many static fields carry state between scenes: clear markers, battle counters,
 * notification lists and completed missions. Static helpers copy server notify objects into
 * iLogin.Inst, a model cache lets team displays reuse 3D characters, and social posting, purchase
 * restore and upgrade-panel coroutines complete the class.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MuhanDefine;
using SytaLin;

/// <summary>
/// Lobby controller built on UIPopupPanel, whose OpenMessageBox, StartNetworkLoading,
/// StopNetworkLoading and m_panel_loading are used throughout. Each message box is opened with an
/// attribute number, and the ReponseMessageBox override uses that number to decide what follows the
/// player's answer.
/// </summary>
public class GameMain : UIPopupPanel
{
    #region Variables
    /// <summary>
    /// Effect prefabs attached to awakened characters in load_character. The index is ElementalType
    /// minus one, clamped at 0, so the array needs one entry per element type used.
    /// </summary>
    public GameObject[] m_eftEnchantSuper;
    public UIPanel[] m_panels;
    public Camera m_uicamera2d;
    public Camera m_uicamerafore;
    /// <summary>
    /// Cameras passed to Define.Instance.SubmitScreenRatio in Awake before Define initializes.
    /// </summary>
    public Camera[] m_cameras;
    public UIPanelAnimScene m_BtnStartMain;
    /// <summary>
    /// Scene started by updateMissionComplete to show one mission reward. While its first intro
    /// panel is active, a reward is treated as already on screen and no new one is started.
    /// </summary>
    public UIPanelAnimScene m_missionRewardScene;
    /// <summary>
    /// Non-null while a tutorial panel exists. The popup queue and escape handling return early
    /// while it is set, and CheckDidEndedAppearAnim creates it when a tutorial is running.
    /// </summary>
    public UIPanelTutorial m_panelTutorial;
    public UIPanelMainTop m_panelTop;
    public UIPanel m_panelInfoSkill;
    public UIPanel m_panelInfoOption;
    public UIEquipSlot m_panelInfoEquip;
    public UIPanelMain m_panelMain;
    public GameObject m_goShopObject;
    /// <summary>
    /// Activity whose onAnimActivityPreviousRestore handles Escape when more than one scene is
    /// stacked.
    /// </summary>
    public UIPanelAnimActivity m_GoPrevious;
    /// <summary>
    /// Triggered with the friend tab forced to 1 when the invite-friend box is confirmed.
    /// </summary>
    public UIPanelAnimActivity m_GoFriend;
    public UIPanelAnimActivity m_GoMission;
    public UIPanelAnimActivity m_GoShopNormalResult;
    /// <summary>
    /// Triggered when the Facebook account already has a game account, to show the login confirm
    /// panel.
    /// </summary>
    public GameObject m_GoFacebook;
    // battle mode using objects
    public GameObject m_foreCameraAnchor;
    /// <summary>
    /// Parent for the hot deal and monthly offer panels created at runtime.
    /// </summary>
    public GameObject m_baseCameraAnchor;
    /// <summary>
    /// Activity reused by the character upgrade coroutines.
    /// UIPanelAnimActivity.InsertActivityTriggerScene points it at the wanted scene before it is
    /// triggered through SendMessage.
    /// </summary>
    public GameObject m_GoAnyway;
    /// <summary>
    /// Full-screen fade sprite. Awake turns it on, and Update lowers its alpha by 0.02 per frame
    /// once AutoFadeLevel is not fading, then deactivates it at 0.
    /// </summary>
    public UISprite m_fadeAlpha;

    /// <summary>
    /// Set when the application quits, so GetGameMain returns null from then on instead of a
    /// destroyed instance.
    /// </summary>
    public static bool _isQuit = false;
    /// <summary>
    /// While true, isKeyUpEscapeKey ignores Escape and Q.
    /// </summary>
    public static bool _isBlockBackspace = false;
    /// <summary>
    /// Set in Awake when product 717 is among the period products and again in
    /// SetPurchaseCompleteEventUI. CheckHotDealWindow offers the hot deal only while it is false.
    /// </summary>
    public static bool _PurchasedStartPack = false;
    public static int m_selectAct;
    public static int m_selectstage;
    public static int m_selectSuperItem;
    /// <summary>
    /// Selects the scene stack jumpAnimScene builds on entry. Values 0 to 8 are handled; any other
    /// value builds no stack and begins no scene.
    /// </summary>
    public static int _MainEnterState;
    /// <summary>
    /// When set to StrongWay, CreateLobbyWindowProcess queues that popup once and resets this field
    /// to None.
    /// </summary>
    public static GamePopupType _MainEnterPopup;
    /// <summary>
    /// The four clear markers are reset in OnDisable and when a story or special game starts. The
    /// first-clear pair is compared with configured act and stage numbers to decide which lobby
    /// popups to queue.
    /// </summary>
    public static int _ClearLastStageNo = 0;
    public static int _ClearLastActNo = 0;
    public static int _ClearFirstLastStageNo = 0;
    public static int _ClearFirstLastActNo = 0;
    /// <summary>
    /// Battle counters read on lobby entry. The review counter queues a review prompt at 7 or more
    /// and the start pack counter allows the hot deal at 10 or more; each is reset to 0 when it
    /// fires.
    /// </summary>
    public static int _ReviewBattleCount = 0;
    public static int _StartPackBattleCount = 0;
    public static int _SpecialStageBattleCount = 0;
    public static int _ArenaBattleCount = 0;

    /// <summary>
    /// Cached by GetGameMain and cleared in OnDisable, so a later lobby instance is looked up again
    /// by tag.
    /// </summary>
    private static GameMain _Instance = null;
    /// <summary>
    /// Set by OnFirstMain and cleared by ProcessFirstMain during Awake.
    /// </summary>
    private static bool m_bIsFirstMain = false;
    /// <summary>
    /// Mission IDs waiting for their reward scene. Each ID is added together with one
    /// MisstionReward entry in m_arrPopup, and updateMissionComplete consumes IDs from the front.
    /// </summary>
    private List<int> m_completeMission = new List<int>();
    /// <summary>
    /// Queue of lobby popups. AddLobbyWidowProcess appends, and UpdateLobbyWindowProcess removes
    /// one from the front each time ShowLobbyWindowProcess arms m_nextPopup.
    /// </summary>
    private List<GamePopupType> m_arrPopup = new List<GamePopupType>();
    private float m_timer_needfacebookLogin = 0f;
    private UIPanelMailBox m_panelMail = null;
    private UIPanelDailyCheck m_panelDailyCheck = null;
    /// <summary>
    /// Armed by ShowLobbyWindowProcess only when the queue has entries. Update then shows exactly
    /// one queued popup and UpdateLobbyWindowProcess clears the flag.
    /// </summary>
    private bool m_nextPopup;
    /// <summary>
    /// Deferred message box request, read once by Update. 800 opens the review reward box; the
    /// field is reset to 0 after the switch.
    /// </summary>
    private int m_msgboxIndex;
    /// <summary>
    /// Seconds left before m_reserveAudioIndex is played. Update counts it down; 0 means nothing is
    /// reserved.
    /// </summary>
    private float m_timer_reserveAudio;
    private string m_reserveAudioIndex;
    /// <summary>
    /// Root found by name in Awake. find_UIPanelAnimScene searches its children, so scene lookups
    /// depend on Awake having run.
    /// </summary>
    private GameObject m_AnimationPanelScene = null;
    private GameObject m_dragcharacter;
    private Vector3 m_mouseposition;
    /// <summary>
    /// A negative value means the info panel chosen by m_popupInfoType is toggled on the next
    /// Update, which then sets 0.1. Nothing here counts it down, so one show call causes one
    /// toggle.
    /// </summary>
    private float m_timer_show_popupinfo;
    private iPopupInfoType m_popupInfoType = iPopupInfoType.None;
    private int m_outanim_panel = 0;
    /// <summary>
    /// Lobby music loaded in Awake, played in OnEnable and stopped in OnDisable.
    /// </summary>
    private AudioClip m_bgm;
    /// <summary>
    /// Sound effects cached by file name, filled on first use from OutgameSound.ab.
    /// </summary>
    private Dictionary<string, AudioClip> m_audioClip = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Set by CheckInAppPurchaseRestore or set_isPurchaseRestore. PurchaseComplete handles a
    /// purchase event only while it is true and clears it first.
    /// </summary>
    private bool m_isPurchaseRestore;
    /// <summary>
    /// Chooses what onLogoutComplete does. True means the logout came from LoginFacebook and a
    /// fresh login follows; false means the player asked to log out and the finished logout is
    /// reported.
    /// </summary>
    private bool m_bIsErrorLogout;

    // battle mode using objects
    public GameObject[] m_healObjectVS;
    public GameObject[] m_charParentVS;
    public GameObject[] m_charParentMain3D;
    public GameObject[] m_charParentMatchVS;
    public GameObject[] m_charParentMainTeam3D;
    public GameObject[] m_particleMixMainTeam3D;
    public GameObject[] m_particleSkillMainTeam3D;
    /// <summary>
    /// Cache entry for a loaded team model. CharID, PartyIdx, PvPPartyIdx and isArmy together
    /// identify the model, and isAwaken decides whether it can be reused.
    /// </summary>
    private struct iCharacter3D
    {
        public int CharID;
        public GameObject Model;
        public int PartyIdx;
        public int PvPPartyIdx;
        public bool isArmy;
        public bool isAwaken;
    }
    /// <summary>
    /// Models kept alive between panels, so load_character can move an existing instance instead of
    /// loading the prefab again.
    /// </summary>
    private List<iCharacter3D> m_arrTeamCharacter3D = new List<iCharacter3D>();
    private GameObject m_ObjFbPost;
    private GameObject m_ObjTwPost;
    /// <summary>
    /// Boast type sent with the reward request in onSendBoastToFriend, set by the last Facebook or
    /// Twitter post call.
    /// </summary>
    private EBOAST_TYPE m_eBoastType;
    /// <summary>
    /// When a Twitter post needs a login first, this flag and m_strFeedMsg let
    /// onTwitterLoginSucceeded send the feed after login.
    /// </summary>
    private bool m_isFeedRequested;
    private string m_strFeedMsg;
    /// <summary>
    /// Notification slot lists. Each add or remove writes the whole list to PlayerPrefsX under a
    /// key equal to the field name.
    /// </summary>
    public static List<int> _EnableNotifyCharacter = new List<int>();
    public static List<int> _EnableNotifyEquip = new List<int>();
    public static List<int> _EnableNotifyGem = new List<int>();
    public static bool _EnableNotifyFriend = false;
    public static bool _EnableNotifyDic = false;
    public static bool _EnableNotifyMission = false;
    public static bool _EnableNotifyMissionReward = false;
    /// <summary>
    /// Completed non-daily mission IDs collected by RefreshMissionInfoList and moved into
    /// m_completeMission by the lobby.
    /// </summary>
    public static List<int> _ArrMissionComplete = new List<int>();
    public static int _DeductStaminaNum = 0;
    /// <summary>
    /// One selected difficulty per entry, 13 entries starting at -1. ReponseMessageBox sets entry 1
    /// to 1 when hard mode advice is accepted.
    /// </summary>
    public static int[] m_selectDifficulty = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
    /// <summary>
    /// Count of completed non-daily missions. RefreshMissionInfoList recomputes it,
    /// add_arrMissionInfo adds to it, and RewardMissionCallBack lowers it.
    /// </summary>
    public static int _nCompletedMissionCount = 0;
    public static bool _waitFriendCountChanged = false;
    /// <summary>
    /// Mission IDs skipped for accounts whose uid contains Guest; checked by update_missionInfo and
    /// add_arrMissionInfo.
    /// </summary>
    public static int[] m_ArrGuestNotAbleMissionID = new int[]{ 1040001, 2040002, 2400001, 3400002, 3400003, 3400004, 3400005, 3400006, 3400007, 3400008, 3400009,
                                                                1410001, 2410002, 3410003, 3410004, 3410005, 3410006, 3410007, 3410008,
                                                                2420001, 3420002, 3420003, 3420004, 3420005, 3420006,
                                                                3430001, 3430002, 3430003, 3430004 };
    #endregion

    #region Init Functions
    /// <summary>
    /// Returns null once the application is quitting. Otherwise it finds the object tagged
    /// GameState the first time and caches its GameMain. The result can still be null if no such
    /// object or component exists.
    /// </summary>
    public static GameMain GetGameMain()
    {
        if (_isQuit)
            return null;

        if (_Instance == null)
        {
            // Tag lookup happens only while the cache is empty, so repeated calls stay cheap.
            GameObject go = GameObject.FindWithTag("GameState");
            if (go != null)
                _Instance = go.GetComponent<GameMain>();
        }
        return _Instance;
    }

    public static void OnFirstMain()
    {
        m_bIsFirstMain = true;
    }

    /// <summary>
    /// Reports Escape or Q released this frame, but only in the Main scene and only while no
    /// tutorial panel exists. It dereferences GetGameMain, so the lobby instance must be present.
    /// </summary>
    public static bool isEscapeKey()
    {
		if(Define._currentScene == "Main" && GameMain.GetGameMain().m_panelTutorial == null)
		{
			if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Q))
				return true;
		}
		return false;
    }

    /// <summary>
    /// Once this flag is set, GetGameMain stops returning the instance that is being torn down.
    /// </summary>
    void OnApplicationQuit()
    {
        _isQuit = true;
    }

    void OnApplicationFocus(bool focusStatus)
    {
    }
    #endregion

    #region Component AWake Functions
    /// <summary>
    /// Setup order matters here. Global data, audio and the screen ratio are prepared before Define
    /// initializes, and m_AnimationPanelScene must be found before Start rebuilds the scene stack.
    /// </summary>
    void Awake()
    {
        OnAwake();

        // The scene starts fully covered; Update fades the sprite out.
        m_fadeAlpha.gameObject.SetActive(true);

        UIMainGameTimer.Instance.BeginButtonClickTouchTimer();

        Define.Instance.read_globaldata();
        load_audioClip();

        Define.Instance.SubmitScreenRatio(m_cameras);

        Define.Instance.initialize();

        m_AnimationPanelScene = GameObject.Find("AnimationPanelScene");

        // Clears the first-main flag set by OnFirstMain.
        ProcessFirstMain();

        UIProtocolTimeout.Instance.Initialize();

        // Marks the start pack as owned when product 717 is among the active period products. The
        // loop stops at the first match.
        foreach(CPeriodProductInfo item in iLogin.Inst.ArrPeriodProductInfo)
        {
            if(item.i32ProductID == 717)
            {
                _PurchasedStartPack = true;
                break;
            }
        }
    }

    /// <summary>
    /// Runs after every Awake, so the scene root and audio exist when the stack is rebuilt and the
    /// lobby popups are queued. Analytics and the ad plugin start first, then scenes, chat, the
    /// popup queue and the main panel.
    /// </summary>
    void Start()
    {
        Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "GameLobby"));
        Define.Instance.SendGoogleAnalyticsScreen("GameLobby");

        OnLaunchTNK();

        jumpAnimScene();

        // Chat socket messages are delivered to the top panel object; OnEnable sets this too.
        UIMainChatSystem.Instance.SetSocketReceiveObject(m_panelTop.gameObject);
        UIMainChatSystem.Instance.initialize();

        // Only queues popups. They appear after ShowLobbyWindowProcess arms m_nextPopup.
        CreateLobbyWindowProcess();

        m_panelMain.initialize_panel();
    }

    /// <summary>
    /// Consumes the flag set by OnFirstMain; no other work is done.
    /// </summary>
    public void ProcessFirstMain()
    {
        if (m_bIsFirstMain)
        {
            m_bIsFirstMain = false;
        }
    }

    public void set_isPurchaseRestore(bool isPurchaseRestore)
    {
        m_isPurchaseRestore = isPurchaseRestore;
    }
    /// <summary>
    /// When InAppManager reports failed validation data, starts the loading indicator, sets the
    /// restore flag so PurchaseComplete handles the coming event, asks for a restore of consumable
    /// product 0, and returns true. Otherwise it returns false and changes nothing.
    /// </summary>
    public bool CheckInAppPurchaseRestore()
    {
        if (InAppManager.Instance.isValidationFaileData())
        {
            StartNetworkLoading();
            // using in-app pruchase and validation failed.
            m_isPurchaseRestore = true;

            // try restore consume item.
            InAppManager.Instance.RestoreConsumProduct(0);
            return true;
        }
        return false;
    }

    public UIPanelShop GetPanelShop()
    {
        return m_panelMain.GetPanelShop();
    }

    public UIPanelMailBox GetPanelMailBox()
    {
        return m_panelMain.GetPanelMailBox();
    }

    /// <summary>
    /// Opens a popup scene over the scene named lastScene. For the listed types the back scene is
    /// pushed to the front of UIPanelAnimScene._PanelsLayer with _AtOnce set, and then the target
    /// scene begins. Any other type just begins the back scene. Names must exist under
    /// AnimationPanelScene, because a null lookup result is dereferenced.
    /// </summary>
    public void InsertPopupToMain(string lastScene, GamePopupType type)
    {
        UIPanelAnimScene backScene = find_UIPanelAnimScene(lastScene);

        if (type == GamePopupType.StrongWay)
        {
            // Insert Strong Way... Actually it is Panel Update Info...
            UIPanelAnimScene._AtOnce = true;
            // Pushing the back scene first lets a back action return to it after the popup closes.
            UIPanelAnimScene._PanelsLayer.Insert(0, backScene);

            // to UpdateInfo message window from Lobby.
            UIPanelAnimScene nextScene = find_UIPanelAnimScene("100UpgradeInfo");
            nextScene.onBeginEvent();
        }
        else if (type == GamePopupType.VSDefenseRecord)
        {
            // The voice clip is reserved for 0.4 seconds after the open sound, and Update plays
            // it.
            playAudioClip("UI_Versus_Open.ogg");
            playAudioClipReserve("UI_Voice_VersusPaper.ogg", 0.4f);

            // Insert DefenseRecord from Lobby.
            UIPanelAnimScene._AtOnce = true;
            UIPanelAnimScene._PanelsLayer.Insert(0, backScene);

            UIPanelAnimScene nextScene = find_UIPanelAnimScene("3VSRecord");
            nextScene.onBeginEvent();
        }
        else if (type == GamePopupType.StressBreak)
        {
            // Insert StressBreak from Lobby.
            UIPanelAnimScene._AtOnce = true;
            UIPanelAnimScene._PanelsLayer.Insert(0, backScene);

            UIPanelAnimScene nextScene = find_UIPanelAnimScene("6Stress");
            nextScene.onBeginEvent();
        }
        else if (type == GamePopupType.DailyCheck)
        {
            UIPanelAnimScene._AtOnce = true;
            UIPanelAnimScene._PanelsLayer.Insert(0, backScene); 

            UIPanelAnimScene nextScene = find_UIPanelAnimScene("100DailyCheck");
            nextScene.onBeginEvent();
        }
        else if (type == GamePopupType.FacebookInvite)
        {
            UIPanelAnimScene._AtOnce = true;
            UIPanelAnimScene._PanelsLayer.Insert(0, backScene);
            UIPanelAnimScene nextScene = find_UIPanelAnimScene("100FacebookInvite");
            nextScene.onBeginEvent();
        }
        else if (type == GamePopupType.EventShop)
        {
            UIPanelAnimScene._AtOnce = true;
            UIPanelAnimScene._PanelsLayer.Insert(0, backScene);

            UIPanelAnimScene nextScene = find_UIPanelAnimScene("20ShopEvent");
            nextScene.onBeginEvent();
        }
        else if (type == GamePopupType.NickNameTutorial)
        {
            UIPanelAnimScene._AtOnce = true;
            UIPanelAnimScene._PanelsLayer.Insert(0, backScene);

            UIPanelAnimScene nextScene = find_UIPanelAnimScene("100NicknameEdit");
            nextScene.onBeginEvent();
        }
        else
        {
            // With no popup type this simply starts the named scene; jumpAnimScene uses this path.
            backScene.onBeginEvent();
        }
    }
    /// <summary>
    /// Rebuilds the back stack for _MainEnterState. Each Insert(0) puts the newest scene at the
    /// front, so for state 3 the stack reads 4VSTeam, 2VS, 1Main before 5VSMatch begins. State 0
    /// keeps the current stack and only begins 1Main.
    /// </summary>
    void jumpAnimScene()
    {
        if (_MainEnterState == 0)
        {
            // basic lobby
            InsertPopupToMain("1Main", GamePopupType.None);
        }
        else if (_MainEnterState == 1)
        {
            // Clearing first keeps scenes from an earlier visit out of the rebuilt stack.
            UIPanelAnimScene._PanelsLayer.Clear();
            UIPanelAnimScene mainscene = find_UIPanelAnimScene("1Main");
            UIPanelAnimScene._PanelsLayer.Insert(0, mainscene);

            UIPanelAnimScene vsscene = find_UIPanelAnimScene("2MainAct");
            UIPanelAnimScene._PanelsLayer.Insert(0, vsscene);

            InsertPopupToMain("3MainStage", GamePopupType.None);
        }
        else if (_MainEnterState == 2)
        {
            UIPanelAnimScene._PanelsLayer.Clear();
            UIPanelAnimScene mainscene = find_UIPanelAnimScene("1Main");
            UIPanelAnimScene._PanelsLayer.Insert(0, mainscene);

            InsertPopupToMain("2VS", GamePopupType.None);
        }
        else if (_MainEnterState == 3)
        {
            UIPanelAnimScene._PanelsLayer.Clear();
            UIPanelAnimScene mainscene = find_UIPanelAnimScene("1Main");
            UIPanelAnimScene._PanelsLayer.Insert(0, mainscene);
            UIPanelAnimScene vsscene = find_UIPanelAnimScene("2VS");
            UIPanelAnimScene._PanelsLayer.Insert(0, vsscene);
            UIPanelAnimScene advscene = find_UIPanelAnimScene("4VSTeam");
            UIPanelAnimScene._PanelsLayer.Insert(0, advscene);

            InsertPopupToMain("5VSMatch", GamePopupType.None);
        }
        else if (_MainEnterState == 4)
        {
            UIPanelAnimScene._PanelsLayer.Clear();
            UIPanelAnimScene mainscene = find_UIPanelAnimScene("1Main");
            UIPanelAnimScene._PanelsLayer.Insert(0, mainscene);
            UIPanelAnimScene vsscene = find_UIPanelAnimScene("2MainAct");
            UIPanelAnimScene._PanelsLayer.Insert(0, vsscene);

            UIPanelAnimScene advscene = find_UIPanelAnimScene("3MainStage");
            UIPanelAnimScene._PanelsLayer.Insert(0, advscene);
            InsertPopupToMain("4MainTeam", GamePopupType.None);
        }
        else if (_MainEnterState == 5)
        {
            UIPanelAnimScene._PanelsLayer.Clear();
            UIPanelAnimScene mainscene = find_UIPanelAnimScene("1Main");
            UIPanelAnimScene._PanelsLayer.Insert(0, mainscene);

            InsertPopupToMain("2MainTower", GamePopupType.None);
        }
        else if (_MainEnterState == 6)
        {
            UIPanelAnimScene._PanelsLayer.Clear();
            UIPanelAnimScene mainscene = find_UIPanelAnimScene("1Main");
            UIPanelAnimScene._PanelsLayer.Insert(0, mainscene);

            InsertPopupToMain("3Rank", GamePopupType.None);
        }
        else if (_MainEnterState == 7)
        {
            UIPanelAnimScene._PanelsLayer.Clear();
            UIPanelAnimScene mainscene = find_UIPanelAnimScene("1Main");
            UIPanelAnimScene._PanelsLayer.Insert(0, mainscene);

            InsertPopupToMain("3RankMuhan", GamePopupType.None);
        }
        else if ( _MainEnterState == 8)
        {
            UIPanelAnimScene._PanelsLayer.Clear();
            UIPanelAnimScene mainscene = find_UIPanelAnimScene("1Main");
            UIPanelAnimScene._PanelsLayer.Insert(0, mainscene);

            InsertPopupToMain("20Shop", GamePopupType.None);
        }
    }
    /// <summary>
    /// Searches inactive children too and returns the first scene whose GameObject name equals
    /// pName, or null when none matches.
    /// </summary>
    public UIPanelAnimScene find_UIPanelAnimScene(string pName)
    {
        UIPanelAnimScene[] scenes = m_AnimationPanelScene.GetComponentsInChildren<UIPanelAnimScene>(true);

        foreach (UIPanelAnimScene scene in scenes)
            if (scene.name == pName)
                return scene;

        return null;
    }
    /// <summary>
    /// Queues the defense record popup at most once a day. The stored time is parsed from its
    /// ToBinary string and defaults to now when the key is absent. When Utility.DeltaTime against
    /// the current time is zero or less, the popup is queued and the stored time moves one day
    /// ahead.
    /// </summary>
    public void CheckVSDefenceRecord()
    {
        string nextString1 = PlayerPrefs.GetString("PvPBattleRecordInfoTimeBinary", DateTime.Now.ToBinary().ToString());
        long totalCountUp1 = long.Parse(nextString1);
        TimeSpan deltaTime1 = Utility.DeltaTime(Utility.CurrentNowTimeBinary(), totalCountUp1);

        bool bOpen = deltaTime1.TotalSeconds <= 0;
        if (bOpen)
        {
            AddLobbyWidowProcess(GamePopupType.VSDefenseRecord);
            DateTime nextDay = System.DateTime.Now.AddDays(1);
            // Writing the next day here is what limits the popup to one per day.
            PlayerPrefs.SetString("PvPBattleRecordInfoTimeBinary", nextDay.ToBinary().ToString());
        }
    }
    /// <summary>
    /// Appends a popup type unless it is already queued. MisstionReward is exempt, so there can be
    /// one entry per completed mission.
    /// </summary>
    void AddLobbyWidowProcess(GamePopupType type)
    {
        if (type != GamePopupType.MisstionReward)
        {
            for (int i = 0; i < m_arrPopup.Count; i++)
            {
                if (m_arrPopup[i] == type)
                    return;
            }
        }
        m_arrPopup.Add(type);
    }
    /// <summary>
    /// Decides which popups to queue on lobby entry; nothing is queued while a tutorial panel
    /// exists. Checks run in a fixed order, and that order becomes the order in which the popups
    /// are shown.
    /// </summary>
    void CreateLobbyWindowProcess()
    {
        if (m_panelTutorial != null)
            return;

        // Filled by GetActStageNoFromString and reused for the Facebook like and market review
        // checks.
        int stateno = 0, stageno = 0;
        string bundlename = Define.Instance.ExternValue.Get("CrossPromotionBundleName");
        // Cross promotion needs both a bundle name and a promotion URL longer than 3 characters,
        // then the same PlayerPrefs time gate as the other timed popups.
        if(bundlename.Length > 3 && UIPanelCrossPromotion._PromotionURL.Length > 3)
        {                                                                                  
            string nextString8 = PlayerPrefs.GetString("CrossPromotionTimeBinary", DateTime.Now.ToBinary().ToString());
            long totalCountSeconds8 = long.Parse(nextString8);
            TimeSpan deltaTime8 = Utility.DeltaTime(Utility.CurrentNowTimeBinary(), totalCountSeconds8);

            bool bOpen = deltaTime8.TotalSeconds <= 0;
            if (bOpen)
            {
                AddLobbyWidowProcess(GamePopupType.CrossPromotion);
            }
        }

        // A daily attendance entry with ID 0 or more queues the daily check.
        if (GameTitle._AttendanceReward.DailyID > -1)
        {
            AddLobbyWidowProcess(GamePopupType.DailyCheck);
        }

        // The flag is consumed here, so the login prompt is queued once per stage result.
        if (UIPanelGameResultStage._NeedFacebookLogin)
        {
            UIPanelGameResultStage._NeedFacebookLogin = false;
            AddLobbyWidowProcess(GamePopupType.NeedFacebookLogin);
        }

        // CheckHotDealWindow returns 717 or 0. The stored ID is read again when the queued HotDeal
        // popup is created.
        UIPanelHotDeal._PurchasedItemID = CheckHotDealWindow();
        if (UIPanelHotDeal._PurchasedItemID > 0)
            AddLobbyWidowProcess(GamePopupType.HotDeal);

        if (UIPanelOfferEvent.isOfferWindowMonth())
            AddLobbyWidowProcess(GamePopupType.OfferMonth);

        // Queued only when the first-clear act and stage equal the configured FacebookLike entry
        // and the account has not liked yet.
        if (Define.Instance.GetActStageNoFromString(Define.Instance.ExternValue, "FacebookLike", ref stateno, ref stageno) && _ClearFirstLastActNo == stateno && _ClearFirstLastStageNo == stageno && !iLogin.Inst.IsLikeForFacebook)
        {
            AddLobbyWidowProcess(GamePopupType.FacebookLike);
        }

        if (_ClearFirstLastActNo == 1010 && _ClearFirstLastStageNo == 3)
        {
            AddLobbyWidowProcess(GamePopupType.NickNameTutorial);
        }

        // Review prompts stop once bIsGoogleReview is set by a successful Google review reward.
        if (!iLogin.Inst.bIsGoogleReview)
        {
            if (Define.Instance.GetActStageNoFromString(Define.Instance.ExternValue, "MarketReviewActStageNo", ref stateno, ref stageno) && _ClearFirstLastActNo == stateno && _ClearFirstLastStageNo == stageno)
            {
                AddLobbyWidowProcess(GamePopupType.ReviewForMarket);
            }

            // After stage 1 of act 1020 is cleared, a battle count of 7 or more queues the prompt
            // and resets the counter to 0; counts from 1 to 6 wait.
            if (iLogin.Inst.isClearStage(1020, 1) > 0 && _ReviewBattleCount > 0)
            {
                if(_ReviewBattleCount >= 7)
                {
                    _ReviewBattleCount = 0;
                    AddLobbyWidowProcess(GamePopupType.ReviewForMarket);
                }
            }
        }

        // Any pending help count queues the help message. The message resets the count when shown.
        if (iLogin.Inst.CalledCnt > 0)
            AddLobbyWidowProcess(GamePopupType.GiveFriendHelp);

        // The invite prompt needs fewer than 40 invites and a first clear listed in the
        // FacebookInvite entry.
        if (iLogin.Inst.InviteCnt < 40 && Define.Instance.GetActStageNoFromMultiString(Define.Instance.ExternValue, "FacebookInvite", _ClearFirstLastActNo, _ClearFirstLastStageNo))
        {
            AddLobbyWidowProcess(GamePopupType.FacebookInvite);
        }

        // When hard mode advice is due, it replaces every check in the else branch for this entry.
        // Mission rewards, the event shop, the shop package, StrongWay and StressBreak wait for a
        // later lobby entry, and the completed missions stay in _ArrMissionComplete.
        if (UIPanelGameResultStage._NeedAdviceHardMode)
        {
            AddLobbyWidowProcess(GamePopupType.AdviceHardMode);
            UIPanelGameResultStage._NeedAdviceHardMode = false;
        }
        else
        {
            // Each completed mission gets its own queue entry, and its ID goes to
            // m_completeMission in the same order.
            for (int i = 0; i < _ArrMissionComplete.Count; i++)
            {
                m_completeMission.Add(_ArrMissionComplete[i]);
                AddLobbyWidowProcess(GamePopupType.MisstionReward);
            }
            _ArrMissionComplete.Clear();

            // The event shop uses the same daily gate under its own key.
            string nextString1 = PlayerPrefs.GetString("MonthTimesLimitTimeBinary", DateTime.Now.ToBinary().ToString());
            long totalCountUp1 = long.Parse(nextString1);
            TimeSpan deltaTime1 = Utility.DeltaTime(Utility.CurrentNowTimeBinary(), totalCountUp1);

            if (deltaTime1.TotalSeconds <= 0)
            {
                DateTime nextday = System.DateTime.Now.AddDays(1);
                PlayerPrefs.SetString("MonthTimesLimitTimeBinary", nextday.ToBinary().ToString());

                AddLobbyWidowProcess(GamePopupType.EventShop);
            }

            string strPackageTab = "ShopPackageTab";
            // A negative ShopPackageTab value disables the package popup.
            int nShopPackageTab = Define.Instance.ExternValue.GetInt32(strPackageTab);
            if (nShopPackageTab > -1)
            {
                string nextString5 = PlayerPrefs.GetString("ShopSaleTimeBinary", DateTime.Now.ToBinary().ToString());
                long totalCountSeconds5 = long.Parse(nextString5);
                TimeSpan deltaTime5 = Utility.DeltaTime(Utility.CurrentNowTimeBinary(), totalCountSeconds5);

                bool m_bOpened = deltaTime5.TotalSeconds <= 0;
                if (m_bOpened)
                {
                    AddLobbyWidowProcess(GamePopupType.ShopPackage);
                }
            }

            if (_MainEnterPopup == GamePopupType.StrongWay)
            {
                _MainEnterPopup = GamePopupType.None;
                AddLobbyWidowProcess(GamePopupType.StrongWay);
            }

            // StressBreak shows once while StressPoint is 10000 or more and stage 10 of act 1010
            // is cleared. Dropping below 10000 resets the stored flag, so reaching 10000 again
            // shows it once more.
            int isShowedStressBresk = PlayerPrefs.GetInt("isShowedStressBresk", 0);
            if (iLogin.Inst.StressPoint >= 10000 && isShowedStressBresk == 0)
            {
                if (iLogin.Inst.isClearStage(1010, 10) > 0)
                {
                    PlayerPrefs.SetInt("isShowedStressBresk", 1);
                    AddLobbyWidowProcess(GamePopupType.StressBreak);
                }
            }
            if (iLogin.Inst.StressPoint < 10000)
            {
                PlayerPrefs.SetInt("isShowedStressBresk", 0);
            }
        }
    }
    /// <summary>
    /// Moves any newly completed missions into the queue and arms m_nextPopup when something is
    /// waiting; Update then shows one entry. Message box answers call this again to move on to the
    /// next popup.
    /// </summary>
    public void ShowLobbyWindowProcess()
    {
        if (m_panelTutorial != null)
            return;

        if (_ArrMissionComplete.Count > 0)
        {
            for (int i = 0; i < _ArrMissionComplete.Count; i++)
            {
                m_completeMission.Add(_ArrMissionComplete[i]);
                AddLobbyWidowProcess(GamePopupType.MisstionReward);
            }
            _ArrMissionComplete.Clear();
        }
        
        // Arming only for a non-empty queue keeps UpdateLobbyWindowProcess from reading an empty
        // list.
        if (m_arrPopup.Count > 0)
            m_nextPopup = true;
    }
    /// <summary>
    /// Builds the hot deal panel from Resources under the base camera anchor and initializes it
    /// from UIPanelHotDeal._PurchasedItemID. That ID is then reset to 0.
    /// </summary>
    public void CreateHotDealWindow(int itemID)
    {
        GameObject HotDealPrefab = (GameObject)Instantiate(Resources.Load("TestResources/Prefab/Popup/PanelHotDeal"));
        HotDealPrefab.transform.parent = m_baseCameraAnchor.transform;
        HotDealPrefab.transform.localPosition = new Vector3(0, 0, -500);
        HotDealPrefab.transform.localScale = Vector3.one;
        HotDealPrefab.SetActive( true );

        UIPanelHotDeal hotDeal = HotDealPrefab.GetComponent<UIPanelHotDeal>();
        if (hotDeal != null)
        {
            hotDeal.initialize(UIPanelHotDeal._PurchasedItemID);
        }

        UIPanelHotDeal._PurchasedItemID = 0;
    }

    /// <summary>
    /// Returns 717 when the daily gate stored under a GetPrefsName key is open, the user level is
    /// at least 2, at least 10 counted battles have passed, and the start pack is not owned. It
    /// then resets the counter and moves the gate one day ahead. Example: level 3, counter 12 and
    /// not owned gives 717 with the counter reset to 0; counter 9 gives 0.
    /// </summary>
    int CheckHotDealWindow()
    {
        string nextString1 = PlayerPrefs.GetString(iLogin.Inst.GetPrefsName("StartPackTimeBinary"), DateTime.Now.ToBinary().ToString());
        long totalCountUp1 = long.Parse(nextString1);
        TimeSpan deltaTime1 = Utility.DeltaTime(Utility.CurrentNowTimeBinary(), totalCountUp1);

        if (deltaTime1.TotalSeconds <= 0)
        {
            if (iLogin.Inst.UserLevel >= 2)
            {
                if (_StartPackBattleCount >= 10)
                {
                    if (!_PurchasedStartPack)
                    {
                        _StartPackBattleCount = 0;

                        PlayerPrefs.SetString(iLogin.Inst.GetPrefsName("StartPackTimeBinary"), DateTime.Now.AddDays(1).ToBinary().ToString());

                        return 717;
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Removes every queued MisstionReward entry and empties both mission lists. Other queued
    /// popups keep their order.
    /// </summary>
    public void ClearLobbyMissionPopup()
    {
        while (m_arrPopup.FindIndex(x => x == GamePopupType.MisstionReward) >= 0)
        {
            if (m_arrPopup.Count > 0)
                m_arrPopup.RemoveAt(m_arrPopup.FindIndex(x => x == GamePopupType.MisstionReward));
            else
                break;
        }
        m_completeMission.Clear();
        _ArrMissionComplete.Clear();
    }

    /// <summary>
    /// Shows one popup from the front of the queue. Message boxes carry an attribute number that
    /// ReponseMessageBox uses to pick the follow-up, while scene popups go through
    /// InsertPopupToMain over the current scene. It must only run with a non-empty queue.
    /// </summary>
    void UpdateLobbyWindowProcess()
    {
        // Cleared first, so the next popup waits for another ShowLobbyWindowProcess call.
        m_nextPopup = false;

        GamePopupType type = m_arrPopup[0];
        m_arrPopup.RemoveAt(0);

        switch (type)
        {
            case GamePopupType.DailyCheck:
                InsertPopupToMain( UIPanelAnimScene.GetCurrentScene().name, GamePopupType.DailyCheck);
                break;
            case GamePopupType.InviteFriend:
                OpenMessageBox(KeyTextReader.Instance.Get("AskInviteFriend"), UIPanelMessageBox.MsgType.MB_OKCancel, 60, gameObject);
                break;
            case GamePopupType.ReviewForMarket:
                {
                    string sz = "GoToMarketReview";
                    OpenMessageBox(Localization.instance.Get(sz), UIPanelMessageBox.MsgType.MB_OKCancel, 52, gameObject);
                }
                break;
            case GamePopupType.FacebookLike:
                {
                    string sz = "GoToFBLike";
                    OpenMessageBox(Localization.instance.Get(sz), UIPanelMessageBox.MsgType.MB_OKCancel, 54, gameObject);
                }
                break;
            case GamePopupType.GiveFriendHelp:
                {
                    // The text gets the help count and ten times that count, for example 3 and 30.
                    // Clearing the count stops the check in CreateLobbyWindowProcess from queueing
                    // it again.
                    OpenMessageBox(Localization.instance.Get("HelpCount", iLogin.Inst.CalledCnt, iLogin.Inst.CalledCnt * 10), UIPanelMessageBox.MsgType.MB_OK, 50, gameObject);
                    iLogin.Inst.CalledCnt = 0;
                }
                break;
            case GamePopupType.NeedFacebookLogin:
                {
                    string sz = "WhyNotLoginFB";
                    OpenMessageBox(Localization.instance.Get(sz), UIPanelMessageBox.MsgType.MB_OKCancel, 70, gameObject);
                }
                break;
            case GamePopupType.FacebookInvite:
                InsertPopupToMain(UIPanelAnimScene.GetCurrentScene().name, GamePopupType.FacebookInvite);
                break;
            case GamePopupType.AdviceHardMode:
                OpenMessageBox(Localization.instance.Get("2ActClearFail"), UIPanelMessageBox.MsgType.MB_OKCancel, 80, gameObject);
                break;
            // Shows the oldest pending reward if the reward scene is free; see
            // updateMissionComplete.
            case GamePopupType.MisstionReward:
                updateMissionComplete();
                break;
            case GamePopupType.ShopPackage:
                // Panels loaded from commonData.ab are placed at local z -500 under their anchor.
                GameObject pkgPanel = Define.Instance.LoadPrefabFromAssetBundle("PanelShopSale.prefab", "commonData.ab");
                Define.Instance.CreateUIPanelPrefabs(m_foreCameraAnchor.transform, pkgPanel, new Vector3(0, 0, -500));
                break;
            case GamePopupType.CrossPromotion:
                GameObject crossPanel = Define.Instance.LoadPrefabFromAssetBundle("PanelCrossPromotion.prefab", "commonData.ab");
                Define.Instance.CreateUIPanelPrefabs(m_foreCameraAnchor.transform, crossPanel, new Vector3(0, 0, -500));
                break;
            case GamePopupType.HotDeal:
                CreateHotDealWindow(UIPanelHotDeal._PurchasedItemID);
                break;
            case GamePopupType.VSDefenseRecord:
                InsertPopupToMain(UIPanelAnimScene.GetCurrentScene().name, GamePopupType.VSDefenseRecord);
                break;
            case GamePopupType.StressBreak:
                InsertPopupToMain(UIPanelAnimScene.GetCurrentScene().name, GamePopupType.StressBreak);
                break;
            case GamePopupType.StrongWay:
                InsertPopupToMain(UIPanelAnimScene.GetCurrentScene().name, GamePopupType.StrongWay);
                break;
            case GamePopupType.EventShop:
                InsertPopupToMain(UIPanelAnimScene.GetCurrentScene().name, GamePopupType.EventShop);
                break;
            case GamePopupType.OfferMonth:
                GameObject OfferWindow02 = Define.Instance.LoadPrefabFromAssetBundle("PanelOffer02.prefab", "commonData.ab");
                Define.Instance.CreateUIPanelPrefabs(m_baseCameraAnchor.transform, OfferWindow02, new Vector3(0, 0, -500));
                break;
            case GamePopupType.NickNameTutorial:
                {
                    // Value passed into the localized nickname text.
                    int GIFT_RUBY = 1;
                    OpenMessageBox(Localization.instance.Get("MakeNicName_Free", GIFT_RUBY), UIPanelMessageBox.MsgType.MB_OKCancel, 26, gameObject);
                }
                break;
        }
    }

    #endregion

    #region Update Functions

    /// <summary>
    /// Each OnEnable subscribes the purchase and Twitter events with += and sets the Facebook boast
    /// callbacks. OnDisable undoes these, so enable and disable must stay paired, or handlers would
    /// be added twice.
    /// </summary>
    void OnEnable()
    {
        AudioManager.Instance.StopBGA();
        AudioManager.Instance.PlayBGAClip(m_bgm, true);

        UIMainChatSystem.Instance.SetSocketReceiveObject(m_panelTop.gameObject);
        InAppManager.PurchaseCompleteEvent += PurchaseComplete;
        FacebookManager.Instance.sendBoastComplete = onPostBoastComplete;
        FacebookManager.Instance.sendBoastCancel = onPostBoastCancel;
        FacebookManager.Instance.sendBoastError = onPostBoastError;
        TwitterManager.loginSucceededEvent += onTwitterLoginSucceeded;
        TwitterManager.loginFailedEvent += onTwitterLoginFailed;
        TwitterManager.requestDidFinishEvent += onTwitterSucceededEvent;
        TwitterManager.requestDidFailEvent += onTwitterFailEvent;
    }

    /// <summary>
    /// Clears the cached instance and the clear markers so the next lobby starts fresh. It then
    /// stops the music, clears the scene stack, and removes the handlers added in OnEnable.
    /// </summary>
    void OnDisable()
    {
        _Instance = null;
        _ClearLastStageNo = 0;
        _ClearLastActNo = 0;
        _ClearFirstLastActNo = 0;
        _ClearFirstLastStageNo = 0;
        AudioManager.StopClipAudio(m_bgm);
        UIPanelAnimScene.ClearScene();
        InAppManager.PurchaseCompleteEvent -= PurchaseComplete;
        TwitterManager.loginSucceededEvent -= onTwitterLoginSucceeded;
        TwitterManager.loginFailedEvent -= onTwitterLoginFailed;
        TwitterManager.requestDidFinishEvent -= onTwitterSucceededEvent;
        TwitterManager.requestDidFailEvent -= onTwitterFailEvent;
        FacebookManager.Instance.sendBoastComplete = null;
        FacebookManager.Instance.sendBoastCancel = null;
        FacebookManager.Instance.sendBoastError = null;

        // Removes the animation delegates registered by UIPanelAnimActivity.
        UIPanelAnimActivity.RemoveAnimDelegateFunc();
    }

    /// <summary>
    /// Finds the special shop item with this product ID. For product types 1 and 2, every
    /// UIShopContents in the scene marks that product as purchased. The search stops at the first
    /// matching item.
    /// </summary>
    void CheckInAppPurchasedProductEvent(string product)
    {
        for (int i = 0; i < StaticData.Instance.GetSpecialShop.Count; ++i)
        {
            iShopItem item = StaticData.Instance.GetSpecialShop[i];
            if (item.ProductID == product)
            {
                if (item.ProductType == 1 || item.ProductType == 2)
                {
                    UIShopContents[] contents = FindObjectsOfType<UIShopContents>();
                    if (contents != null && contents.Length > 0)
                    {
                        foreach (UIShopContents panel in contents)
                        {
                            panel.SetBuyButtonPurchased(product);
                        }
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Updates the lobby UI after a purchase. The product string is matched by substring: 717 marks
    /// the start pack owned, and 901 adds a monthly period entry, with both refreshing the main and
    /// team panels. For any product the ad-free object is hidden, and shop buttons and the top
    /// panel are refreshed. It needs a live lobby instance because GetGameMain is dereferenced.
    /// </summary>
    static public void SetPurchaseCompleteEventUI(CPurchaseProductFromCashShopNotify notify)
    {
        string product = notify.strProductID;
        if (product.Contains("717")) // PRODUCT_START
        {
            _PurchasedStartPack = true;
            GetGameMain().m_panelMain.SetPurchaseProductEvent();

            UIPanelMainTeam tramTeam = GameObject.FindObjectOfType<UIPanelMainTeam>() as UIPanelMainTeam;
            if (tramTeam != null)
            {
                tramTeam.SetPurchaseProductEvent();
            }
        }
        else if (product.Contains("901")) // PRODUCT_ADFREE
        {
            // Adds the period entry locally so the UI reflects it without waiting for a reload.
            CPeriodProductInfo pinfo = new CPeriodProductInfo();
            pinfo.eProductType = EPRODUCT_TYPE.Monthly;
            pinfo.i32ProductID = 901;
            pinfo.i32RemainExpireTime = 2592000;            //30*24*3600
            iLogin.Inst.ArrPeriodProductInfo.Add( pinfo );

            GetGameMain().m_panelMain.SetPurchaseProductEvent( );

            UIPanelMainTeam tramTeam = GameObject.FindObjectOfType<UIPanelMainTeam>() as UIPanelMainTeam;
            if (tramTeam != null)
            {
                tramTeam.SetPurchaseProductEvent();
            }
        }

        if (GetGameMain().m_panelMain != null)
        {
            GetGameMain().m_panelMain.m_adFree.SetActive(false);
        }

        GetGameMain().CheckInAppPurchasedProductEvent(product);
        GetGameMain().update_panelMainTopPanel();
    }

    /// <summary>
    /// Handles purchase results only while a restore is pending. The flag is cleared first, so a
    /// second event is ignored.
    /// </summary>
    void PurchaseComplete(CPurchaseProductFromCashShopNotify notify, string errorMsg)
    {
        if (!m_isPurchaseRestore)
            return;

        m_isPurchaseRestore = false;

        if (notify.Result)
        {
            iLogin.Inst.IsPurchased = true;
            UIPanelShopPresentResult._FriendUID = string.Empty;

            // A mail count of -1 or less means none was sent.
            if (notify.i16MailCnt > -1)
                iLogin.Inst.MailCnt = notify.i16MailCnt;

            // A negative VIP point means no VIP change. Otherwise the VIP data is copied and the
            // three ad-related flags are cleared.
            if (notify.i32VIPPoint >= 0)
            {
                iLogin.Inst.vipInfo.u8VIPLvl = notify.u8VIPLvl;
                iLogin.Inst.vipInfo.i32VIPPoint = notify.i32VIPPoint;
                iLogin.Inst.IsNotVIP = false;
                iLogin.Inst.IsCPM_Full = iLogin.Inst.IsCPM_StageEnd = iLogin.Inst.IsCPM_Mission = false;
            }
            // Currency totals are copied before the UI refresh below reads them.
            add_arrPaymentInfo(ref notify.cResultInfo.listPaymentInfo);
            SetPurchaseCompleteEventUI(notify);

            // update contents counts by vip level.
            UpdateVIPContents(ref notify.cVIPRewardContentsCntInfo);

            StaticData.Instance.SetPeriodProductInfos();

            // A hot deal bought while logged out of Facebook queues the login prompt, which
            // appears on the next ShowLobbyWindowProcess.
            if (UIPanelHotDeal._Purchased)
            {
                UIPanelHotDeal._Purchased = false;
                if (!FB.IsLoggedIn)
                {
                    AddLobbyWidowProcess(GamePopupType.NeedFacebookLogin);
                }

            }
        }
        else
        {
            // On failure the loading indicator stops and the error text is shown with attribute 0.
            StopNetworkLoading();
            OpenMessageBox(errorMsg, UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }
    }

    /// <summary>
    /// Refreshes the top panel values and its ads button.
    /// </summary>
    public void update_panelMainTopPanel()
    {
        m_panelTop.set_display();

        m_panelTop.CheckAdsButtonType();
    }

    /// <summary>
    /// Destroys and uncaches the first army model that matches the character's ID, PvP team index
    /// and party index. Non-army entries are not removed by this method.
    /// </summary>
    public void removeArrTeamCharacter3D(iCharacterInfo ib)
    {
        for (int i = 0; i < m_arrTeamCharacter3D.Count; i++)
        {
            iCharacter3D c3d = m_arrTeamCharacter3D[i];
            if (c3d.CharID == ib.CharID && c3d.isArmy == true && c3d.PvPPartyIdx == ib.PvPBattleTeamIdx && c3d.PartyIdx == ib.PartyIdx)
            {
                DestroyImmediate(c3d.Model);
                m_arrTeamCharacter3D.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Destroys every cached model not used by the current party or PvP team. A model survives if,
    /// for some slot j from 0 to 2, it matches the join character there with PartyIdx j+1 and the
    /// same awaken state, matches the PvP character with PvPPartyIdx j+1, or has excludeChar as its
    /// ID. Both arrays need at least three entries.
    /// </summary>
    public void adjustment_character3d(int excludeChar)
    {
        for (int i = 0; i < m_arrTeamCharacter3D.Count; i++)
        {
            iCharacter3D c3d = m_arrTeamCharacter3D[i];
            bool isDelete = false;
            for (int j = 0; j < 3; j++)
            {
                iCharacterInfo ibjoin = iLogin.Inst.ArrJoinChars[j];
                if (ibjoin.CharID > 0)
                {
                    // Example: party slot index 1 holds CharID 15 awakened, so a cached CharID 15
                    // with PartyIdx 2 and isAwaken true is kept.
                    if (c3d.CharID == ibjoin.CharID && c3d.PartyIdx == (j + 1) && c3d.isAwaken == ibjoin.bIsAwakening)
                    {
                        isDelete = true;
                        break;
                    }
                }
                iCharacterInfo ibpvp = iLogin.Inst.ArrPvPChars[j];
                if (ibpvp.CharID > 0)
                {
                    if (c3d.CharID == ibpvp.CharID && c3d.PvPPartyIdx == (j + 1) && c3d.isAwaken == ibpvp.bIsAwakening)
                    {
                        isDelete = true;
                        break;
                    }
                }
                if (c3d.CharID == excludeChar)
                {
                    isDelete = true;
                    break;
                }
            }
            if (!isDelete)
            {
                DestroyImmediate(c3d.Model);
                // The i-- makes the loop examine the element that shifted into this index.
                m_arrTeamCharacter3D.RemoveAt(i--);
            }
        }
    }
    /// <summary>
    /// Puts the model for ib under parent, reusing a cached model when possible. A CharID of 0
    /// leaves parent untouched.
    /// </summary>
    public void load_character(iCharacterInfo ib, Transform parent, int layer, bool isArmy, bool isZScale = false)
    {
        if (ib.CharID == 0)
        {
            return;
        }
        #region delete prev character models...
        int appID = ib.PartyIdx;
        int pvpID = ib.PvPBattleTeamIdx;

        // Any model already under parent is parked if it is cached or destroyed if not, so parent
        // ends up holding one model.
        Animator ani = parent.GetComponentInChildren<Animator>();
        if (ani != null)
        {
            bool isDelete = false;
            for (int i = 0; i < m_arrTeamCharacter3D.Count; i++)
            {
                iCharacter3D c3d = m_arrTeamCharacter3D[i];
                if (c3d.Model == ani.gameObject)
                {
                    isDelete = true;
                    break;
                }
            }
            if (isDelete)
            {
                // keep character instance...
                ani.gameObject.transform.parent = this.gameObject.transform;
                // Parked models sit under this object at x and z 100000, out of view, until they
                // are reused.
                ani.gameObject.transform.localPosition = new Vector3(100000, 0, 100000);
            }
            else
            {
                DestroyImmediate(ani.gameObject);
            }
        }
        #endregion

        #region find exist model
        int idx = -1;
        for (int i = 0; i < m_arrTeamCharacter3D.Count; i++)
        {
            iCharacter3D c3d = m_arrTeamCharacter3D[i];
            // The cache key includes isArmy, so the same character can be cached once as army and
            // once as not.
            if (c3d.CharID == ib.CharID && c3d.PartyIdx == appID && c3d.PvPPartyIdx == pvpID && c3d.isArmy == isArmy)
            {
                idx = i;
                break;
            }
        }

        if (idx > -1)
        {
            // A cached model with the wrong awaken state is discarded and rebuilt, so the
            // awakening effect matches ib.
            if (m_arrTeamCharacter3D[idx].isAwaken != ib.bIsAwakening)
            {
                //remove awaken status...
                idx = -1;
                removeArrTeamCharacter3D(ib);
            }
        }

        // find exist model
        if (idx > -1)
        {
            GameObject go = m_arrTeamCharacter3D[idx].Model;
            go.transform.parent = parent;
            go.transform.localScale = Vector3.one;
            // Angle 0 about up is the identity rotation, which resets any rotation left from the
            // last parent.
            go.transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
            go.transform.localPosition = Vector3.zero;
            // The layer is set recursively so the whole model renders in the camera that draws
            // parent.
            Define.Instance.changeLayersRecursively(go, layer);


            Character ch = go.GetComponent<Character>();

            if (go != null)
            {
                ch.SetCharTexture(ref ib);
            }
        }
        else
        {
            #region load prefab and create new character
            // SubAssetID is formatted to four digits; for example, 7 becomes 0007.
            GameObject prefabGO = Define.Instance.CreateObjectFromAssets(ib.AssetID, ib.SubAssetID.ToString("D4"));
            Character ch = prefabGO.GetComponent<Character>();
            // Hand position, character info, texture and animator are set up before the model is
            // parented.
            ch.SetOutGameObjectHandPosition(ib.AssetID, ib.SubAssetID);
            ch.SetCharacterInfo(ib);
            ch.SetCharTexture(ref ib);
            ch.RefereshAnimatorController();

            if (prefabGO != null)
            {
                prefabGO.transform.parent = parent.transform;
                prefabGO.transform.localScale = Vector3.one;
                prefabGO.transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
                prefabGO.transform.localPosition = Vector3.zero;
                Define.Instance.changeLayersRecursively(prefabGO, layer);

                // restore character....
                iCharacter3D c3d;
                c3d = new iCharacter3D();
                c3d.CharID = ib.CharID;
                c3d.Model = prefabGO;
                c3d.PartyIdx = appID;
                c3d.PvPPartyIdx = pvpID;
                c3d.isArmy = isArmy;
                c3d.isAwaken = ib.bIsAwakening;

                if (ib.bIsAwakening)
                {
                    BaseCharacter bchar = c3d.Model.GetComponent<BaseCharacter>();
                    if (bchar != null)
                    {
                        // The effect index is ElementalType minus one, clamped at 0. Type 3 uses
                        // index 2, and types 0 and 1 both use index 0.
                        int i = ib.ElementalType - 1;					
                        if( i < 0 )
                            i = 0;

                        GameObject eftEnchantSuper = (GameObject)Instantiate(m_eftEnchantSuper[i]);
                        eftEnchantSuper.transform.parent = bchar.GetTranscendReinForceObjectPosition.transform;
                        eftEnchantSuper.transform.localPosition = Vector3.zero;
                        eftEnchantSuper.transform.localScale = Vector3.one;
                        eftEnchantSuper.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0)); // rightside...
                        eftEnchantSuper.layer = layer;
                    }
                }
                // Only newly built models are added here; reused ones are already in the cache.
                m_arrTeamCharacter3D.Add(c3d);
            }
            #endregion
        }
        #endregion

        // Stretches parent depth to eleven times its y scale. For example, y 2 gives z 22, and x
        // and y are unchanged.
        if (isZScale)
        {
            Vector3 scale = parent.localScale;
            scale.z = scale.y * 11.0f;
            parent.localScale = scale;
        }
    }

    /// <summary>
    /// Turns off root motion on any animator given, and sets the Groggy parameter only when the
    /// animator has at least 3 layers. A null animator is ignored.
    /// </summary>
    public void apply_characterAnim(Animator TempAnimator, bool isGroggy = false)
    {
        if (TempAnimator != null)
        {
            TempAnimator.applyRootMotion = false;       // set false for Idle Sitting Animation (All Character)

            if (TempAnimator.layerCount >= 3)               //for check main team animator (*3)
            {
                if (isGroggy)
                {
                    TempAnimator.SetBool("Groggy", true);
                }
                else
                {
                    TempAnimator.SetBool("Groggy", false);
                }
            }
        }
    }

    /// <summary>
    /// Loads the lobby music from SoundBGM.ab into m_bgm.
    /// </summary>
    void load_audioClip()
    {
        Define.Instance.LoadAudioClipFromAssetBundle("BGM_Create.ogg", "SoundBGM.ab", out m_bgm);
    }
    #endregion
    #region GUIFunctions
    /// <summary>
    /// Clears AutoFadeLevel._StartAsyncLoading once this lobby draws its GUI.
    /// </summary>
    void OnGUI()
    {
        if (AutoFadeLevel._StartAsyncLoading)
        {
            AutoFadeLevel._StartAsyncLoading = false;
        }
    }
    /// <summary>
    /// Escape is accepted only when no tutorial panel, back block, loading panel, click cooldown or
    /// fade is active.
    /// </summary>
    public bool isKeyUpEscapeKey()
    {
        if (m_panelTutorial != null)
            return false;

        if ( _isBlockBackspace || m_panel_loading.gameObject.activeSelf || UIEventListener._OnClickEnabledTime > 0.0f || AutoFadeLevel.Fading)
            return false;

        if (isEscapeKey() == true)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Ignored while panel animations run or while any object tagged PopupWindow exists. With more
    /// than one scene stacked it goes back one scene; with the lobby alone it opens the quit scene.
    /// </summary>
    void UpdateEscapeKey()
    {
        if (UIPanelAnimListener.Instance.GetAnimPanelCount() > 0)
            return;

        // The click cooldown is checked again for an exact 0.
        if (isKeyUpEscapeKey() && UIEventListener._OnClickEnabledTime == 0.0f)
		{
			GameObject popup = GameObject.FindWithTag("PopupWindow");
			if(popup != null)
				return;

            if (UIPanelAnimScene._PanelsLayer.Count > 1)
            {
                m_GoPrevious.onAnimActivityPreviousRestore();
            }
            else
            {
                UIPanelAnimScene scene = find_UIPanelAnimScene("100Quit");
                scene.onBeginEvent();
            }
        }
    }
    #endregion

    #region Functions
    /// <summary>
    /// Removes only the first occurrence of missionID.
    /// </summary>
    public void RemoveMissionComplete(int missionID)
    {
        for (int i = 0; i < _ArrMissionComplete.Count; i++)
        {
            if(_ArrMissionComplete[i] == missionID)
            {
                _ArrMissionComplete.RemoveAt(i);
                break;
            }
        }
    }
    public void ClearCompletedMissionList()
    {
        _ArrMissionComplete.Clear();
    }
    /// <summary>
    /// Starts the reward scene for the oldest mission ID when the scene's first intro panel is
    /// missing or inactive. If the scene is busy, nothing is shown and the ID stays, although the
    /// queue entry that led here has already been used.
    /// </summary>
    void updateMissionComplete()
    {
        if (m_completeMission.Count == 0)
            return;

        if (m_missionRewardScene.m_introPanelBehaviour[0] == null || !m_missionRewardScene.m_introPanelBehaviour[0].gameObject.activeSelf)
        {
            playAudioClip("UI_CompletePopUp.ogg");

            // The reward panel reads the mission ID from this static field before the scene
            // begins.
            UIPanelMissionReward._EnterMissionIdnr = m_completeMission[0];
            m_missionRewardScene.onBeginEvent();
            m_completeMission.RemoveAt(0);
        }
    }
    /// <summary>
    /// Each frame runs escape handling, at most one queued popup, the fade, the info popup toggle,
    /// the reserved sound and deferred message boxes, in that order.
    /// </summary>
    void Update()
    {
        UpdateEscapeKey();
        if (m_nextPopup)
        {
            UpdateLobbyWindowProcess();
        }
        if (m_fadeAlpha.alpha > 0.0f && !AutoFadeLevel.Instance.m_Fading)
        {
            // At 0.02 per frame, a full fade from 1 takes 50 frames.
            m_fadeAlpha.alpha -= 0.02f;

            if (m_fadeAlpha.alpha <= 0.0f)
            {
                m_fadeAlpha.alpha = 0.0f;
                m_fadeAlpha.gameObject.SetActive(false);
            }
        }
        // A negative timer means show_info_popupwindow or show_info_popupwindowEquip armed a
        // toggle. Setting 0.1 stops another toggle on the next frame.
        if (m_timer_show_popupinfo < 0.0f)
        {
            m_timer_show_popupinfo = 0.1f;
            if (m_popupInfoType == iPopupInfoType.SkillInfo)
            {
                m_panelInfoSkill.gameObject.SetActive(!m_panelInfoSkill.gameObject.activeSelf);
            }
            else if (m_popupInfoType == iPopupInfoType.OptionInfo)
            {
                m_panelInfoOption.gameObject.SetActive(!m_panelInfoOption.gameObject.activeSelf);
            }
            else if (m_popupInfoType == iPopupInfoType.EquipInfo)
            {
                m_panelInfoEquip.gameObject.SetActive(!m_panelInfoEquip.gameObject.activeSelf);
            }
        }
        // Counts down by frame time. A later playAudioClipReserve call replaces both the pending
        // clip and its delay.
        if(0.0f < m_timer_reserveAudio)
        {
            m_timer_reserveAudio -= Time.deltaTime;
            if(0.0f >= m_timer_reserveAudio)
            {
                m_timer_reserveAudio = 0.0f;
                playAudioClip(m_reserveAudioIndex);
            }
        }

        // Opening the box here rather than in the network callback delays it to the next frame.
        if (m_msgboxIndex > 0)
        {
			switch(m_msgboxIndex)
			{
			case 800:
				OpenMessageBox( Localization.instance.Get("ReviewRewardObtained"), UIPanelMessageBox.MsgType.MB_OK, 50, gameObject);
				break;
			}
            m_msgboxIndex = 0;
        }
    }

    /// <summary>
    /// Calls SetActive only when the state would change.
    /// </summary>
    public void set_gameObject(GameObject obj, bool isEnable)
    {
        if (isEnable != obj.activeSelf)
        {
            obj.SetActive(isEnable);
        }
    }

    // callback from messagebox selected
    public override void ReponseMessageBox(int clickType)
    {
        // Click type 1 counts as confirm, and the stored attribute says which box was answered. 50
        // and 75 continue the queue, 52 and 54 request a review reward, 60 opens the friend scene,
        // and 70 starts Facebook login. 80 prepares hard mode and closes the team panel, 2000
        // resets to Title, 3000 logs out of Facebook, 3001 finishes logout as a guest, and 26
        // opens the nickname editor.
        if (1 == clickType)
        {
			if(UIPanelMessageBox.m_attribute == 50)
			{
				ShowLobbyWindowProcess();
			}
			else if(UIPanelMessageBox.m_attribute == 52)
			{
				StartNetworkLoading();
				// The queue resumes in RewardForReviewCallback or through the reward box that
				// callback defers.
				ReqRewardForReview(EREVIEW_TYPE.eReviewType_Google);
			}
			else if(UIPanelMessageBox.m_attribute == 54)
			{
				StartNetworkLoading();
				ReqRewardForReview(EREVIEW_TYPE.eReviewType_FaceBook);
				// Opens a web page right after sending the request; the reward result arrives
				// separately.
				Application.OpenURL( "https://fanpage.example/game");
			}
            else if (UIPanelMessageBox.m_attribute == 60)
            {
                UIPanelFriend._ForceTab = 1;
                m_GoFriend.SendMessage("onAnimActivityTriggerEvent");
            }
            else if (UIPanelMessageBox.m_attribute == 70)
            {
                LoginFacebook();
            }
            else if (UIPanelMessageBox.m_attribute == 75)
            {
                ShowLobbyWindowProcess();
            }
            else if (UIPanelMessageBox.m_attribute == 80)
            {
                // Entry 1 of m_selectDifficulty is set before the team panel closes, so the next
                // screen uses hard mode.
                m_selectAct = 1011; // 3rd episode, story hardmode...
                m_selectDifficulty[1] = 1;
                UIPanelMainTeam teampanel = m_panelMain.GetPanelMainTeam();
                teampanel.onClickClose(teampanel.m_BtnClose);
            }
            else if (UIPanelMessageBox.m_attribute == 2000)
            {
                UIPanelOption.SetInitializeGame();

                Define.Instance.LoadSceneLevel("Title");
            }
            else if (UIPanelMessageBox.m_attribute == 3000)  // logout
            {
                // Logout only runs when Facebook reports a login; m_bIsErrorLogout false makes
                // onLogoutComplete report the result.
                if (FB.IsLoggedIn)
                {
                    m_bIsErrorLogout = false;
                    FacebookManager.Instance.logoutComplete = onLogoutComplete;
                    FacebookManager.Instance.CallFBLogout();
                }
            }
            else if (UIPanelMessageBox.m_attribute == 3001)  // logout complete
            {
                // True also clears the stored login and agreement data.
                ResetLogin(EPLATFORM_TYPE.ePlatformType_Guest, true);
            }
            else if (UIPanelMessageBox.m_attribute == 26)
            {
                InsertPopupToMain(UIPanelAnimScene.GetCurrentScene().name, GamePopupType.NickNameTutorial);
            }
		}
        else
        {
            // On other answers only these attributes resume the queue. Others, such as 26 and 70,
            // leave the remaining popups waiting for the next ShowLobbyWindowProcess call.
            if (UIPanelMessageBox.m_attribute == 51 || UIPanelMessageBox.m_attribute == 52 ||
                UIPanelMessageBox.m_attribute == 53 || UIPanelMessageBox.m_attribute == 54 ||
                UIPanelMessageBox.m_attribute == 60 || UIPanelMessageBox.m_attribute == 80)
            {
                ShowLobbyWindowProcess();
            }
        }
    }
    /// <summary>
    /// The callback is registered before the request is sent, so the reply reaches
    /// RewardForReviewCallback.
    /// </summary>
    void ReqRewardForReview(EREVIEW_TYPE eType)
    {
        WebClient.Instance.EventDelegate.OnRewardReview = RewardForReviewCallback;
        CRewardReviewRequest notify = new CRewardReviewRequest();
        notify.eReviewType = eType;
        WebClient.Instance.Command.RewardReview(notify);
    }
    /// <summary>
    /// Nothing happens while the skill panel is shown. SkillInfo and OptionInfo both use a
    /// UIPanelInfoSkill component, and equipment has its own method. The panel is filled, placed
    /// and armed, and Update then toggles it on.
    /// </summary>
    public void show_info_popupwindow(iPopupInfoType type, Vector3 pos, string strName, string strComment, string strMaxLv, int needSkillGrade = 0)
    {
        if (m_panelInfoSkill.gameObject.activeSelf)
            return;

        UIPanelInfoSkill panel = null;
        if (type == iPopupInfoType.SkillInfo)
        {
            panel = m_panelInfoSkill.GetComponent<UIPanelInfoSkill>();
        }
        else if (type == iPopupInfoType.OptionInfo)
        {
            panel = m_panelInfoOption.GetComponent<UIPanelInfoSkill>();
        }

        panel.initialize(strName, strComment, strMaxLv, needSkillGrade);
        panel.transform.position = pos;

        m_popupInfoType = type;
        m_timer_show_popupinfo = -1.0f;
    }
    /// <summary>
    /// Equipment version of show_info_popupwindow. It returns if the panel is already shown, fills
    /// the equip slot in popup mode, places it and arms the toggle.
    /// </summary>
    public void show_info_popupwindowEquip(Vector3 pos, ref iEquip equip)
    {
        if (m_panelInfoEquip.gameObject.activeSelf)
            return;

        m_panelInfoEquip.set_popupwindow(true);
        m_panelInfoEquip.initialize(ref equip);
        m_panelInfoEquip.transform.position = pos;

        m_popupInfoType = iPopupInfoType.EquipInfo;
        m_timer_show_popupinfo = -1.0f;
    }
    /// <summary>
    /// Hides any info panel that is shown and disarms the toggle by setting the timer to 0.
    /// </summary>
    public void hide_info_popupwindow()
    {
        if (m_panelInfoSkill.gameObject.activeSelf)
        {
            m_panelInfoSkill.gameObject.SetActive(false);
            m_timer_show_popupinfo = 0.0f;
        }
        if (m_panelInfoOption.gameObject.activeSelf)
        {
            m_panelInfoOption.gameObject.SetActive(false);
            m_timer_show_popupinfo = 0.0f;
        }
        if (m_panelInfoEquip.gameObject.activeSelf)
        {
            m_panelInfoEquip.gameObject.SetActive(false);
            m_timer_show_popupinfo = 0.0f;
        }
    }
    /// <summary>
    /// Stops only clips that playAudioClip has already cached.
    /// </summary>
    public void stopAudioClip(string strAudio)
    {
        if (m_audioClip.ContainsKey(strAudio))
        {
            AudioManager.Instance.StopAudioClip(m_audioClip[strAudio]);
        }
    }

    /// <summary>
    /// Only one clip can be reserved at a time; Update plays it after delayTime seconds.
    /// </summary>
    public void playAudioClipReserve(string strAudio, float delayTime)
    {
        m_timer_reserveAudio = delayTime;
        m_reserveAudioIndex = strAudio;
    }

    /// <summary>
    /// Loads the clip from OutgameSound.ab on first use and caches it by name, then plays it once
    /// or looped. With no arguments it plays the button sound.
    /// </summary>
    public void playAudioClip(string strAudio = "UI_Button.ogg", bool isLoop = false)
    {
        if (!m_audioClip.ContainsKey(strAudio))
        {
            AudioClip clip;
            Define.Instance.LoadAudioClipFromAssetBundle(strAudio, "OutgameSound.ab", out clip);
            m_audioClip.Add(strAudio, clip);
        }

        if (m_audioClip.ContainsKey(strAudio))
        {
            if (isLoop)
                AudioManager.Instance.PlayAudioClip(m_audioClip[strAudio], true, true);
            else
                AudioManager.Instance.PlayAudioClip(m_audioClip[strAudio]);
        }
    }

    /// <summary>
    /// Formats remaining seconds as days, hours and minutes followed by the remain text, leaving
    /// out zero parts. Example: 90061 seconds gives 1 day, 1 hour and 1 minute, while anything
    /// under 60 seconds shows 1 minute.
    /// </summary>
    public string getRemainSecTimeToString(int remainSec)
    {
        int sec = remainSec;
        int day = sec / (24 * 3600);
        int hour = (sec - day * 24 * 3600) / 3600;
        // Minutes are what is left after whole days and hours, rounded down by integer division.
        int min = (sec - (day * 24 * 3600 + hour * 3600)) / 60;

        string ret = string.Empty;

        if (sec < 60)
        {
            ret += Localization.instance.Get("Minute", 1);
        }
        else
        {
            if (day > 0) ret += Localization.instance.Get("Day", day);
            if (hour > 0) ret += Localization.instance.Get("Hour", hour);
            if (min > 0) ret += Localization.instance.Get("Minute", min);
        }
        ret += " " + Localization.instance.Get("Remain");
        return ret;
    }

    /// <summary>
    /// While a tutorial runs, recreates its panel if none exists and the page is above 0, then
    /// returns 0. Otherwise it returns the first mode not yet opened whose unlock stage is cleared:
    /// 10 for 3vs3, 20 for the building, 30 for 5vs5, or 0. Example: 3vs3 flag 1, building flag 0
    /// and stage 2 of act 1020 cleared gives 20. isPopProcess also resumes the popup queue.
    /// </summary>
    public int CheckDidEndedAppearAnim( bool isPopProcess )
    {
        if (UIPanelTutorial.isRunning())
        {
            if (m_panelTutorial == null)
            {
                UIPanelTutorial.ResetPosition();
                int curPageIdx = UIPanelTutorial.GetCurrentPage();
                if (curPageIdx > 0)
                {
                    // Placed at local z -520 under the fore anchor.
                    GameObject tutorialObj = (GameObject)Instantiate(Resources.Load("TestResources/Prefab/Tutorials/PanelTutorial"));
                    tutorialObj.transform.parent = m_foreCameraAnchor.transform;
                    tutorialObj.transform.localPosition = new Vector3(0, 0, -520);
                    tutorialObj.transform.localScale = Vector3.one;
                    tutorialObj.SetActive(true);
                    if (tutorialObj.activeSelf)
                    {
                        m_panelTutorial = tutorialObj.GetComponent<UIPanelTutorial>();
                        m_panelTutorial.EnterPanel();
                    }
                }
            }

            return 0;
        }

        // Flags are read under keys built by GetPrefsName; ResetLogin sets them back to 0.
        int open3vs3 = PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpened3vs3Mode"), 0);
        int openMuhan = PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenMuhanBuilding"), 0);
        int open5vs5 = PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpened5vs5Mode"), 0);
        int gotoState = 0;
        if (open3vs3 == 0 && iLogin.Inst.isClearStage(1010, 8) > 0)
        {
            gotoState = 10;
        }
        else if (openMuhan == 0 && iLogin.Inst.isClearStage(1020, 2) > 0)
        {
            gotoState = 20;
        }
        else if (open5vs5 == 0 && iLogin.Inst.isClearStage(1020, 9) > 0)
        {
            gotoState = 30;
        }

        if (isPopProcess)
            ShowLobbyWindowProcess();

        return gotoState;
    }
    /// <summary>
    /// Linear search of the gem notification list.
    /// </summary>
    public static bool findNewGetGem(int slot)
    {
        foreach (int n in _EnableNotifyGem)
            if (n == slot)
                return true;

        return false;
    }
    /// <summary>
    /// Removes the slot and saves the list. When the list becomes empty, -1 is saved as its only
    /// entry and then removed from memory, so the stored array is [-1] while the list in memory is
    /// empty.
    /// </summary>
    public static void removeNewGetGem(int slot)
    {
        for (int i = 0; i < _EnableNotifyGem.Count; i++)
        {
            if (_EnableNotifyGem[i] == slot)
            {
                _EnableNotifyGem.RemoveAt(i);

                if (_EnableNotifyGem.Count <= 0)
                {
                    _EnableNotifyGem.Add(-1);
                    PlayerPrefsX.SetIntArray("_EnableNotifyGem", _EnableNotifyGem.ToArray());
                    _EnableNotifyGem.RemoveAt(0);
                }
                else
                {
                    PlayerPrefsX.SetIntArray("_EnableNotifyGem", _EnableNotifyGem.ToArray());
                }
                break;
            }
        }
    }
    /// <summary>
    /// Adds a slot once and saves the whole list; duplicates are ignored.
    /// </summary>
    public static void addNewGetGem(int slot)
    {
        for (int i = 0; i < _EnableNotifyGem.Count; i++)
            if (_EnableNotifyGem[i] == slot) return;

        _EnableNotifyGem.Add(slot);
        PlayerPrefsX.SetIntArray("_EnableNotifyGem", _EnableNotifyGem.ToArray());
    }

    public static bool findNewGetEquip(int slot)
    {
        foreach (int n in _EnableNotifyEquip)
            if (n == slot)
                return true;

        return false;
    }
    /// <summary>
    /// Equipment version of removeNewGetGem, including the stored [-1] when the list empties.
    /// </summary>
    public static void removeNewGetEquip(int slot)
    {
        for (int i = 0; i < _EnableNotifyEquip.Count; i++)
        {
            if (_EnableNotifyEquip[i] == slot)
            {
                _EnableNotifyEquip.RemoveAt(i);

                if (_EnableNotifyEquip.Count <= 0)
                {
                    _EnableNotifyEquip.Add(-1);
                    PlayerPrefsX.SetIntArray("_EnableNotifyEquip", _EnableNotifyEquip.ToArray());
                    _EnableNotifyEquip.RemoveAt(0);
                }
                else
                {
                    PlayerPrefsX.SetIntArray("_EnableNotifyEquip", _EnableNotifyEquip.ToArray());
                }
                break;
            }
        }
    }
    /// <summary>
    /// Adds an equipment slot once and saves the whole list.
    /// </summary>
    public static void addNewGetEquip(int slot)
    {
        for (int i = 0; i < _EnableNotifyEquip.Count; i++)
            if (_EnableNotifyEquip[i] == slot) return;

        _EnableNotifyEquip.Add(slot);
        PlayerPrefsX.SetIntArray("_EnableNotifyEquip", _EnableNotifyEquip.ToArray());
    }

    public static bool findNewGetCharacter(int slot)
    {
        foreach (int n in _EnableNotifyCharacter)
            if (n == slot)
                return true;

        return false;
    }
    /// <summary>
    /// Unlike the gem and equipment versions, the saved array can be empty after the last slot is
    /// removed.
    /// </summary>
    public static void removeNewGetCharacter(int slot)
    {
        for (int i = 0; i < _EnableNotifyCharacter.Count; i++)
        {
            if (_EnableNotifyCharacter[i] == slot)
            {
                _EnableNotifyCharacter.RemoveAt(i);
                PlayerPrefsX.SetIntArray("_EnableNotifyCharacter", _EnableNotifyCharacter.ToArray());
                break;
            }
        }
    }
    public static void addNewGetCharacter(int slot)
    {
        for (int i = 0; i < _EnableNotifyCharacter.Count; i++)
            if (_EnableNotifyCharacter[i] == slot) return;

        _EnableNotifyCharacter.Add(slot);
        PlayerPrefsX.SetIntArray("_EnableNotifyCharacter", _EnableNotifyCharacter.ToArray());
    }

    /// <summary>
    /// Replaces the mailbox only when arrInfo has entries; an empty or null list leaves the current
    /// mailbox. Each mail is inserted at index 0, which reverses the order: A, B, C becomes C, B,
    /// A.
    /// </summary>
    public static void add_maildata(ref List<CMailBoxInfo> arrInfo)
    {
        if (arrInfo != null && arrInfo.Count > 0)
        {
            iLogin.Inst.ArrMailBox.Clear();

            foreach (CMailBoxInfo cInfo in arrInfo)
            {

                iMailBoxInfo info;
                info = new iMailBoxInfo();
                info.MailID = cInfo.i64MailID;
                info.PaymentType = (int)cInfo.ePaymentType;
                info.ItemID = cInfo.i32ItemID;
                info.ItemCnt = cInfo.i32ItemCnt;
                info.ExtraComments = cInfo.strExtraComments;
                info.CanExpired = cInfo.bCanExpired;
                info.NickName = cInfo.strNickName;
                // A negative time leaves RemainExpireSec at its default.
                if (cInfo.i32RemainExpireTime > -1)
                    info.RemainExpireSec = cInfo.i32RemainExpireTime;

                iLogin.Inst.ArrMailBox.Insert(0, info);
            }
        }
    }
    /// <summary>
    /// Rebuilds the refresh list, clearing it even when listInfos is null. Each entry stores an
    /// absolute time, for example 3600 seconds becomes one hour from now, plus the realtime clock
    /// at receipt.
    /// </summary>
    public static void add_arrRefreshFriendtimeInfo(ref List<CRefreshFriendTimeInfo> listInfos)
    {
        iLogin.Inst.ArrRefreshFriendTimeInfo.Clear();
        if (listInfos != null)
        {
            for (int iSize = listInfos.Count, i = 0; i < iSize; i++)
            {
                if (listInfos[i] != null)
                {
                    iRefreshFriendTimeInfo rInfo;
                    rInfo = new iRefreshFriendTimeInfo();
                    rInfo.UID = listInfos[i].i64FriendPID;
                    rInfo.RefreshFriendType = listInfos[i].u8RefreshType;
                    rInfo.RemainRefreshSec = listInfos[i].i32RemainRefreshTime;
                    rInfo.realtimeSinceWakeup = Time.realtimeSinceStartup;

                    rInfo.RemainRefreshTime = DateTime.Now.AddSeconds(rInfo.RemainRefreshSec);
                    iLogin.Inst.ArrRefreshFriendTimeInfo.Add(rInfo);
                }
            }
        }
    }
    /// <summary>
    /// Type 1 sets gold, 0 sets diamonds and 2 sets social points; any other type only refreshes
    /// the top panel.
    /// </summary>
    public void update_moneyInfo(int moneyType, int moneyAmount)
    {
        if (moneyType == 1)
        {
            iLogin.Inst.GameMoney = moneyAmount;
        }
        else if (moneyType == 0)
        {
            iLogin.Inst.Diamond = moneyAmount;
        }
        else if (moneyType == 2)
        {
            iLogin.Inst.SocialPoint = moneyAmount;
        }

        m_panelTop.set_display();
    }
    /// <summary>
    /// Fills the time label for a special act. Positive remaining seconds use texts 1 to 3 and
    /// return true, zero uses text 7, and negative values use texts 4 to 6 on the absolute time.
    /// Example: 93784 seconds shows text 1 with 1 day and 2 hours. It returns false when the act is
    /// missing or its time is not positive.
    /// </summary>
    public static bool SetSpecialActTimeInfo(int actID, UILabel strTime, UISprite strBack)
    {
        bool found = false;
        foreach (iActData actInfo in StaticData.Instance.GetSpecialAct)
        {
            if (actInfo.ActID == actID)
            {
                int remainSec = (int)actInfo.RemainOpenSec;
                TimeSpan timeSpan = TimeSpan.FromSeconds(Mathf.Abs((float)actInfo.RemainOpenSec));
                if (remainSec == 0 && strTime != null)
                {
                    strTime.text = Localization.instance.Get("RemainSpecialActOpenSec7");
                    if (strTime != null) strTime.color = Color.black;
                    if (strBack != null) strBack.color = Color.white;
                }
                else if (remainSec > 0)
                {
                    if (strTime != null) strTime.color = Color.black;
                    if (strBack != null) strBack.color = Color.white;
                    if (strTime != null)
                    {
                        if (timeSpan.Days > 0)
                        {
                            strTime.text = Localization.instance.Get("RemainSpecialActOpenSec1", timeSpan.Days, timeSpan.Hours);
                        }
                        else if (timeSpan.Hours > 0)
                        {
                            strTime.text = Localization.instance.Get("RemainSpecialActOpenSec2", timeSpan.Hours, timeSpan.Minutes);
                        }
                        else
                        {
                            // Under an hour the minutes shown are at least 1, so 30 seconds
                            // displays as 1.
                            int min = (timeSpan.Minutes <= 0) ? 1 : timeSpan.Minutes;
                            strTime.text = Localization.instance.Get("RemainSpecialActOpenSec3", min);
                        }
                    }
                    found = true;
                }
                else
                {
                    if (strTime != null)
                    {
                        if (strTime != null) strTime.color = Color.black;
                        if (strBack != null) strBack.color = Color.white;

                        if (timeSpan.Days > 0)
                        {
                            strTime.text = Localization.instance.Get("RemainSpecialActOpenSec4", timeSpan.Days, timeSpan.Hours);
                        }
                        else if (timeSpan.Hours > 0)
                        {
                            strTime.text = Localization.instance.Get("RemainSpecialActOpenSec5", timeSpan.Hours, timeSpan.Minutes);
                        }
                        else
                        {
                            int min = (timeSpan.Minutes <= 0) ? 1 : timeSpan.Minutes;
                            strTime.text = Localization.instance.Get("RemainSpecialActOpenSec6", min);
                        }
                    }
                }
                break;
            }
        }
        return found;
    }
	/// <summary>
	/// Resets both the team list and the character info views to Default.
	/// </summary>
	public void setDefaultViewType()
	{
		UIPanelTeamList._ViewType = UIPanelTeamList.EType.Default;
		UIPanelCharacterInfo._ViewType = UIPanelCharacterInfo.EType.Default;
	}
    /// <summary>
    /// A new challenge clears RevengeRecordIdx, while a rechallenge keeps it. The scene loads
    /// through the Loading scene.
    /// </summary>
    public void LoadIngameScene(bool isRechallenge)
    {
        StartGameInfo.isRechallengeBattle = isRechallenge;
        if (!isRechallenge)
            StartGameInfo.RevengeRecordIdx = 0;

        BeginLoadingScene("Ingame");
    }
    /// <summary>
    /// Stores nextScene in GameLoading._LoadingScene, then loads the Loading scene.
    /// </summary>
    public static void BeginLoadingScene(string nextScene)
    {
        GameLoading._LoadingScene = nextScene;
        Define.Instance.LoadSceneLevel("Loading");
    }
    // total finished act...
    public static int FindLastClearAct()
    {
        int max = 0;
        int stageid = 0;
        foreach (iStageData cinfo in iLogin.Inst.ArrClearStageInfo)
        {
            int state = Define.Instance.GetGameAct(cinfo.ActID);
            if (state <= 20 && state >= max)
            {
                max = state;
                stageid = cinfo.ActID;
            }
        }
        return stageid;
    }

    /// <summary>
    /// Highest StageID cleared in act, or 0 when none is cleared.
    /// </summary>
    public static int FindLastClearStage(int act)
    {
        int max = 0;
        foreach (iStageData cinfo in iLogin.Inst.ArrClearStageInfo)
        {
            if (cinfo.ActID == act && cinfo.StageID >= max)
            {
                max = cinfo.StageID;
            }
        }
        return max;
    }

    /// <summary>
    /// For each attached item, builds the static equipment, stores it at its EquipType index, and
    /// copies the ID, DB ID and reinforce level. Runes go to their slot index, and RuneCnt ends
    /// equal to the number of runes, so three runes give 3. Items that CreateEquipment rejects
    /// leave their slot as it was.
    /// </summary>
    public static void UpdateCharacterEquipmentInfo(ref Dictionary<EEQUIP_TYPE, CEquipItemInfo> listEquip, ref iCharacterInfo ib)
    {
        foreach (KeyValuePair<EEQUIP_TYPE, CEquipItemInfo> pair in listEquip)
        {
            int nStaticEquipID = pair.Value.i32BaseEquipID;
            iEquip eq;
            if (StaticData.Instance.CreateEquipment(nStaticEquipID, out eq))
            {
                ib.arrAttachEquipInfo[eq.EquipType] = eq;
                ib.arrAttachEquipInfo[eq.EquipType].ID = nStaticEquipID;
                ib.arrAttachEquipInfo[eq.EquipType].ItemDBID = pair.Value.i64ItemDBID;
                ib.arrAttachEquipInfo[eq.EquipType].ReinforceLvl = pair.Value.u8ReinforceLvl;

                int idx = 0;
                foreach (KeyValuePair<byte, CRuneInfo> runePair in pair.Value.DicRuneInfo)
                {
                    int nStaticRuneID = runePair.Value.i32RuneID;
                    int nStaticRiseSlot = runePair.Value.u8RuneIdx;
                    ib.arrAttachEquipInfo[eq.EquipType].arrRuneInfo[nStaticRiseSlot] = StaticData.Instance.CreateRuneData(nStaticRuneID);
                    ib.arrAttachEquipInfo[eq.EquipType].arrRuneInfo[nStaticRiseSlot].RuneData = runePair.Value.i32RuneData;
                    ib.arrAttachEquipInfo[eq.EquipType].RuneCnt = ++idx;
                }
            }
        }
    }
    /// <summary>
    /// Copies party characters into ArrJoinChars by 1-based party index. Index 2 writes element 1
    /// and index 0 is skipped. Each updated value is written back to its slot at the end.
    /// </summary>
    public static void UpdateJoinCharacterInfo(ref List<CCharInfo> cinfo)
    {
        if (cinfo == null)
            return;

        for (int i = 0; i < cinfo.Count; i++)
        {
            if (cinfo[i] != null)
            {
                int partyIdx = cinfo[i].u8PartyIdx;
                if (partyIdx > 0)
                {
                    iCharacterInfo ib = iLogin.Inst.ArrJoinChars[partyIdx - 1];
                    ib.CharID = cinfo[i].i32CharID;
                    ib.Lev = cinfo[i].u8CharLvl;
                    ib.ReinforceLvl = cinfo[i].u8ReinforceLvl;
                    ib.bIsAwakening = cinfo[i].bIsAwakening;

                    UpdateCharacterEquipmentInfo(ref cinfo[i].DicAttachEquipInfo, ref ib);

                    ib.Skill.Clear();
                    foreach (KeyValuePair<byte, CSkillInfo> item in cinfo[i].DicSkillInfo)
                    {
                        ib.Skill.Add(item.Key, item.Value);
                    }

                    iLogin.Inst.ArrJoinChars[partyIdx - 1] = ib;
                }
            }
        }
    }

    /// <summary>
    /// PvP version of UpdateJoinCharacterInfo, writing ArrPvPChars by PvP team index.
    /// </summary>
    public static void UpdatePvPJoinCharacterInfo(ref List<CCharInfo> listInfos)
    {
        if (listInfos != null)
        {
            for (int iSize = listInfos.Count, i = 0; i < iSize; i++)
            {
                int pvpID = listInfos[i].u8PvPBattleTeamIdx;
                if (pvpID > 0)
                {
                    iCharacterInfo ib = iLogin.Inst.ArrPvPChars[pvpID - 1];
                    ib.CharID = listInfos[i].i32CharID;
                    ib.Lev = listInfos[i].u8CharLvl;
                    ib.ReinforceLvl = listInfos[i].u8ReinforceLvl;
                    ib.bIsAwakening = listInfos[i].bIsAwakening;
                    ib.Skill.Clear();
                    foreach (KeyValuePair<byte, CSkillInfo> cinfo in listInfos[i].DicSkillInfo)
                    {
                        ib.Skill.Add(cinfo.Key, cinfo.Value);
                    }

                    UpdateCharacterEquipmentInfo(ref listInfos[i].DicAttachEquipInfo, ref ib);

                    iLogin.Inst.ArrPvPChars[pvpID - 1] = ib;
                }
            }
        }
    }

    /// <summary>
    /// On success, updates the mail count if one was sent and refreshes the top panel. For a Google
    /// review it also marks the review done, resumes the popup queue and opens the app review. Both
    /// review types defer the reward box through m_msgboxIndex 800. On failure it shows the error,
    /// and the loading indicator stops either way.
    /// </summary>
    void RewardForReviewCallback(CRewardReviewNotify notify)
    {
        bool m_bIsSuccess = notify.Result;
        int m_iErrorCode = notify.ErrorCode;

        if (m_bIsSuccess)
        {
            if(notify.i16MailCnt > -1)
            {
                iLogin.Inst.MailCnt = notify.i16MailCnt;
            }
            update_panelMainTopPanel();
            if (notify.eReviewType == EREVIEW_TYPE.eReviewType_Google)
            {
                iLogin.Inst.bIsGoogleReview = true;
                ShowLobbyWindowProcess();

                Define.Instance.LoadAppReview();
            }
            // The deferred box uses attribute 50, so confirming it resumes the popup queue.
            m_msgboxIndex = 800;
        }
        else
        {
            OpenMessageBox(UIPopupPanel.GetErrorMsg((int)m_iErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }

        StopNetworkLoading();
    }
    /// <summary>
    /// Copies remaining diamonds and gold on success; the return value equals isSuccess.
    /// </summary>
    public static bool PurchaseGoldFromGoldShopCallback(bool isSuccess, int errorCode, CPurchaseGoldFromGoldShopNotify notify)
    {
        if (isSuccess)
        {
            iLogin.Inst.Diamond = notify.i32RemainDiamond;
            iLogin.Inst.GameMoney = notify.i32RemainGold;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Stops loading first. On success it resets the opponent team and fills it from the matching
    /// list; only characters with a team index above 0 are placed, at index minus one. Gold is
    /// updated when sent. On failure it shows the error and returns false.
    /// </summary>
    public bool MatchingPvPBattleCallback(ref CMatchingPvPBattleNotify notify)
    {
        StopNetworkLoading();

        bool m_bIsSuccess = notify.Result;
        int m_iErrorCode = notify.ErrorCode;

        if (m_bIsSuccess)
        {
            iPvPBattleTeamInfo.RewardGold = notify.i32RewardGold;
            iPvPBattleTeamInfo.TeamPower = notify.i32TeamPower;
            iPvPBattleTeamInfo.OpponentUID = notify.i64OpponentPID;		// UID
            iPvPBattleTeamInfo.NickName = notify.strNickName;
            // The reset clears the previous opponent before the new team is placed.
            iPvPBattleTeamInfo.reset_arrPvPBattleTeamInfo();
            if (notify.listMatchingTeamInfo != null)
            {
                for (int i = 0; i < notify.listMatchingTeamInfo.Count; i++)
                {
                    int nStaticCharID = notify.listMatchingTeamInfo[i].i32CharID;
                    iCharacterInfo ib;
                    if (StaticData.Instance.CreateCharacter(nStaticCharID, out ib, notify.listMatchingTeamInfo[i].u8CurGrade))
                    {
                        ib.PvPBattleTeamIdx = notify.listMatchingTeamInfo[i].u8PvPBattleTeamIdx;
                        ib.CharID = nStaticCharID;
                        ib.Lev = notify.listMatchingTeamInfo[i].u8CharLvl;
                        ib.ReinforceLvl = notify.listMatchingTeamInfo[i].u8ReinforceLvl;

                        ib.Skill.Clear();
                        foreach (KeyValuePair<byte, CSkillInfo> spair in notify.listMatchingTeamInfo[i].DicSkillInfo)
                        {
                            ib.Skill.Add(spair.Key, spair.Value);
                        }

                        UpdateCharacterEquipmentInfo(ref notify.listMatchingTeamInfo[i].DicAttachEquipInfo, ref ib);

                        if (ib.PvPBattleTeamIdx > 0)
                        {
                            iPvPBattleTeamInfo.arrPvPBattleTeamInfo[ib.PvPBattleTeamIdx - 1] = ib;
                        }
                    }
                }
            }

            if (notify.i32RemainGold > -1)
            {
                iLogin.Inst.GameMoney = notify.i32RemainGold;
            }

            m_panelTop.set_display();
            return true;
        }
        else
        {
            OpenMessageBox(UIPopupPanel.GetErrorMsg((int)m_iErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
            return false;
        }
    }

    /// <summary>
    /// For each act ID and remaining seconds, 0 removes the act and any other value replaces the
    /// remaining time and restarts its clock now. IDs not in the list are ignored. The list is
    /// sorted by time afterwards, even when listOpen is null.
    /// </summary>
    public static void add_arrRemainSpecialActOpenSec(ref Dictionary<int, int> listOpen)
    {
        if (listOpen != null)
        {
            foreach (KeyValuePair<int, int> p in listOpen)
            {
                int nActID	 = p.Key;
                int nOpenSec = p.Value;

                for (int i = 0; i < StaticData.Instance.GetSpecialAct.Count; ++i)
                {
                    if (StaticData.Instance.GetSpecialAct[i].ActID == nActID)
                    {
                        if (nOpenSec == 0)
                        {
                            StaticData.Instance.GetSpecialAct.RemoveAt(i);
                            break;
                        }

                        iActData act = StaticData.Instance.GetSpecialAct[i];
                        act.RemainOpenSec = nOpenSec;
                        act.RemainOpenSecStartup = System.DateTime.Now;
                        StaticData.Instance.GetSpecialAct[i] = act;
                        break;
                    }
                }
            }
        }
		StaticData.Instance.SortSpecialActByTime();
    }

    /// <summary>
    /// JSON version of the overload above. An entry without remainopensec counts as 0 and removes
    /// the act. Sorting happens only when the list key exists.
    /// </summary>
    public static void add_arrRemainSpecialActOpenSec(Dictionary<string, object> dict)
    {
		if (dict.ContainsKey("arrremainspecialactopensec"))
		{
			List<object> list = (List<object>)dict["arrremainspecialactopensec"];
			foreach (object obj in list)
			{
				Dictionary<string, object> listDict = (Dictionary<string, object>)obj;

				int nActID = Convert.ToInt32(listDict["actid"]);
				int nOpenSec = 0;

				if (listDict.ContainsKey("remainopensec"))
				{
					nOpenSec = Convert.ToInt32(listDict["remainopensec"]);
				}

				for (int i = 0; i < StaticData.Instance.GetSpecialAct.Count; ++i)
				{
					if (StaticData.Instance.GetSpecialAct[i].ActID == nActID)
					{
						if (nOpenSec == 0)
						{
							StaticData.Instance.GetSpecialAct.RemoveAt(i);
							break;
						}

						iActData act = StaticData.Instance.GetSpecialAct[i];
						act.RemainOpenSec = nOpenSec;
						act.RemainOpenSecStartup = System.DateTime.Now;
						StaticData.Instance.GetSpecialAct[i] = act;
						break;
					}
				}
			}
			StaticData.Instance.SortSpecialActByTime();
		}
    }

    /// <summary>
    /// With isBuy, only the first entry is used, so listBuff must have one; any buff with the same
    /// BuffID is removed and the new one added. Without isBuy, all buffs are cleared and rebuilt
    /// from the non-null entries. Each buff takes now as the start of its remaining time. One
    /// experience-ratio buff ID also sets a flag under a GetPrefsName key.
    /// </summary>
    public static void add_arrBuffInfo(ref List<CBuffInfo> listBuff, bool isBuy = false)
    {
        if (isBuy)
        {
            CBuffInfo bInfo = listBuff[0];

            for (int i = 0; i < iLogin.Inst.ArriBuffInfo.Count; ++i)
            {
                if (bInfo.i32BuffID == iLogin.Inst.ArriBuffInfo[i].BuffID)
                {
                    iLogin.Inst.ArriBuffInfo.RemoveAt(i);
                    break;
                }
            }

            iBuffInfo buffInfo;
            buffInfo = new iBuffInfo();
            buffInfo.BuffType = (int)bInfo.eBuffType;
            buffInfo.BuffID = bInfo.i32BuffID;
            buffInfo.CanExpired = bInfo.bCanExpired ? 1 : 0;
            buffInfo.BuffGroupID = bInfo.i32BuffGroupID;
            buffInfo.Value = bInfo.i32Value;
            buffInfo.Lv = bInfo.u8BuffLvl;
            buffInfo.RemainBuffSec = bInfo.i32RemainBuffTime;
            buffInfo.RemainBuffSecStartup = System.DateTime.Now;

            iLogin.Inst.addBuffEffect(buffInfo);
            if (bInfo.eBuffType == EBUFF_TYPE.eBuffType_IncAcquirePlayerExpRatio)
            {
                if (bInfo.i32BuffID == 46201)
                {
                    PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("EPRODUCT_ExpBoost"), 1);
                }
            }
        }
        else
        {
            iLogin.Inst.ArriBuffInfo.Clear();
            for (int iSize = listBuff.Count, i = 0; i < iSize; i++)
            {
                if (listBuff[i] != null)
                {
                    CBuffInfo bInfo = listBuff[i];
                    iBuffInfo buffInfo;
                    buffInfo = new iBuffInfo();
                    buffInfo.BuffType = (int)bInfo.eBuffType;
                    buffInfo.BuffID = bInfo.i32BuffID;
                    buffInfo.CanExpired = bInfo.bCanExpired ? 1 : 0;
                    buffInfo.BuffGroupID = bInfo.i32BuffGroupID;
                    buffInfo.Value = bInfo.i32Value;
                    buffInfo.Lv = bInfo.u8BuffLvl;
                    buffInfo.RemainBuffSec = bInfo.i32RemainBuffTime;
                    buffInfo.RemainBuffSecStartup = System.DateTime.Now;

                    iLogin.Inst.addBuffEffect(buffInfo);
                    if (bInfo.eBuffType == EBUFF_TYPE.eBuffType_IncAcquirePlayerExpRatio)
                    {
                        if (bInfo.i32BuffID == 46201)
                        {
                            PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("EPRODUCT_ExpBoost"), 1);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Updates existing mission entries in place. IDs not in ArrMissionInfo are dropped, and guest
    /// accounts skip the listed missions. MissionType comes from the static mission table.
    /// </summary>
    public static void update_missionInfo(List<CMissionInfo> listInfo)
    {
        if (listInfo != null && listInfo.Count > 0)
        {
            foreach (CMissionInfo minfo in listInfo)
            {
                int missionid = minfo.i32MissionID;

                bool isNotAbleMission = false;
                for (int j = 0; j < m_ArrGuestNotAbleMissionID.Length; j++)
                {
                    if (missionid == m_ArrGuestNotAbleMissionID[j])
                    {
                        isNotAbleMission = true;
                        break;
                    }
                }
                // The guest test is a substring match on uid.
                if (isNotAbleMission && iLogin.Inst.uid.Contains("Guest"))
                {
                    // skip...
                }
                else
                {
                    MuhanDefine.iMission data = new MuhanDefine.iMission();
                    data.MissionID = missionid;
                    data.ProgressType = (int)minfo.eProgressType;
                    data.CurValue = minfo.i32CurValue;

                    foreach (MuhanDefine.iMission temp in StaticData.Instance.GetMissionInfo)
                    {
                        if (data.MissionID == temp.MissionID)
                        {
                            data.MissionType = temp.MissionType;
                            break;
                        }
                    }

                    int index = iLogin.Inst.ArrMissionInfo.FindIndex(x => x.MissionID == data.MissionID);
                    if (index >= 0)
                        iLogin.Inst.ArrMissionInfo[index] = data;
                }
            }
        }
    }
    /// <summary>
    /// Appends missions, clearing the list first by default. Each completed non-daily mission adds
    /// 1 to _nCompletedMissionCount, which is not reset here.
    /// </summary>
    public static void add_arrMissionInfo(List<CMissionInfo> listInfo, bool isClearArr = true)
    {
        if (isClearArr)
            iLogin.Inst.ArrMissionInfo.Clear();

        if (listInfo != null && listInfo.Count > 0)
        {
            foreach (CMissionInfo minfo in listInfo)
            {
                int missionid = minfo.i32MissionID;

                bool isNotAbleMission = false;
                for (int j = 0; j < m_ArrGuestNotAbleMissionID.Length; j++)
                {
                    if (missionid == m_ArrGuestNotAbleMissionID[j])
                    {
                        isNotAbleMission = true;
                        break;
                    }
                }

                if (isNotAbleMission && iLogin.Inst.uid.Contains("Guest"))
                {
                    // skip...
                }
                else
                {
                    MuhanDefine.iMission data = new MuhanDefine.iMission();
                    data.MissionID = missionid;
                    data.ProgressType = (int)minfo.eProgressType;
                    data.CurValue = minfo.i32CurValue;

                    foreach (MuhanDefine.iMission temp in StaticData.Instance.GetMissionInfo)
                    {
                        if (data.MissionID == temp.MissionID)
                        {
                            data.MissionType = temp.MissionType;
                            break;
                        }
                    }

                    iLogin.Inst.ArrMissionInfo.Add(data);
                    if (data.ProgressType == (int)EMISSION_PROGRESS_TYPE.eMissionProgressType_Complete &&
                        data.MissionType != (int)EMISSION_TYPE.eMissionType_DailyMission)
                        _nCompletedMissionCount++;
                }
            }
        }
    }
    /// <summary>
    /// Values below 0 mean "unchanged" and are skipped. The stamina timer is only updated with the
    /// stamina entry, and only when a time of 0 or more is passed.
    /// </summary>
    public static void add_arrPaymentInfo(ref List<CRecvPaymentInfo> listMail, int nRemainChargeStaminaTime = -1)
    {
        if (listMail != null)
        {
            for (int iSize = listMail.Count, i = 0; i < iSize; i++)
            {
                if (listMail[i] != null)
                {
                    int nMoneyType = (int)listMail[i].ePaymentType;
                    int nMoneyAmount = listMail[i].i32Value;

                    // Payment types other than the five below are ignored.
                    if (nMoneyType == (int)EPAYMENT_TYPE.ePaymentType_Diamond)
                    {
                        if (nMoneyAmount >= 0)
                            iLogin.Inst.Diamond = nMoneyAmount;
                    }
                    else if (nMoneyType == (int)EPAYMENT_TYPE.ePaymentType_Stamina)
                    {
                        if (nMoneyAmount >= 0)
                            iLogin.Inst.Stamina = nMoneyAmount;
                        if (nRemainChargeStaminaTime >= 0)
                            iLogin.Inst.setRemainChargeStaminaTime(nRemainChargeStaminaTime);
                    }
                    else if (nMoneyType == (int)EPAYMENT_TYPE.ePaymentType_Gold)
                    {
                        if (nMoneyAmount >= 0)
                            iLogin.Inst.GameMoney = nMoneyAmount;
                    }
                    else if (nMoneyType == (int)EPAYMENT_TYPE.ePaymentType_SocialPoint)
                    {
                        if (nMoneyAmount >= 0)
                            iLogin.Inst.SocialPoint = nMoneyAmount;
                    }
                    else if (nMoneyType == (int)EPAYMENT_TYPE.ePaymentType_RankingArenaPoint)
                    {
                        if (nMoneyAmount >= 0)
                            iLogin.Inst.RankingArenaPoint = nMoneyAmount;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Builds each reward character from static data at level 1, computing health, attack and
    /// defence with level 1, and adds it. Characters the static data cannot create are skipped.
    /// </summary>
    public static void add_arrRewardCharInfo(ref List<CRecvCharInfo> listChar)
    {
        if (listChar != null)
        {
            for (int iSize = listChar.Count, i = 0; i < iSize; i++)
            {
                if (listChar[i] != null)
                {
                    int subchar = listChar[i].i32CharID;
                    int nInventorySlot = listChar[i].i16Slot;

                    iCharacterInfo charInfo;
                    if (StaticData.Instance.CreateCharacter(subchar, out charInfo, listChar[i].u8CurGrade))
                    {
                        charInfo.Slot = nInventorySlot;
                        charInfo.HealthPoint = CContentsFormular.GetFinalCharHealthPoint((EATTACK_TYPE)charInfo.AtkType, (EMOTION_TYPE)charInfo.MotionType, (byte)charInfo.BaseGrade, (byte)charInfo.Grade, 1, (byte)charInfo.ReinforceLvl, charInfo.bIsAwakening);
                        charInfo.AttackPower = CContentsFormular.GetFinalCharAttackPower((EATTACK_TYPE)charInfo.AtkType, (EMOTION_TYPE)charInfo.MotionType, (byte)charInfo.BaseGrade, (byte)charInfo.Grade, 1, (byte)charInfo.ReinforceLvl, charInfo.bIsAwakening);
                        charInfo.DefencePower = CContentsFormular.GetFinalCharDefencePower((EATTACK_TYPE)charInfo.AtkType, (EMOTION_TYPE)charInfo.MotionType, (byte)charInfo.BaseGrade, (byte)charInfo.Grade, 1, (byte)charInfo.ReinforceLvl, charInfo.bIsAwakening);
                        charInfo.Lev = 1;

                        iLogin.Inst.AddCharacter(charInfo);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Adds each reward equipment built from static data with its inventory slot and DB ID; unknown
    /// IDs are skipped.
    /// </summary>
    public static void add_arrRewardEquipItemInfo(ref List<CRecvEquipItemInfo> listEquip)
    {
        if (listEquip != null)
        {
            for (int iSize = listEquip.Count, i = 0; i < iSize; i++)
            {
                if (listEquip[i] != null)
                {
                    int nStaticEquipID = listEquip[i].i32EquipID;
                    long item_dbid = listEquip[i].i64ItemDBID;
                    int nInventorySlot = listEquip[i].i16Slot;

                    iEquip einfo;
                    if (StaticData.Instance.CreateEquipment(nStaticEquipID, out einfo))
                    {
                        einfo.Slot = nInventorySlot;
                        einfo.ItemDBID = item_dbid;

                        iLogin.Inst.add_equipment(einfo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Does nothing for an empty or null list, even with isUpdateAll. isUpdateAll replaces the
    /// whole list. Otherwise each incoming element and grade replaces the matching entry, which
    /// moves to the end, or is appended. Counts are stored as received, not added, so an entry of 5
    /// receiving 8 becomes 8.
    /// </summary>
    public static void add_arrRewardAwakeMaterialInfo(ref List<CAwakenMaterialInfo> arrRewardAwakenMaterial, bool isUpdateAll = true)
    {
        if (arrRewardAwakenMaterial != null && arrRewardAwakenMaterial.Count > 0)
        {
            if (isUpdateAll)
            {
                iLogin.Inst.ArrAwakenMaterials.Clear();
                for (int idx = 0; idx < arrRewardAwakenMaterial.Count; idx++)
                {
                    iAwakenMaterial info;
                    info = new iAwakenMaterial();
                    info.Count = arrRewardAwakenMaterial[idx].i16Cnt;
                    info.PrevCount = arrRewardAwakenMaterial[idx].i16PrevCnt;
                    info.ElementType = (int)arrRewardAwakenMaterial[idx].eElementalType;
                    info.Grade = arrRewardAwakenMaterial[idx].u8Grade;
                    iLogin.Inst.ArrAwakenMaterials.Add(info);
                }
            }
            else
            {
                for (int idx = 0; idx < arrRewardAwakenMaterial.Count; idx++)
                {
                    CAwakenMaterialInfo awakeinfo = arrRewardAwakenMaterial[idx];
                    bool bExisted = false;

                    for (int i = 0; i < iLogin.Inst.ArrAwakenMaterials.Count; i++)
                    {
                        iAwakenMaterial uInfo = iLogin.Inst.ArrAwakenMaterials[i];
                        if (((int)awakeinfo.eElementalType) == uInfo.ElementType && awakeinfo.u8Grade == uInfo.Grade)
                        {
                            iLogin.Inst.ArrAwakenMaterials.RemoveAt(i--);

                            iAwakenMaterial info;
                            info = new iAwakenMaterial();
                            info.Count = awakeinfo.i16Cnt;
                            info.PrevCount = awakeinfo.i16PrevCnt;
                            info.ElementType = (int)awakeinfo.eElementalType;
                            info.Grade = awakeinfo.u8Grade;
                            iLogin.Inst.ArrAwakenMaterials.Add(info);

                            bExisted = true;
                            break;
                        }
                    }

                    if (!bExisted)
                    {
                        iAwakenMaterial info;
                        info = new iAwakenMaterial();
                        info.Count = awakeinfo.i16Cnt;
                        info.PrevCount = awakeinfo.i16PrevCnt;
                        info.ElementType = (int)awakeinfo.eElementalType;
                        info.Grade = awakeinfo.u8Grade;
                        iLogin.Inst.ArrAwakenMaterials.Add(info);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Adds each stone ID under its inventory slot.
    /// </summary>
    public static void add_arrRewardSkillStoneInfo(ref List<CRecvSkillStoneItemInfo> arrRewardSkillStoneInfo)
    {
        if (arrRewardSkillStoneInfo != null && arrRewardSkillStoneInfo.Count > 0)
        {
            foreach (CRecvSkillStoneItemInfo cinfo in arrRewardSkillStoneInfo)
            {
                iLogin.Inst.ArrSkillStoneInfo.Add(cinfo.i16Slot, cinfo.i32SkillStoneID);
            }
        }
    }
    /// <summary>
    /// Creates rune data from static data and appends it with its slot.
    /// </summary>
    public static void add_arrRewardRuneInfo(ref List<CRecvRuneItemInfo> arrRewardRuneInfo)
    {
        if (arrRewardRuneInfo != null && arrRewardRuneInfo.Count > 0)
        {
            foreach (CRecvRuneItemInfo cinfo in arrRewardRuneInfo)
            {
                iRuneInfo rInfo = StaticData.Instance.CreateRuneData(cinfo.i32RuneID);
                rInfo.Slot = cinfo.i16Slot;
                iLogin.Inst.ArrRune.Add(rInfo);
            }
        }
    }
    /// <summary>
    /// Merges mission progress from parsed JSON. Known IDs keep their MissionType and get new
    /// progress. New IDs take their type from the static table and are inserted before the first
    /// entry with a larger ID, so 20 goes between 10 and 30. Completed non-daily missions go to
    /// _ArrMissionComplete, every completed one is reported as an achievement, and the completed
    /// count is recomputed at the end.
    /// </summary>
    public static void RefreshMissionInfoList(Dictionary<string, object> dict)
    {
        if (dict.ContainsKey("arrmissioninfo"))
        {
            List<object> list = (List<object>)dict["arrmissioninfo"];
            foreach (object obj in list)
            {
                Dictionary<string, object> listDict = (Dictionary<string, object>)obj;

                int missionid = Convert.ToInt32(listDict["missionid"]);
                MuhanDefine.iMission data = new MuhanDefine.iMission();

                bool isNewMission = true;
                for (int i = 0; i < iLogin.Inst.ArrMissionInfo.Count; i++)
                {
                    if (missionid == iLogin.Inst.ArrMissionInfo[i].MissionID)
                    {
                        data = iLogin.Inst.ArrMissionInfo[i];
                        data.MissionID = Convert.ToInt32(listDict["missionid"]);
                        data.ProgressType = Convert.ToInt32(listDict["progresstype"]);
                        data.CurValue = Convert.ToInt32(listDict["curvalue"]);

                        iLogin.Inst.ArrMissionInfo[i] = data;
                        isNewMission = false;
                        break;
                    }
                }

                if (isNewMission)
                {
                    data.MissionID = Convert.ToInt32(listDict["missionid"]);
                    data.ProgressType = Convert.ToInt32(listDict["progresstype"]);
                    data.CurValue = Convert.ToInt32(listDict["curvalue"]);

                    foreach (MuhanDefine.iMission temp in StaticData.Instance.GetMissionInfo)
                    {
                        if (data.MissionID == temp.MissionID)
                        {
                            data.MissionType = temp.MissionType;
                            break;
                        }
                    }

                    int add_index = 0;
                    foreach (MuhanDefine.iMission temp in iLogin.Inst.ArrMissionInfo)
                    {
                        if (temp.MissionID > data.MissionID)
                        {
                            iLogin.Inst.ArrMissionInfo.Insert(add_index, data);
                            add_index = 0;
                            break;
                        }
                        ++add_index;
                    }
                    // A positive add_index means no larger ID was found, so the mission goes to
                    // the end.
                    if (add_index > 0)
                    {
                        iLogin.Inst.ArrMissionInfo.Add(data);
                    }
                }

                if (data.ProgressType == (int)EMISSION_PROGRESS_TYPE.eMissionProgressType_Complete)
                {
                    if (data.MissionType != (int)EMISSION_TYPE.eMissionType_DailyMission)
                        _ArrMissionComplete.Add(missionid);

                    GPGManager.Instance.SetAchievementComplete(missionid);
                }
            }
        }

        // Recounting from the whole list keeps the count in line with the merged data.
        _nCompletedMissionCount = 0;
        foreach (MuhanDefine.iMission temp in iLogin.Inst.ArrMissionInfo)
        {
            if (temp.ProgressType == (int)EMISSION_PROGRESS_TYPE.eMissionProgressType_Complete && temp.MissionType != (int)EMISSION_TYPE.eMissionType_DailyMission)
                _nCompletedMissionCount++;
        }
    }
    /// <summary>
    /// Same merge as the JSON overload, for server mission objects; null entries are skipped.
    /// </summary>
    public static void RefreshMissionInfoList(ref List<CMissionInfo> cinfo)
    {
        if (cinfo != null)
        {
            for (int iSize = cinfo.Count, i = 0; i < iSize; i++)
            {
                if (cinfo[i] != null)
                {
                    int missionid = cinfo[i].i32MissionID;
                    MuhanDefine.iMission data = new MuhanDefine.iMission();

                    bool isNewMission = true;
                    for (int j = 0; j < iLogin.Inst.ArrMissionInfo.Count; j++)
                    {
                        if (missionid == iLogin.Inst.ArrMissionInfo[j].MissionID)
                        {
                            data = iLogin.Inst.ArrMissionInfo[j];
                            data.MissionID = missionid;
                            data.ProgressType = (int)cinfo[i].eProgressType;
                            data.CurValue = cinfo[i].i32CurValue;
                            iLogin.Inst.ArrMissionInfo[j] = data;
                            isNewMission = false;
                            break;
                        }
                    }

                    if (isNewMission)
                    {
                        data.MissionID = missionid;
                        data.ProgressType = (int)cinfo[i].eProgressType;
                        data.CurValue = cinfo[i].i32CurValue;

                        foreach (MuhanDefine.iMission temp in StaticData.Instance.GetMissionInfo)
                        {
                            if (data.MissionID == temp.MissionID)
                            {
                                data.MissionType = temp.MissionType;
                                break;
                            }
                        }
                        int add_index = 0;
                        foreach (MuhanDefine.iMission temp in iLogin.Inst.ArrMissionInfo)
                        {
                            if (temp.MissionID > data.MissionID)
                            {
                                iLogin.Inst.ArrMissionInfo.Insert(add_index, data);
                                add_index = 0;
                                break;
                            }
                            ++add_index;
                        }
                        if (add_index > 0)
                            iLogin.Inst.ArrMissionInfo.Add(data);
                    }

                    if (data.ProgressType == (int)EMISSION_PROGRESS_TYPE.eMissionProgressType_Complete)
                    {
                        if (data.MissionType != (int)EMISSION_TYPE.eMissionType_DailyMission)
                            _ArrMissionComplete.Add(missionid);

                        GPGManager.Instance.SetAchievementComplete(missionid);
                    }
                }
            } // for
        }
        _nCompletedMissionCount = 0;
        foreach (MuhanDefine.iMission temp in iLogin.Inst.ArrMissionInfo)
        {
            if (temp.ProgressType == (int)EMISSION_PROGRESS_TYPE.eMissionProgressType_Complete && temp.MissionType != (int)EMISSION_TYPE.eMissionType_DailyMission)
                _nCompletedMissionCount++;
        }
    }
    /// <summary>
    /// On success, applies the reward and marks the mission as rewarded. Payment values are
    /// absolute totals for diamonds, stamina, gold and social points; other payment types are
    /// handled by the lists below or not at all. Returns bIsSucceeded.
    /// </summary>
    public static bool RewardMissionCallBack(bool bIsSucceeded, int iErrorCode, CRewardMissionNotify notify)
    {
        if (bIsSucceeded)
        {
            if (notify.cResultInfo.listPaymentInfo.Count > 0)
            {
                foreach (CRecvPaymentInfo pinfo in notify.cResultInfo.listPaymentInfo)
                {
                    int pType = (int)pinfo.ePaymentType;
                    int pValue = pinfo.i32Value;

                    switch (pType)
                    {
                        case (int)EPAYMENT_TYPE.ePaymentType_None:
                            break;
                        case (int)EPAYMENT_TYPE.ePaymentType_Diamond:
                            iLogin.Inst.Diamond = pValue;
                            break;
                        case (int)EPAYMENT_TYPE.ePaymentType_Stamina:
                            iLogin.Inst.Stamina = pValue;
                            break;
                        case (int)EPAYMENT_TYPE.ePaymentType_Gold:
                            iLogin.Inst.GameMoney = pValue;
                            break;
                        case (int)EPAYMENT_TYPE.ePaymentType_SkillStone:
                            break;
                        case (int)EPAYMENT_TYPE.ePaymentType_Char:
                            break;
                        case (int)EPAYMENT_TYPE.ePaymentType_Coupon:
                            break;
                        case (int)EPAYMENT_TYPE.ePaymentType_SocialPoint:      // Kakao
                            iLogin.Inst.SocialPoint = pValue;
                            break;
                        case (int)EPAYMENT_TYPE.ePaymentType_EquipItem:
                            break;
                        case (int)EPAYMENT_TYPE.ePaymentType_RankingArenaPoint:
                            break;
                        case (int)EPAYMENT_TYPE.ePaymentType_Elemental:
                            break;

                        default:    //Unknown PaymentType
                            break;
                    }
                }
            }

			// Uses the default isUpdateAll, so a non-empty list replaces all awaken materials.
			add_arrRewardAwakeMaterialInfo(ref notify.cResultInfo.listRewardAwakeMaterialInfo);
            iLogin.Inst.setRemainChargeStaminaTime(notify.cResultInfo.i16RemainChargeStaminaSec);

            if (notify.cResultInfo.listRewardCharInfo.Count > 0)
            {
                foreach (CRecvCharInfo cinfo in notify.cResultInfo.listRewardCharInfo)
                {
					// Entries with a CharID of 0 or below are skipped.
					if(cinfo != null && cinfo.i32CharID > 0)
					{
	                    int subchar = cinfo.i32CharID;
	                    int nInventorySlot = cinfo.i16Slot;
	
						iCharacterInfo ibi;
						if (StaticData.Instance.CreateCharacter(subchar, out ibi, cinfo.u8CurGrade))
						{
							ibi.Slot = nInventorySlot;
	                        ibi.HealthPoint = CContentsFormular.GetFinalCharHealthPoint((EATTACK_TYPE)ibi.AtkType, (EMOTION_TYPE)ibi.MotionType, (byte)ibi.BaseGrade, (byte)ibi.Grade, 1, (byte)ibi.ReinforceLvl, ibi.bIsAwakening);
                            ibi.AttackPower = CContentsFormular.GetFinalCharAttackPower((EATTACK_TYPE)ibi.AtkType, (EMOTION_TYPE)ibi.MotionType, (byte)ibi.BaseGrade, (byte)ibi.Grade, 1, (byte)ibi.ReinforceLvl, ibi.bIsAwakening);
							ibi.DefencePower = CContentsFormular.GetFinalCharDefencePower((EATTACK_TYPE)ibi.AtkType, (EMOTION_TYPE)ibi.MotionType, (byte)ibi.BaseGrade, (byte)ibi.Grade, 1, (byte)ibi.ReinforceLvl, ibi.bIsAwakening);
	                        ibi.Lev = 1;
	
	                        iLogin.Inst.AddCharacter(ibi);
	                    }
					}
                }
            }

            if (notify.cResultInfo.listRewardEquipItemInfo.Count > 0)
            {
                foreach (CRecvEquipItemInfo cinfo in notify.cResultInfo.listRewardEquipItemInfo)
                {
					if(cinfo != null)
					{
	                    int nStaticEquipID = cinfo.i32EquipID;
	                    int nInventorySlot = cinfo.i16Slot;
	
						iEquip einfo;
						if (StaticData.Instance.CreateEquipment(nStaticEquipID, out einfo))
						{
							einfo.Slot = nInventorySlot;
	
	                        iLogin.Inst.add_equipment(einfo);
                    	}
	                    
						break;
					}
                }
            }

            int missionid = 0;
            if (notify.i32MissionID > 0)
            {
                missionid = notify.i32MissionID;
                MuhanDefine.iMission data = new MuhanDefine.iMission();
                for (int j = 0; j < iLogin.Inst.ArrMissionInfo.Count; j++)
                {
                    if (iLogin.Inst.ArrMissionInfo[j].MissionID == missionid)
                    {
                        // The non-daily completed count drops by one as the mission moves to
                        // RecvReward.
                        if (iLogin.Inst.ArrMissionInfo[j].MissionType != (int)EMISSION_TYPE.eMissionType_DailyMission)
                            _nCompletedMissionCount--;

                        data = iLogin.Inst.ArrMissionInfo[j];
                        data.ProgressType = (int)EMISSION_PROGRESS_TYPE.eMissionProgressType_RecvReward;
                        iLogin.Inst.ArrMissionInfo[j] = data;
                        GPGManager.Instance.SetAchievementComplete(missionid);
                        break;
                    }
                }
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Clears the helper and friend selection whatever the result. On success it copies the values
    /// the server sent, treating -1 or 0 as not sent, then merges rewards and mission updates. A
    /// level-up reward overrides the stamina set just before it. Returns the result flag.
    /// </summary>
    public static bool EndGameForStoryModeCallback(CEndGameForStoryModeNotify notify)
    {
        UIPanelSupportContents._SelectedHelper.i64PID = 0;
        UIPanelSupportContents._SelectedHelper.CharID = 0;
        StartGameInfo.FriendChar.CharID = 0;

        bool bIsSuccess = notify.Result;
        if (bIsSuccess)
        {
            Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Story End", string.Format("act:{0}, stg:{1}",notify.i32ActID, notify.i32StageID)));

            if (notify.cRewardInfo.i32RemainGold > -1)
            {
                iLogin.Inst.GameMoney = notify.cRewardInfo.i32RemainGold;
            }
            if (notify.cRewardInfo.i32RemainDiamond > -1)
            {
                iLogin.Inst.Diamond = notify.cRewardInfo.i32RemainDiamond;
            }

            if (notify.cRewardInfo.cPlayerLevelInfo.u8Lvl > 0)
            {
                iLogin.Inst.UserLevel = notify.cRewardInfo.cPlayerLevelInfo.u8Lvl;
                iLogin.Inst.UserExp = notify.cRewardInfo.cPlayerLevelInfo.u8ExpRatio;
            }

            if (notify.cRewardInfo.i16RemainStaminaCnt > -1)
            {
                iLogin.Inst.Stamina = notify.cRewardInfo.i16RemainStaminaCnt;
                iLogin.Inst.setRemainChargeStaminaTime(notify.cRewardInfo.i16RemainChargeStaminaSec);
            }

            if (notify.cRewardInfo.cPlayerLevelInfo.cPlayerLevelUpRewardInfo != null)
            {
                iLogin.Inst.Stamina = notify.cRewardInfo.cPlayerLevelInfo.cPlayerLevelUpRewardInfo.i16Stamina;
                iLogin.Inst.MaxStamina = notify.cRewardInfo.cPlayerLevelInfo.cPlayerLevelUpRewardInfo.i16MaxStamina;
                iLogin.Inst.setRemainChargeStaminaTime(notify.cRewardInfo.cPlayerLevelInfo.cPlayerLevelUpRewardInfo.i16RemainChargeStaminaTime);
            }

            add_arrRewardCharInfo(ref notify.cRewardInfo.listRewardCharInfo);
            add_arrRewardEquipItemInfo(ref notify.cRewardInfo.listRewardEquipInfo);
            // False merges awaken materials instead of replacing them.
            add_arrRewardAwakeMaterialInfo(ref notify.cRewardInfo.listRewardAwakeMaterialInfo, false);
            add_arrRewardSkillStoneInfo(ref notify.cRewardInfo.listRewardSkillStoneInfo);
            add_arrRewardRuneInfo(ref notify.cRewardInfo.listRewardRuneInfo);

            RefreshMissionInfoList(ref notify.listUpdateMissionInfo);

            return true;
        }
        return false;
    }
    /// <summary>
    /// Special stage version of EndGameForStoryModeCallback, with the same steps.
    /// </summary>
    public static bool EndGameForSpecialModeCallback(CEndGameForSpecialModeNotify notify)
    {
        UIPanelSupportContents._SelectedHelper.i64PID = 0;
        UIPanelSupportContents._SelectedHelper.CharID = 0;
        StartGameInfo.FriendChar.CharID = 0;

        bool bIsSuccess = notify.Result;

        if (bIsSuccess)
        {
            Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Special End", string.Format("act:{0}, stg:{1}",notify.i32ActID, notify.i32StageID)));

            if (notify.cRewardInfo.i32RemainGold > -1)
            {
                iLogin.Inst.GameMoney = notify.cRewardInfo.i32RemainGold;
            }
            if (notify.cRewardInfo.i32RemainDiamond > -1)
            {
                iLogin.Inst.Diamond = notify.cRewardInfo.i32RemainDiamond;
            }
            if (notify.cRewardInfo.cPlayerLevelInfo.u8Lvl > 0)
            {
                iLogin.Inst.UserLevel = notify.cRewardInfo.cPlayerLevelInfo.u8Lvl;
                iLogin.Inst.UserExp = notify.cRewardInfo.cPlayerLevelInfo.u8ExpRatio;
            }

            if (notify.cRewardInfo.i16RemainStaminaCnt > -1)
            {
                iLogin.Inst.Stamina = notify.cRewardInfo.i16RemainStaminaCnt;
                iLogin.Inst.setRemainChargeStaminaTime(notify.cRewardInfo.i16RemainChargeStaminaSec);
            }

            if (notify.cRewardInfo.cPlayerLevelInfo.cPlayerLevelUpRewardInfo != null)
            {
                iLogin.Inst.Stamina = notify.cRewardInfo.cPlayerLevelInfo.cPlayerLevelUpRewardInfo.i16Stamina;
                iLogin.Inst.MaxStamina = notify.cRewardInfo.cPlayerLevelInfo.cPlayerLevelUpRewardInfo.i16MaxStamina;
                iLogin.Inst.setRemainChargeStaminaTime(notify.cRewardInfo.cPlayerLevelInfo.cPlayerLevelUpRewardInfo.i16RemainChargeStaminaTime);
            }

            add_arrRewardCharInfo(ref notify.cRewardInfo.listRewardCharInfo);
            add_arrRewardEquipItemInfo(ref notify.cRewardInfo.listRewardEquipInfo);
            add_arrRewardAwakeMaterialInfo(ref notify.cRewardInfo.listRewardAwakeMaterialInfo, false);
            add_arrRewardSkillStoneInfo(ref notify.cRewardInfo.listRewardSkillStoneInfo);
            add_arrRewardRuneInfo(ref notify.cRewardInfo.listRewardRuneInfo);

            RefreshMissionInfoList(ref notify.listUpdateMissionInfo);
            return true;
        }

        return false;
    }
    /// <summary>
    /// On success, counts the special battle, clears the clear markers, and stores the game token
    /// and expected rewards. It also copies stamina, stress, the daily special count and the party.
    /// At most 5 reward entries are kept, so 7 entries keep the first 5.
    /// </summary>
    public static bool StartGameForSpecialModeCallback(bool isSuccess, ref CStartGameForSpecialModeNotify notify)
    {
        if (isSuccess)
        {
			_SpecialStageBattleCount++;
			_ClearLastActNo = 0;
			_ClearLastStageNo = 0;
			_ClearFirstLastActNo = 0;
			_ClearFirstLastStageNo = 0;
			
            // battle info.
            StartGameInfo.GameToken = notify.i32GameToken;
            if (notify.cReservedStageRewardInfo != null)
            {
                StartGameInfo.RewardGold = notify.cReservedStageRewardInfo.i32RewardGold;
                StartGameInfo.RewardUserExp = notify.cReservedStageRewardInfo.i32RewardUserExp;
                StartGameInfo.RewardCharExp = notify.cReservedStageRewardInfo.i32RewardCharExp;
            }

            StartGameInfo.arrReserveRewardsInfo.Clear();

            iLogin.Inst.Stamina = notify.i16Stamina;
            iLogin.Inst.setRemainChargeStaminaTime(notify.i16RemainChargeStaminaTime);
            iLogin.Inst.StressPoint = notify.i16StressPoint;
            iLogin.Inst.DailySpecialStagePlayCount = notify.i16DailySpecialStageCnt;
            foreach (CStageRewardInfo rinfo in notify.cReservedStageRewardInfo.listRewardInfo)
            {
                iReserveRewardsInfo rnfo;
                rnfo = new iReserveRewardsInfo();
                rnfo.ClearNPCStep = (int)rinfo.eClearNPCStep;
                rnfo.RewardType = (int)rinfo.eRewardType;
                rnfo.ItemID = rinfo.i32ItemID;
                rnfo.ItemCnt = rinfo.i32ItemCnt;

                StartGameInfo.arrReserveRewardsInfo.Add(rnfo);
                if (StartGameInfo.arrReserveRewardsInfo.Count >= 5)
                    break;
            }

            UpdateJoinCharacterInfo(ref notify.listPartyCharInfo);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Story mode version of StartGameForSpecialModeCallback, without the special battle counter or
    /// the daily count.
    /// </summary>
    public static bool StartGameForStoryModeCallback(bool isSuccess, ref CStartGameForStoryModeNotify notify)
    {        
        if (isSuccess)
        {
			_ClearLastActNo = 0;
			_ClearLastStageNo = 0;
			_ClearFirstLastActNo = 0;
			_ClearFirstLastStageNo = 0;
			
            // battle info.
            StartGameInfo.GameToken = notify.i32GameToken;
            if (notify.cReservedStageRewardInfo != null)
            {
                StartGameInfo.RewardGold = notify.cReservedStageRewardInfo.i32RewardGold;
                StartGameInfo.RewardUserExp = notify.cReservedStageRewardInfo.i32RewardUserExp;
                StartGameInfo.RewardCharExp = notify.cReservedStageRewardInfo.i32RewardCharExp;
            }

            StartGameInfo.arrReserveRewardsInfo.Clear();

            iLogin.Inst.Stamina = notify.i16Stamina;
            iLogin.Inst.setRemainChargeStaminaTime(notify.i16RemainChargeStaminaTime);
            iLogin.Inst.StressPoint = notify.i16StressPoint;
            foreach (CStageRewardInfo rinfo in notify.cReservedStageRewardInfo.listRewardInfo)
            {
                iReserveRewardsInfo rnfo;
                rnfo = new iReserveRewardsInfo();
                rnfo.ClearNPCStep = (int)rinfo.eClearNPCStep;
                rnfo.RewardType = (int)rinfo.eRewardType;
                rnfo.ItemID = rinfo.i32ItemID;
                rnfo.ItemCnt = rinfo.i32ItemCnt;
                StartGameInfo.arrReserveRewardsInfo.Add(rnfo);
                if (StartGameInfo.arrReserveRewardsInfo.Count >= 5)
                    break;
            }

            UpdateJoinCharacterInfo(ref notify.listPartyCharInfo);

            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns to Title with a new login platform. bIsAgreement clears the stored login data,
    /// agreement and guest UID. Guest mode sets the PID to 0 and turns off speed and auto battle.
    /// The mode-open flags are reset, so CheckDidEndedAppearAnim reports those modes again, and the
    /// chat instance is removed.
    /// </summary>
    public static void ResetLogin(EPLATFORM_TYPE ePlatformType, bool bIsAgreement = false)
    {
        if (false != bIsAgreement)
        {
            PlayerPrefs.SetInt("KakaoLogined", 0);
            // Reset GuestLogin Event
            PlayerPrefs.SetInt("isAgreement", 0);
            PlayerPrefs.SetString("NewGuestUID", string.Empty);
        }

        GameTitle._ePlatformType = ePlatformType;
        if (GameTitle._ePlatformType == EPLATFORM_TYPE.ePlatformType_Guest)
        {
            GameTitle._i64PID = 0;

            Define.Instance.InGameSpeed = false;
            Define.Instance.InGamePlayerAutoBattle = false;
        }
        else
        {
            GameTitle._i64PID = iLogin.Inst.i64PID;
        }
        PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("isOpened3vs3Mode"), 0);
        PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("isOpenMuhanBuilding"), 0);
        PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("isOpened5vs5Mode"), 0);
		
		UIPanelOption.SetInitializeGame();

        UIMainChatSystem.Instance.RemoveInstance();

        Define.Instance.LoadSceneLevel("Title");
    }

    /// <summary>
    /// Shows slot i only when i is below the count of fully opened skills, and initializes it with
    /// that skill. slot_skill needs at least MAX entries.
    /// </summary>
    public static void SetCharacterSkillSlot(iCharacterInfo cinfo, UISkillSlot[] slot_skill)
    {
        for (int i = 0; i < (int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_MAX; i++)
        {
            slot_skill[i].gameObject.SetActive(i < cinfo.m_listFullOpenedSkillID.Count);
            if (slot_skill[i].gameObject.activeSelf)
            {
                slot_skill[i].initialize(cinfo.m_listFullOpenedSkillID[i], cinfo);
            }
        }
    }

    /// <summary>
    /// Tells whether a slot is open at a grade. Type A: below 3 only slot 1, below 5 up to slot 2,
    /// else up to slot 3. Other types: below 2 slot 1, below 4 up to slot 2, below 6 up to slot 3,
    /// else up to slot 4. Example: type A at grade 4 opens slots 1 and 2.
    /// </summary>
    public static bool isCurrentOpenedSkill(int skillSlotIndex, int openType, int charGrade)
    {
        bool ret = false;
        if (openType == (int)ESKILL_OPEN_TYPE.eSkillOpenType_A)
        {
            if (charGrade < 3)
                ret = skillSlotIndex == (int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1;
            else if (charGrade < 5)
                ret = skillSlotIndex <= (int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_2;
            else
                ret = skillSlotIndex <= (int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_3;
        }
        else
        {
            if (charGrade < 2)
                ret = skillSlotIndex == (int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1;
            else if (charGrade < 4)
                ret = skillSlotIndex <= (int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_2;
            else if (charGrade < 6)
                ret = skillSlotIndex <= (int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_3;
            else
                ret = skillSlotIndex <= (int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_4;
        }
        return ret;
    }

    /// <summary>
    /// Grade needed to open a slot, matching isCurrentOpenedSkill: type A needs 1, 3, then 5; other
    /// types need 1, 2, 4, then 6.
    /// </summary>
    public static int GetRequiredCharGradeForSkillOpen(int skillSlotIndex, int openType)
    {
        int ret = 0;
        if (openType == (int)ESKILL_OPEN_TYPE.eSkillOpenType_A)
        {
            if (skillSlotIndex == (int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1) ret = 1;
            else if (skillSlotIndex == (int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_2) ret = 3;
            else ret = 5;
        }
        else
        {
            if (skillSlotIndex == (int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1) ret = 1;
            else if (skillSlotIndex == (int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_2) ret = 2;
            else if (skillSlotIndex == (int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_3) ret = 4;
            else ret = 6;
        }
        return ret;
    }


    /// <summary>
    /// Builds a slot-to-skill map from the static Skill strings, parsed with int.Parse, by open
    /// type, attack type and grade. The grade thresholds match isCurrentOpenedSkill. Example: type
    /// A, AtkType 1 and grade 4 gives slot 1 Skill[0] and slot 2 Skill[3]. Skill entries must be
    /// numeric.
    /// </summary>
    public static Dictionary<int, CSkillInfo> SetSkillSort(StaticData.iMuhan_BT_Char RefCharacter, iCharacterInfo iCharacterInfo)
    {
        //구버전
        Dictionary<int, CSkillInfo> dict = new Dictionary<int, CSkillInfo>();

        int i32OpenType = iCharacterInfo.SkillOpenType;
        int i32AtkType = iCharacterInfo.AtkType;
        int i32Grade = iCharacterInfo.Grade;

        if (i32OpenType == (int)ESKILL_OPEN_TYPE.eSkillOpenType_A)
        { // basic character...
            if (i32AtkType > 0)	// assassin//
            {
                if (i32Grade < 3)
                {
                    CSkillInfo cSkilIinfo0 = new CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1, cSkilIinfo0);
                }
                else if (i32Grade < 5)
                {
                    CSkillInfo cSkilIinfo0 = new CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
                    CSkillInfo cSkilIinfo3 = new CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);//노말스킬

                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1, cSkilIinfo0);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_2, cSkilIinfo3);
                }
                else
                {
                    CSkillInfo cSkilIinfo0 = new CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
                    CSkillInfo cSkilIinfo3 = new CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);
                    CSkillInfo cSkilIinfo4 = new CSkillInfo(int.Parse(RefCharacter.Skill[4]), 0);//궁극기

                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1, cSkilIinfo0);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_2, cSkilIinfo3);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_3, cSkilIinfo4);
                }
            }
            else
            {
                if (i32Grade < 3)
                {
                    CSkillInfo cSkilIinfo0 = new CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1, cSkilIinfo0);
                }
                else if (i32Grade < 5)
                {
                    CSkillInfo cSkilIinfo0 = new CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
                    CSkillInfo cSkilIinfo1 = new CSkillInfo(int.Parse(RefCharacter.Skill[1]), 0); //Magic Basic skill

                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1, cSkilIinfo0);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_2, cSkilIinfo1);
                }
                else
                {
                    CSkillInfo cSkilIinfo0 = new CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
                    CSkillInfo cSkilIinfo1 = new CSkillInfo(int.Parse(RefCharacter.Skill[1]), 0);
                    CSkillInfo cSkilIinfo3 = new CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);//궁극기

                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1, cSkilIinfo0);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_2, cSkilIinfo1);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_3, cSkilIinfo3);
                }
            }
        }
        else
        {
            //아스터,라비
            if (i32AtkType > 0)
            {
                if (i32Grade < 2)
                {
                    CSkillInfo cSkilIinfo0 = new CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1, cSkilIinfo0);
                }
                else if (i32Grade < 4)
                {
                    CSkillInfo cSkilIinfo0 = new CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
                    CSkillInfo cSkilIinfo3 = new CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);//노말스킬

                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1, cSkilIinfo0);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_2, cSkilIinfo3);
                }
                else if (i32Grade < 6)
                {
                    CSkillInfo cSkilIinfo0 = new CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
                    CSkillInfo cSkilIinfo3 = new CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);
                    CSkillInfo cSkilIinfo1 = new CSkillInfo(int.Parse(RefCharacter.Skill[1]), 0);//궁극기

                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1, cSkilIinfo0);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_2, cSkilIinfo3);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_3, cSkilIinfo1);
                }
                else
                {
                    CSkillInfo cSkilIinfo0 = new CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
                    CSkillInfo cSkilIinfo3 = new CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);
                    CSkillInfo cSkilIinfo1 = new CSkillInfo(int.Parse(RefCharacter.Skill[1]), 0);
                    CSkillInfo cSkilIinfo4 = new CSkillInfo(int.Parse(RefCharacter.Skill[4]), 0);

                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1, cSkilIinfo0);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_2, cSkilIinfo3);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_3, cSkilIinfo1);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_4, cSkilIinfo4);
                }
            }
            else
            {
                if (i32Grade < 2)
                {
                    CSkillInfo cSkilIinfo0 = new CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1, cSkilIinfo0);
                }
                else if (i32Grade < 4)
                {
                    CSkillInfo cSkilIinfo0 = new CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
                    CSkillInfo cSkilIinfo1 = new CSkillInfo(int.Parse(RefCharacter.Skill[1]), 0);//기본스킬

                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1, cSkilIinfo0);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_2, cSkilIinfo1);
                }
                else if (i32Grade < 6)
                {
                    CSkillInfo cSkilIinfo0 = new CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
                    CSkillInfo cSkilIinfo1 = new CSkillInfo(int.Parse(RefCharacter.Skill[1]), 0);
                    CSkillInfo cSkilIinfo3 = new CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);//궁극기

                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1, cSkilIinfo0);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_2, cSkilIinfo1);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_3, cSkilIinfo3);
                }
                else
                {
                    CSkillInfo cSkilIinfo0 = new CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
                    CSkillInfo cSkilIinfo1 = new CSkillInfo(int.Parse(RefCharacter.Skill[1]), 0);
                    CSkillInfo cSkilIinfo3 = new CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);//궁극기
                    CSkillInfo cSkilIinfo2 = new CSkillInfo(int.Parse(RefCharacter.Skill[2]), 0);//무브

                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_1, cSkilIinfo0);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_2, cSkilIinfo1);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_3, cSkilIinfo3);
                    dict.Add((int)ECHAR_SKILL_SLOT_INDEX.ECHAR_SKILL_SLOT_INDEX_4, cSkilIinfo2);
                }
            }
        }
        return dict;
    }
    /// <summary>
    /// Copies the VIP content limits; a null info leaves them unchanged.
    /// </summary>
    public static void UpdateVIPContents(ref CVIPRewardContentsCntInfo info)
    {
        if (info != null)
        {
            iLogin.Inst.MaxRankingArenaResetCount = info.u8MaxArenaResetCnt;
            iLogin.Inst.MaxPVPBattleCount = info.u8MaxPvPBattleCnt;
            iLogin.Inst.MaxSpecialStagePlayableCount = info.i16MaxSpeicalStageCnt;
            iLogin.Inst.MaxStaminaRechargeableCount = info.u8MaxStaminaChargeCnt;
			iLogin.Inst.deathMatchInfo.u8MaxResetCnt = info.u8MaxResetDeathMatchCnt;
        }
    }
    #endregion

    #region Coroutine Functs

    /// <summary>
    /// Waits until the end of the frame; value 30 resets m_outanim_panel, and other values do
    /// nothing.
    /// </summary>
    public IEnumerator onEventAnimation(int intValue)
    {
        yield return new WaitForEndOfFrame();
        #region to_main

        if (intValue == 30)
        {
            m_outanim_panel = 0;
        }
        #endregion
    }
    #endregion

    #region Friend Contents Process
    /// <summary>
    /// Exact nickname match across game friends, the second friend list and pending requests.
    /// </summary>
    public bool findFromGameFriends(string nickname)
    {
        foreach (iFriend friend in iLogin.Inst.ArrGameFriends)
        {
            if (friend.NickName == nickname)
            {
                return true;
            }
        }

        foreach (iFriend friend in iLogin.Inst.ArrKakaoFriends)
        {
            if (friend.NickName == nickname)
            {
                return true;
            }
        }
        foreach (iFriend friend in iLogin.Inst.ArrGameAcceptWaitFriends)
        {
            if (friend.NickName == nickname)
            {
                return true;
            }
        }
        return false;
    }

#endregion

    #region FB YET Functions
    /// <summary>
    /// After a Facebook login, requests the local user; its callbacks go on to check for an
    /// existing game account.
    /// </summary>
    private void onLoginComplete()
    {
        FacebookManager.Instance.localUserComplete = onLocalUserComplete;
        FacebookManager.Instance.localUserError = onLocalUserError;
        FacebookManager.Instance.CallFBlocaluser();

        // tuto event 
        UIPanelTutorial.SetCurrentPage((int)UIPanelTutorial.EPage.Page_96_Logined);
    }

    private void onLoginCancel()
    {
        StopNetworkLoading();
    }

    private void onLoginError(string status, string message)
    {
        StopNetworkLoading();
    }

    /// <summary>
    /// Asks the server whether this Facebook user ID already has a game account; the reply goes to
    /// IsExistPlatformUserNotifyCallback.
    /// </summary>
    private void onLocalUserComplete()
    {
        StopNetworkLoading();

        WebClient.Instance.EventDelegate.OnIsExistPlatformUser = IsExistPlatformUserNotifyCallback;
        CIsExistPlatformUserRequest req = new CIsExistPlatformUserRequest();
        req.ePlatformType = EPLATFORM_TYPE.ePlatformType_FaceBook;
        req.strUID = FacebookManager.Instance.userId;
        WebClient.Instance.Command.IsExistPlatformUser(req);
    }

    private void onLocalUserError(string status, string message)
    {
        StopNetworkLoading();

        OpenMessageBox(message, UIPanelMessageBox.MsgType.MB_OK, 0, null);
    }
    /// <summary>
    /// For an existing account, fills the confirm panel and triggers it. With no account,
    /// ResetLogin switches to Facebook and loads Title. If the request fails, it logs out of
    /// Facebook without a callback and shows the error.
    /// </summary>
    private void IsExistPlatformUserNotifyCallback(CIsExistPlatformUserNotify notify)
    {
        StopNetworkLoading();

        if (notify.Result)
        {
            if (notify.bIsExistUser)
            {
                UIPanelLoginConfirm.strNickName = notify.strNickName;
                UIPanelLoginConfirm.u8UserLvl = notify.u8PlayerLvl;
                UIPanelLoginConfirm.bIsIngame = false;

                if (null != m_GoFacebook)
                {
                    m_GoFacebook.SendMessage("onAnimActivityTriggerEvent");
                }
            }
            else
            {
                ResetLogin(EPLATFORM_TYPE.ePlatformType_FaceBook);
            }
        }
        else
        {
            FacebookManager.Instance.logoutComplete = null;
            FacebookManager.Instance.CallFBLogout();

            OpenMessageBox(UIPopupPanel.GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }
    }

#endregion

	/// <summary>
	/// Records the boast type and the object to notify, clears any Twitter target, and posts.
	/// Success continues in onPostBoastComplete.
	/// </summary>
	public void onPostFbBoast(GameObject Obj, EBOAST_TYPE eBoastType, string strFeedLinkName, string strFeedLinkCaption, string strFeedLinkDescription, string strFeedPicture)
	{
		StartNetworkLoading();
		m_eBoastType = eBoastType;
		m_ObjTwPost = null;
		m_ObjFbPost = Obj;

		FacebookManager.Instance.PostFaceBook(strFeedLinkDescription, true);
	}
	/// <summary>
	/// Keeps the message in case Twitter needs a login first; see onTwitterLoginSucceeded.
	/// </summary>
	public void onPostTwBoast(GameObject Obj, EBOAST_TYPE eBoastType, string strPromotionMsg, string strFileName)
	{
		m_isFeedRequested = true;
		m_strFeedMsg = strPromotionMsg;
		StartNetworkLoading();
		m_eBoastType = eBoastType;
		m_ObjFbPost = null;
		m_ObjTwPost = Obj;

		TwitterUIManager.Instance.SendImageFeed(strFileName, strPromotionMsg);
	}
	
	/// <summary>
	/// A finished post requests the boast reward from the server.
	/// </summary>
	public void onPostBoastComplete()
	{
        StopNetworkLoading();

        onSendBoastToFriend();
    }

    public void onPostBoastCancel()
    {
        StopNetworkLoading();
    }

    public void onPostBoastError(string status, string message)
    {
        StopNetworkLoading();

        OpenMessageBox(KeyTextReader.Instance.Get("NetworkErrorMsg"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
    }
	
	/// <summary>
	/// After login, resends a pending feed with no file name and clears the pending data.
	/// </summary>
	void onTwitterLoginSucceeded(string username)
	{
		StopNetworkLoading();
		
		if(m_isFeedRequested)
		{
			StartNetworkLoading();
			
			TwitterUIManager.Instance.SendImageFeed(string.Empty, m_strFeedMsg);
			m_strFeedMsg = string.Empty;
			m_isFeedRequested = false;
		}
	}
	
	void onTwitterLoginFailed(string error)
	{
		StopNetworkLoading();
		
		m_isFeedRequested = false;
		m_strFeedMsg = string.Empty;
	}
	
	/// <summary>
	/// A null result is ignored; otherwise the reward request is sent.
	/// </summary>
	void onTwitterSucceededEvent(object result)
	{
		StopNetworkLoading();
		
		if(result != null)
		{
	        onSendBoastToFriend();
		}
	}
	
	/// <summary>
	/// An error containing 403 shows the limit text; any other error shows a network error.
	/// </summary>
	void onTwitterFailEvent(string error)
	{
        StopNetworkLoading();

		if(error.Contains("403"))
        {
            OpenMessageBox(Localization.instance.Get("BoastLimit"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
		else
		{
        	OpenMessageBox(KeyTextReader.Instance.Get("NetworkErrorMsg"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
		
	}

    /// <summary>
    /// Registers the callback, then sends the stored boast type.
    /// </summary>
    public void onSendBoastToFriend()
    {
        StartNetworkLoading();

        m_panel_loading.gameObject.SetActive(true);

        WebClient.Instance.EventDelegate.OnBoastToFriend = BoastToFriendCallback;
        CBoastToFriendRequest notify = new CBoastToFriendRequest();
        notify.eBoastType = m_eBoastType;
        WebClient.Instance.Command.BoastToFriend(notify);
    }

    /// <summary>
    /// The reward shown is the difference between the new and old gold, so 1500 after 1200 shows
    /// 300. The posting object is told through SendMessage and cleared. Three limit error codes
    /// share one message.
    /// </summary>
    private void BoastToFriendCallback(CBoastToFriendNotify notify)
    {
        // With the boast timer enabled, the boast flag is cleared and the start time recorded.
        if (Define._isEnableBoastTimer)
        {
            Define._isSocialBoast = false;
            iLogin.Inst.SocialBoastTimeStartup = System.DateTime.Now;
        }

        bool m_bIsSuccess = notify.Result;
        int m_iErrorCode = notify.ErrorCode;

        if (m_bIsSuccess)
        {
            int nRewardGold = notify.i32RemainGold - iLogin.Inst.GameMoney;
            iLogin.Inst.GameMoney = notify.i32RemainGold;
            iLogin.Inst.iDailyMissionCompleteCnt = notify.cBoastInfo.u8DailyMissionCompleteCnt;
            iLogin.Inst.iDailyPvPBattleWinCnt = notify.cBoastInfo.u8DailyPvPBattleWinCnt;
            iLogin.Inst.iDailyRankingArenaWinCnt = notify.cBoastInfo.u8DailyRankingArenaWinCnt;

            if (null != m_ObjTwPost)
            {
                m_ObjTwPost.SendMessage("onPostTWBoastComplete");
                m_ObjTwPost = null;
            }

            if (null != m_ObjFbPost)
            {
                m_ObjFbPost.SendMessage("onPostFBBoastComplete");
                m_ObjFbPost = null;
            }
            OpenMessageBox(Localization.instance.Get("BoastRewardObtained", nRewardGold), UIPanelMessageBox.MsgType.MB_OK, 0, null);
            update_panelMainTopPanel();
        }
        else if (m_iErrorCode == (int)ECONTENTS_ERROR_CODE.ECONTENTSERR_BOAST_LIMIT_EXHAUSTED
            || m_iErrorCode == (int)ECONTENTS_ERROR_CODE.ECONTENTSERR_BOAST_LIMIT_EXHAUSTED_DAILY_ARENA
            || m_iErrorCode == (int)ECONTENTS_ERROR_CODE.ECONTENTSERR_BOAST_LIMIT_EXHAUSTED_DAILY_PVP)
        {
            OpenMessageBox(Localization.instance.Get("BoastLimit"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }
        else
        {
            OpenMessageBox(UIPopupPanel.GetErrorMsg(m_iErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }

        StopNetworkLoading();
    }

    /// <summary>
    /// If already logged in, logs out with the flag set so onLogoutComplete logs in again.
    /// Otherwise it starts a login with this class's callbacks.
    /// </summary>
    public void LoginFacebook()
    {
        if (FB.IsLoggedIn)
        {
            FacebookManager.Instance.logoutComplete = onLogoutComplete;
            m_bIsErrorLogout = true;
            FacebookManager.Instance.CallFBLogout();
        }
        else
        {
            StartNetworkLoading();

            FacebookManager.Instance.loginComplete = onLoginComplete;
            FacebookManager.Instance.loginCancel = onLoginCancel;
            FacebookManager.Instance.loginError = onLoginError;

            FacebookManager.Instance.CallFBLogin();
        }
    }

    /// <summary>
    /// Asks first; attribute 3000 leads to the logout in ReponseMessageBox.
    /// </summary>
    public void LogoutFacebook()
    {
        OpenMessageBox(Localization.instance.Get("LogOutFB"), UIPanelMessageBox.MsgType.MB_OKCancel, 3000, gameObject);
    }

    /// <summary>
    /// Either the login step after a forced logout, or the end of a player logout, which shows a
    /// box whose attribute 3001 resets to a guest login.
    /// </summary>
    private void onLogoutComplete()
    {
        if (m_bIsErrorLogout)
        {
            m_bIsErrorLogout = false;
            StartNetworkLoading();

            FacebookManager.Instance.loginComplete = onLoginComplete;
            FacebookManager.Instance.loginCancel = onLoginCancel;
            FacebookManager.Instance.loginError = onLoginError;

            FacebookManager.Instance.CallFBLogin();
        }
        else
        {
            StopNetworkLoading();

            OpenMessageBox(Localization.instance.Get("LogoutOK"), UIPanelMessageBox.MsgType.MB_OK, 3001, gameObject);
        }
    }

    /// <summary>
    /// Looks the product up in the cash shop, then in the special shop, and shows the purchase
    /// result for the first match. No match shows nothing.
    /// </summary>
    public void NoticRestoreConsumeProduct(string product)
    {
        foreach (iShopItem item in StaticData.Instance.GetCashShop)
        {
            if (item.ProductID == product)
            {
                string strName = Localization.instance.Get(item.CodeName);
                UIPanelShopNormalResult._Comment = Localization.instance.Get("APurchaseSucceeded", strName);
                m_panelMain.CreatePanelShopNormalResult();
                m_GoShopNormalResult.onAnimActivityTriggerEvent();
                return;
            }
        }
        foreach (iShopItem item in StaticData.Instance.GetSpecialShop)
        {
            if (item.ProductID == product)
            {
                string strName = Localization.instance.Get(item.CodeName);
                UIPanelShopNormalResult._Comment = Localization.instance.Get("APurchaseSucceeded", strName);
                m_panelMain.CreatePanelShopNormalResult();
                m_GoShopNormalResult.onAnimActivityTriggerEvent();
                return;
            }
        }
    }

    public void SetMainTopDefaultProfile(ref iCharacterInfo CharInfo)
    {
        if (null != m_panelTop)
        {
            m_panelTop.SetDefaultProfile(ref CharInfo);
        }
    }

    /// <summary>
    /// Panel choices for GoPanelTeamList.
    /// </summary>
    public enum EGoTeamType : int
    {
        LevelUp = 0,
        Enchant,
        Mix,
        SkillUp,
        OverEnchant,
    };

    /// <summary>
    /// Which info panel Update toggles.
    /// </summary>
    public enum iPopupInfoType : int
    {
        None = 0,
        SkillInfo,
        OptionInfo,
        EquipInfo,
    };

    /// <summary>
    /// Starts the coroutine for the chosen upgrade panel. bHelp opens its help for skill, mix and
    /// over enchant.
    /// </summary>
    public void GoPanelTeamList(EGoTeamType eType, bool bHelp = false)
    {
        if (eType == EGoTeamType.LevelUp)
        {
            StartCoroutine(ProcessLevelUp());
        }
        else if (eType == EGoTeamType.Enchant)
        {
            StartCoroutine(ProcessEnchant());
        }
        else if (eType == EGoTeamType.SkillUp)
        {
            StartCoroutine(ProcessSkill(bHelp));
        }
        else if (eType == EGoTeamType.Mix)
        {
            StartCoroutine(ProcessMix(bHelp));
        }
        else if (eType == EGoTeamType.OverEnchant)
        {
            StartCoroutine(ProcessOverEnchant(bHelp));
        }
    }

    IEnumerator ProcessEnchant()
    {
        GameMain m_maingame = GameMain.GetGameMain();
        if (UIPanelAnimActivity.InsertActivityTriggerScene(m_GoAnyway, "11CharacterEnchant"))
        {
            UIPanelTeamList._ViewType = UIPanelTeamList.EType.EnchantMode;
            m_GoAnyway.SendMessage("onAnimActivityTriggerEvent");
        }
        yield return null;
    }

    /// <summary>
    /// Opens the panel, polls every 0.1 seconds until it exists and until panel animations finish,
    /// then presses help if asked.
    /// </summary>
    IEnumerator ProcessOverEnchant(bool bHelp)
    {
        GameMain m_maingame = GameMain.GetGameMain();
        if (UIPanelAnimActivity.InsertActivityTriggerScene(m_GoAnyway, "11CharacterOverEnchant"))
        {
            UIPanelTeamList._ViewType = UIPanelTeamList.EType.EnchantMode;
            m_GoAnyway.SendMessage("onAnimActivityTriggerEvent");
        }

        while (FindObjectOfType(typeof(UIPanelCharacterOverEnchant)) is UIPanelCharacterOverEnchant == false)
        {
            yield return new WaitForSeconds(0.1f);
        }
        while (UIPanelAnimListener.Instance.GetAnimPanelCount() > 0)
        {
            yield return new WaitForSeconds(0.1f);
        }

        if (bHelp)
        {
            UIPanelCharacterOverEnchant panel = m_maingame.m_panelMain.GetPanelCharacterOverEnchant();
            panel.onClickHelp(panel.m_BtnHelp);
        }
    }


    IEnumerator ProcessMix(bool bHelp)
    {
        GameMain m_maingame = GameMain.GetGameMain();
        if (UIPanelAnimActivity.InsertActivityTriggerScene(m_GoAnyway, "11CharacterMix"))
        {
            UIPanelTeamList._ViewType = UIPanelTeamList.EType.MixMode;
            m_GoAnyway.SendMessage("onAnimActivityTriggerEvent");
        }

        while (FindObjectOfType(typeof(UIPanelCharacterMix)) is UIPanelCharacterMix == false)
        {
            yield return new WaitForSeconds(0.1f);
        }
        while (UIPanelAnimListener.Instance.GetAnimPanelCount() > 0)
        {
            yield return new WaitForSeconds(0.1f);
        }

        if (bHelp)
        {
            UIPanelCharacterMix panel = m_maingame.m_panelMain.GetPanelCharacterMix();
            panel.onClickHelp(panel.m_BtnHelp);
        }
    }

    IEnumerator ProcessLevelUp()
    {
        GameMain m_maingame = GameMain.GetGameMain();
        if (UIPanelAnimActivity.InsertActivityTriggerScene(m_GoAnyway, "11CharacterLevelUp"))
        {
            UIPanelTeamList._ViewType = UIPanelTeamList.EType.LevelUpSelect;
            m_GoAnyway.SendMessage("onAnimActivityTriggerEvent");
        }

        yield return null;
    }

    IEnumerator ProcessSkill(bool bHelp)
    {
        GameMain m_maingame = GameMain.GetGameMain();
        if (UIPanelAnimActivity.InsertActivityTriggerScene(m_GoAnyway, "11CharacterSkill"))
        {
            UIPanelTeamList._ViewType = UIPanelTeamList.EType.SkillUpMode;
            m_GoAnyway.SendMessage("onAnimActivityTriggerEvent");
        }

        while (FindObjectOfType(typeof(UIPanelCharacterSkill)) is UIPanelCharacterSkill == false)
        {
            yield return new WaitForSeconds(0.1f);
        }
        // Init runs once the panel exists, before waiting for animations.
        UIPanelCharacterSkill panel = m_maingame.m_panelMain.GetPanelCharacterSkill();
        panel.Init();
        while (UIPanelAnimListener.Instance.GetAnimPanelCount() > 0)
        {
            yield return new WaitForSeconds(0.1f);
        }

        if (bHelp)
            panel.onClickHelp(panel.m_BtnHelp);
    }

    /// <summary>
    /// Sets the ad plugin user name to uid, prepares the interstitial and shows it at once.
    /// </summary>
    void OnLaunchTNK()
    {
        TnkAd.Plugin.Instance.setUserName( iLogin.Inst.uid );
        TnkAd.Plugin.Instance.prepareInterstitialAd( "cross_promotion" );
		TnkAd.Plugin.Instance.showInterstitialAd();
    }
}
