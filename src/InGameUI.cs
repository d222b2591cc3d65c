/*
 * Builds and drives the in-game HUD for one battle. On Awake it picks a background and intro panel
 * from asset bundles based on the current game type, loads the ready, go and intro sounds, and
 * starts a coroutine that fetches the battle BGM. During play, other systems call its public
 * methods to refresh HP bars, fever gauges, popup messages, background fades and sounds. Update
 * keeps the play-time label and the PvP countdown current. Result popups and fore-layer panels are
 * created from Resources on first use and cached in fields. Most state comes from the InGameSystem
 * and StartGameInfo singletons, and SetNPCUI must set m_iHpBarValue before UpdateHP divides by it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MuhanDefine;

/// <summary>
/// 인게임 UI 관련.
/// </summary>
public class InGameUI : MonoBehaviour
{
    /// <summary>
    /// Supplies the player and NPC slots whose current and total HP UpdateHP and the HP label
    /// helpers read. ResultPvPBattle also asks it to load the next PvP round.
    /// </summary>
    public CharacterManager m_CharacterManager;
    /// <summary>
    /// Receives the instantiated background so camera shakes move the stage as well.
    /// </summary>
    public CameraShake m_CameraShake;
    /// <summary>
    /// Message panel that plays and stops each MSG_Type popup used here, such as KO, ready-go,
    /// damage, rage, HP warning and skill speech. It also hands back the skill speech labels.
    /// </summary>
    public InGamePanelMSG m_PanelMSG;

    /// <summary>
    /// Main HUD panel. Many members here forward to it, including skill cool times, character
    /// change recovery, the auto-battle button animation and the boss phase skill.
    /// </summary>
    public InGamePanel m_PanelInGame;

    /// <summary>
    /// Controllers for the HP frame animations. UpdateHP switches them between the default, damage,
    /// low-HP and die clips.
    /// </summary>
    public InGameAnimationControl m_AniPlayerHP;
    public InGameAnimationControl m_AniNPCHP;

    /// <summary>
    /// PlayFeverIndicateAnimation uses index 0 for the player gauge and index 1 for the NPC gauge.
    /// </summary>
    public Animation[] m_AniFeverGuageIndicate;
    public Animation m_AniChangePlayer;

    public GameObject[] m_BtnChangeCharacter;
    public GameObject[] m_objNPCCount;

    public GameObject m_BtnFrinedCall;

    public GameObject m_PanelIngameMSG;
    public GameObject m_InGameBackground;
    public GameObject m_UIStoryMode;
    public GameObject m_UIPvPBattleMode;    
	public GameObject m_UINewPvPBattleMode;
    /// <summary>
    /// Win-count markers. Every mode setup hides them except SetPvPModeUI, which leaves them as
    /// they are.
    /// </summary>
    public GameObject[] m_UIPvPBattleWinCount;
	
	/// <summary>
	/// Parent transform for the intro panel that SetUILoad or LoadCompleteIngameIntroObject
	/// instantiates.
	/// </summary>
	public GameObject m_PanelIngameIntroPosition;
	
    /// <summary>
    /// Returned by GetMainUIRootAnchor. Its _transform is the parent of every result, stage and
    /// stress popup created in this class.
    /// </summary>
    public MonoBehaviourObject m_objMainUIRootAnchor;
	
    public UISlider m_PlayerHP;
    public UISlider m_NPCHP;
    public UISlider m_FeverPlayerGauge;
    public UISlider m_FeverNPCGauge;
    public UILabel m_LabelPlayTime;
    public UILabel m_LabelMsgPlayerSkill;
    public UILabel m_LabelMsgNPCSkill;

    public UILabel m_LabelCoupon;
    public UILabel[] m_LabelChangeCoolTime;

    public UILabel m_LabelHpBarValue;
    public UILabel[] m_LabelTimeAttack;

    public SysFontText m_LabelPlayerName;
    public SysFontText m_LabelNPCName;
	
    public UILabel m_LabelPlayerHP;
    public UILabel m_LabelNPCHP;

    /// <summary>
    /// Full-screen fade sprite animated by the background effect coroutines. Opaque black (alpha 1)
    /// is the colour written when an effect is switched off.
    /// </summary>
    public UISprite m_SpFade;
    public UISprite[] m_SpSkillCoolTime;
    public UISprite[] m_SpChangeTextureCover;
    /// <summary>
    /// NPC HP bar segments. SetNPCUI fills at most five of them, matching the size of m_arrNPCHP.
    /// </summary>
    public UISprite[] m_NPCHpBar;
    public UISprite[] m_ChangeHpBar;

    public UITexture m_TexturePlayerCharacter;


    public UITexture m_TextureNPCCharacter;

    public UITexture[] m_TextureChangePlayer;
    
    public ParticleSystem[] m_ptCoins;
	
	public GameObject m_infinityPVESystem;

    /// <summary>
    /// Fore-layer panels cached by the lazy getter properties at the end of the class, so each one
    /// is fetched from the fore root once.
    /// </summary>
    UIPanelMissionReward m_PanelMissionReward;
    UIPanelStageClearMsgBox m_PanelStageClearMsgBox;
    private UIPanel m_PanelLoading = null;
    private UIPanelMessageBox m_PanelMessageBox = null;
	private UIInfinityPVEBattleSystem m_UIInfinityPVEBattleSystem = null;
    private UIPanelLoginConfirm m_PanelLoginConfirm = null;    
    private UIPanelAD	m_PanelAD = null;

    /// <summary>
    /// Clips come from SoundLoad in Awake, from LoadEffSound, or are loaded on demand just before
    /// first use wherever the code checks for null.
    /// </summary>
    AudioClip m_audioBGM;
    AudioClip m_audioReady;
    AudioClip m_audioGO;
    AudioClip m_audioKO;
    AudioClip m_audioCritical;
    AudioClip m_audioBossAlert;
    AudioClip m_audioIntro;
    AudioClip m_audioFinish;
    AudioClip m_audioBGMResult;
    AudioClip m_audioBossBGM;

    AudioClip m_audioWin;
    AudioClip m_audioLose;

    /// <summary>
    /// Popups created on first use from Resources under TestResources/Prefab/InGamePopup and reused
    /// afterwards; each loader checks its field for null first.
    /// </summary>
    GameObject m_PanelIngameIntro;
    GameObject m_PanelResultHalf;
    GameObject m_PanelBuildingResult;
    GameObject m_PanelStageGuideIntro;
    GameObject m_PanelPvPBattleResult;
    GameObject m_PanelFailed;
    GameObject m_PanelResult;
    GameObject m_PanelIngameVSInfo;

    GameObject m_PanelIngameStress;
    GameObject m_PanelIngameStressClear;
    GameObject m_PanelIngameStressResultCharacter;
    GameObject m_PanelIngameStressIntro;
    GameObject m_PanelIngameNewPvPBattleResult;
    GameObject m_PanelIngameInfinityPvEBattleResult;
	/// <summary>
	/// Root of the fore UI prefab that holds the loading, message box, login confirm, ad, mission
	/// reward and stage clear panels. Whichever getter runs first instantiates it, and all later
	/// getters share it.
	/// </summary>
	GameObject m_ObjUIRootFore = null;
	GameObject m_ObjUIInfinityPVESystem = null;

    /// <summary>
    /// Assigned only when the game type is infinity PvE; SetInfinityBackgroundRound depends on it.
    /// </summary>
    InGameInfinityBackgroundRound m_InGameInfinityBackgroundRound;

    /// <summary>
    /// Flag shared by the SetBackground methods and the fade coroutines. Clearing it makes a
    /// running coroutine leave its loop on its next step and write its end colour.
    /// </summary>
    bool m_bBackgroundEffect = false;
    /// <summary>
    /// Set when the 200-second PvP timer forces a KO, so the timeout fires once per round.
    /// PlayPvPNextRound clears it again.
    /// </summary>
    bool m_bPvPBattleTimeOutCheck = false;

    /// <summary>
    /// HP share of each NPC bar segment, written by SetNPCUI. Its five entries match the cap on the
    /// segment count.
    /// </summary>
    float[] m_arrNPCHP = new float[5];
    /// <summary>
    /// Number of NPC HP bar segments in use. UpdateHP and SetHealthPointBarCount divide total HP by
    /// it, so SetNPCUI must have set it first.
    /// </summary>
    int m_iHpBarValue = 0;

    /// <summary>
    /// The scene objects are built first, then the intro, ready and go clips are loaded
    /// synchronously, and the BGM loads asynchronously over later frames.
    /// </summary>
    void Awake()
    {
        SetUILoad();
        SoundLoad();
        StartCoroutine( LoadSoundBGM() );
    }
    void Start()
    {
        
    }

    /// <summary>
    /// Chooses the background and intro prefab names for the current game type, instantiates them
    /// from the stagesData and stageIntroData asset bundles, and then applies shared placement.
    /// Every case assigns both objects, so the placement code after the switch always has targets.
    /// </summary>
    void SetUILoad()
    {
        GameObject background = null;

        switch (MuhanDefine.StartGameInfo.GameType)
        {
            case SytaLin.EGAME_TYPE.eGameType_BreakDownStressForNPC:
                {
                    // Break-down-stress-for-NPC mode draws one of these 21 stage backgrounds at
                    // random for each battle and always uses the common intro.
                    string[] arrstagedata = {"US_Stage_01_Basic",
                                             "US_Stage_02_Lobby",
                                             "US_Stage_03_Office",
                                             "US_Stage_04_OfficeParty",
                                             "US_Stage_05_Aisle",
                                             "US_Stage_06_OfficeNight",
                                             "US_Stage_07_Subway",
                                             "US_Stage_08_SubwayIn",
                                             "US_Stage_09_Taxi",
                                             "US_Stage_10_Street",
                                             "US_Stage_11_Restroom",
                                             "US_Stage_12_Factory",
                                             "US_Stage_13_AlleyNight",
                                             "US_Stage_14_ATM",
                                             "US_Stage_15_Home",
                                             "US_Stage_16_Mart",
                                             "US_Stage_17_Airport",
                                             "US_Stage_18_Cabin",
                                             "US_Stage_19_Hotel",
                                             "US_Stage_20_Beach",
                                             "US_Stage_21_Pub"                                             
                                            };

                    int iCountBG = arrstagedata.Length;
                    // The integer overload of Random.Range excludes its upper bound, so with 21
                    // names the index runs from 0 to 20 and always stays inside the array.
                    int iRandBGA = UnityEngine.Random.Range(0, iCountBG);

                    background = Instantiate(Define.Instance.LoadPrefabFromAssetBundle(arrstagedata[iRandBGA] + ".prefab", "stagesData.ab")) as GameObject;

                    //Intro panel
                    m_PanelIngameIntro = Instantiate(Define.Instance.LoadPrefabFromAssetBundle("US_Intro_Common.prefab", "stageIntroData.ab")) as GameObject;
                }
                break;
            case SytaLin.EGAME_TYPE.eGameType_BreakDownStressForObject:
                {
                    // In test animation mode the stress background ID is overwritten with "House"
                    // before the prefab name is built from it.
                    if (InGameSystem.Instance.m_bTestAnimation)
                    {
                        MuhanDefine.StartGameInfo.BreakDownStress.BackGroundAssetID = "House";
                    }


                    background = Instantiate(Define.Instance.LoadPrefabFromAssetBundle(MuhanDefine.StartGameInfo.BreakDownStress.BackGroundAssetID + ".prefab", "stagesData.ab")) as GameObject;
                    
					//Intro panel
                    m_PanelIngameIntro = Instantiate(Define.Instance.LoadPrefabFromAssetBundle("US_Intro_Common.prefab", "stageIntroData.ab")) as GameObject;
                }
                break;
            case SytaLin.EGAME_TYPE.eGameType_StoryMode:
                {
                    // Story mode looks up the stage entry for the selected act and stage; both the
                    // background and the intro prefab names come from that entry.
                    MuhanDefine.iStageData info = StaticData.Instance.get_stageinfo(GameMain.m_selectAct, GameMain.m_selectstage);

                    background = Instantiate(Define.Instance.LoadPrefabFromAssetBundle(info.AssetID + ".prefab", "stagesData.ab")) as GameObject;
                    m_PanelIngameIntro = Instantiate(Define.Instance.LoadPrefabFromAssetBundle(info.IntroAssetID + ".prefab", "stageIntroData.ab")) as GameObject;                    
                }
                break;
            case SytaLin.EGAME_TYPE.eGameType_PvPBattle:
                {
                    background = Instantiate(Define.Instance.LoadPrefabFromAssetBundle("US_Stage_01_Basic.prefab", "stagesData.ab")) as GameObject;
					//Intro panel
                    m_PanelIngameIntro = Instantiate(Define.Instance.LoadPrefabFromAssetBundle("US_Intro_Common.prefab", "stageIntroData.ab")) as GameObject;
                }
                break;
            case SytaLin.EGAME_TYPE.eGameType_PenetrateBuilding:
                {
                    // Building mode indexes the death match table by the selected building floor
                    // and takes only the background from it.
                    MuhanDefine.iDeathMatch info = StaticData.Instance.GetDeathMatch[StartGameInfo.SelectedMuhanBuildingFloor];

                    background = Instantiate(Define.Instance.LoadPrefabFromAssetBundle(info.AssetID + ".prefab", "stagesData.ab")) as GameObject;

					//Intro panel
                    m_PanelIngameIntro = Instantiate(Define.Instance.LoadPrefabFromAssetBundle("US_Intro_Common.prefab", "stageIntroData.ab")) as GameObject;                    
                }
                break;
            case SytaLin.EGAME_TYPE.eGameType_SpecialMode:
                {
                    // Special mode fills a new info value through a ref parameter rather than a
                    // return value, then uses its AssetID and IntroAssetID as story mode does.
                    MuhanDefine.iStageData info;
                    
                    info = new MuhanDefine.iStageData();

                    StaticData.Instance.get_specialStageInfo(GameMain.m_selectAct, GameMain.m_selectstage, ref info);
                    background = Instantiate(Define.Instance.LoadPrefabFromAssetBundle(info.AssetID + ".prefab", "stagesData.ab")) as GameObject;
                    m_PanelIngameIntro = Instantiate(Define.Instance.LoadPrefabFromAssetBundle(info.IntroAssetID + ".prefab", "stageIntroData.ab")) as GameObject;  
                }
                break;
            case SytaLin.EGAME_TYPE.eGameType_RankingArena:
                {
                    background = Instantiate(Define.Instance.LoadPrefabFromAssetBundle("US_Stage_01_Basic.prefab", "stagesData.ab")) as GameObject;
                    //Intro panel
                    m_PanelIngameIntro = Instantiate(Define.Instance.LoadPrefabFromAssetBundle("US_Intro_Common.prefab", "stageIntroData.ab")) as GameObject;
                }
                break;
            case SytaLin.EGAME_TYPE.eGameType_InfinityPvEBattle:
                {
                    background = Instantiate(Define.Instance.LoadPrefabFromAssetBundle("MuhanVS70.prefab", "stagesData.ab")) as GameObject;
                    //Intro panel
                    m_PanelIngameIntro = Instantiate(Define.Instance.LoadPrefabFromAssetBundle("PanelIngameIntro_MuhanVS70.prefab", "stageIntroData.ab")) as GameObject;

                    // Only this mode keeps the background's round display component, which
                    // SetInfinityBackgroundRound drives later.
                    m_InGameInfinityBackgroundRound = background.GetComponent<InGameInfinityBackgroundRound>();
                }
                break;
            default:
                {
                    // Any other game type mixes sources: the background comes from the stress
                    // background ID, and the intro name is "PanelIngameIntro_" plus the stage
                    // entry's AssetID.
                    MuhanDefine.iStageData info = StaticData.Instance.get_stageinfo(GameMain.m_selectAct, GameMain.m_selectstage);
                    background = Instantiate(Define.Instance.LoadPrefabFromAssetBundle(MuhanDefine.StartGameInfo.BreakDownStress.BackGroundAssetID + ".prefab", "stagesData.ab")) as GameObject;
                    m_PanelIngameIntro = Instantiate(Define.Instance.LoadPrefabFromAssetBundle("PanelIngameIntro_" + info.AssetID + ".prefab", "stageIntroData.ab")) as GameObject;

                }
                break;
        }
		
        // The background sits at local z 100 behind the UI with unit scale, and is registered with
        // the camera shake so hits move it.
        background.transform.parent = m_InGameBackground.transform;
        background.transform.localPosition = new Vector3(0.0f, 0.0f, 100.0f);
        background.transform.localScale = new Vector3(1, 1, 1);
        m_CameraShake.SetShakeObject(background);
        
        // The intro panel sits at local z -100 under its holder, in front of the background.
        m_PanelIngameIntro.transform.parent = m_PanelIngameIntroPosition.transform;
        m_PanelIngameIntro.transform.localPosition = new Vector3(0.0f, 0.0f, -100.0f);
        m_PanelIngameIntro.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Handles a stage prefab that has already been loaded. A null argument is ignored; otherwise
    /// the prefab is cloned and given the same placement and shake registration as SetUILoad, and
    /// the round component is picked up in infinity PvE mode.
    /// </summary>
    void LoadCompleteStageObject( GameObject go)
    {
        if (null == go)
            return;
        GameObject background = Instantiate(go) as GameObject;

        switch (MuhanDefine.StartGameInfo.GameType)
        {
            case SytaLin.EGAME_TYPE.eGameType_InfinityPvEBattle:
                {
                    m_InGameInfinityBackgroundRound = background.GetComponent<InGameInfinityBackgroundRound>();
                }
                break;
        }

        background.transform.parent = m_InGameBackground.transform;
        background.transform.localPosition = new Vector3(0.0f, 0.0f, 100.0f);
        background.transform.localScale = new Vector3(1, 1, 1);
        m_CameraShake.SetShakeObject(background);        
    }
    /// <summary>
    /// Intro counterpart of LoadCompleteStageObject. It ignores null, clones and places the panel
    /// as SetUILoad does, and also activates it.
    /// </summary>
    void LoadCompleteIngameIntroObject( GameObject go )
    {
        if (null == go)
            return;
        //Intro panel
        m_PanelIngameIntro = Instantiate(go) as GameObject;
        m_PanelIngameIntro.transform.parent = m_PanelIngameIntroPosition.transform;
        m_PanelIngameIntro.transform.localPosition = new Vector3(0.0f, 0.0f, -100.0f);
        m_PanelIngameIntro.transform.localScale = new Vector3(1, 1, 1);
        m_PanelIngameIntro.SetActive(true);
    }
    
    /// <summary>
    /// Loads the stage intro clip for story and special modes, named after the stage entry's
    /// IntroAssetID, plus the ready and go clips for every mode. In other modes m_audioIntro stays
    /// unset.
    /// </summary>
    void SoundLoad()
    {
        if (MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_StoryMode ||
            MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_SpecialMode)
        {
            // Story mode takes the returned entry, while special mode fills this fresh value
            // through ref.
            MuhanDefine.iStageData info = new MuhanDefine.iStageData();

            if(MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_StoryMode)
                info = StaticData.Instance.get_stageinfo(GameMain.m_selectAct, GameMain.m_selectstage);
            else
               StaticData.Instance.get_specialStageInfo(GameMain.m_selectAct, GameMain.m_selectstage, ref info);

            InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(info.IntroAssetID + ".ogg", INGAMEAUDIO_TYPE.EFFECT, out m_audioIntro);
        }

        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("IN_035.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_audioReady);
        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("IN_037.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_audioGO);
    }

    /// <summary>
    /// Opens the IngameSound bundle and starts all six async loads together, then waits on each in
    /// turn, so the total wait is roughly the slowest request. Unload(false) releases the bundle
    /// but keeps the clips already loaded from it.
    /// </summary>
    public IEnumerator LoadEffSound()
    {
        string path = Define.dataPath + "/IngameSound.ab";

        AssetBundle asset = AssetBundle.CreateFromFile(path);

        AssetBundleRequest request_KO = asset.LoadAsync("IN_038.ogg", typeof(AudioClip));
        AssetBundleRequest request_UI_Critical = asset.LoadAsync("UI_Critical.ogg", typeof(AudioClip));
        AssetBundleRequest request_BossAlert = asset.LoadAsync("UI_BossAlert.ogg", typeof(AudioClip));
        AssetBundleRequest request_Finish = asset.LoadAsync("UI_Voice_GameOver.ogg", typeof(AudioClip));
        AssetBundleRequest requese_Win = asset.LoadAsync("UI_Voice_Win.ogg", typeof(AudioClip));
        AssetBundleRequest requese_Lose = asset.LoadAsync("UI_Voice_Lose.ogg", typeof(AudioClip));

        yield return request_KO;
        yield return request_UI_Critical;
        yield return request_BossAlert;
        yield return request_Finish;
        yield return requese_Win;
        yield return requese_Lose;

        m_audioKO = request_KO.asset as AudioClip;
        m_audioCritical = request_UI_Critical.asset as AudioClip;
        m_audioBossAlert = request_BossAlert.asset as AudioClip;
        m_audioFinish = request_Finish.asset as AudioClip;
        m_audioWin = requese_Win.asset as AudioClip;
        m_audioLose = requese_Lose.asset as AudioClip;
        asset.Unload(false);

        yield break;
    }

    /// <summary>
    /// Stress, infinity PvE and ranking arena modes use the StressTapa track; every other mode
    /// keeps the default battle track. The audio manager's cache is asked first, and on a miss the
    /// clip is loaded from the SoundBGM bundle and added to that cache so a later battle finds it.
    /// </summary>
    public IEnumerator LoadSoundBGM()
    {
        bool bIsAudioBGM = false;
        string strBGM = "BGM_Battle.ogg";
        string path;

        if (MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_BreakDownStressForNPC ||
            MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_BreakDownStressForObject)
        {
            bIsAudioBGM = InGameAudioManager.Instance.GetAudioClip("BGM_StressTapa.ogg", out m_audioBGM);
            strBGM = "BGM_StressTapa.ogg";
        }
        else if (MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_InfinityPvEBattle ||
                 MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_RankingArena)
        {
            bIsAudioBGM = InGameAudioManager.Instance.GetAudioClip("BGM_StressTapa.ogg", out m_audioBGM);
            strBGM = "BGM_StressTapa.ogg";
        }
        else
        {
            bIsAudioBGM = InGameAudioManager.Instance.GetAudioClip("BGM_Battle.ogg", out m_audioBGM);
        }

        if (!bIsAudioBGM)
        {
            path = Define.dataPath + "/SoundBGM.ab" ;

            AssetBundle asset = AssetBundle.CreateFromFile(path);

            AssetBundleRequest request = null;
            request = asset.LoadAsync(strBGM, typeof(AudioClip));
            // The coroutine resumes only after the async request completes, so request.asset is
            // ready on the next line.
            yield return request;
            m_audioBGM = request.asset as AudioClip;
            InGameAudioManager.Instance.AddAudioClipFromAssetBundle(strBGM, m_audioBGM);
            asset.Unload(false);
        }
            yield return 0;
    }

    /// <summary>
    /// Creates the half-time result popup once at z -100; ResultHalf activates and fills it.
    /// </summary>
    void LoadResultHalf()
    {
        if (null == m_PanelResultHalf)
        {
            m_PanelResultHalf = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelResultHalf",
                                                                                  InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,
                                                                                  new Vector3(0.0f, 0.0f, -100.0f));
        }
    }
    void LoadResultBuilding()
    {
        if (null == m_PanelBuildingResult)
        {
            m_PanelBuildingResult = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelResultBuilding",
                                                                                  InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,
                                                                                  new Vector3(0.0f, 0.0f, -200.0f));
        }
    }
    /// <summary>
    /// Building mode uses the building stage prefab and every other mode uses the plain stage
    /// prefab. The panel is created once, but each call re-activates it and replays it.
    /// </summary>
    void LoadandPlayStageGudieIntro()
    {
        if (null == m_PanelStageGuideIntro)
        {
			string prefab_setread = string.Empty;

			if(MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_PenetrateBuilding)
			{
				prefab_setread = "PanelIngameStageBuilding";
			}
			else
			{
				 prefab_setread = "PanelIngameStage";
			}

			m_PanelStageGuideIntro = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/" + prefab_setread,
                                                                         InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,
                                                                        new Vector3(0.0f, 0.0f, -300.0f));


        }
        m_PanelStageGuideIntro.SetActive(true);

        m_PanelStageGuideIntro.GetComponent<InGamePanelStage>().Play();
    }
    /// <summary>
    /// Shows the PvP result popup. The player wins only with strictly more round wins than the NPC,
    /// so 2-1 counts as a win and a 1-1 tie as a loss.
    /// </summary>
    void LoadandPlayResultPvPBattle()
    {
        if (null == m_PanelPvPBattleResult)
        {
            m_PanelPvPBattleResult = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelResultVS",
                                                                                       InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,
                                                                                      new Vector3(0.0f, 0.0f, -200.0f));
        }
        
        m_PanelPvPBattleResult.SetActive(true);

        UIPanelGameResultVS vs = m_PanelPvPBattleResult.GetComponent<UIPanelGameResultVS>();

        // Play time is truncated to whole seconds, so 73.9 becomes 73.
        int playtime = (int)(InGameSystem.Instance.PlayTime);

        bool bWin = false;

        if (InGameSystem.Instance.InGameRule.PvPBattlePlayerWinCount > InGameSystem.Instance.InGameRule.PvPBattleNPCWinCount)
        {
            bWin = true;
        }

        vs.start_gameresult(playtime, bWin, InGameSystem.Instance.InGameRule.PvPBattlePlayerWinCount, InGameSystem.Instance.InGameRule.PvPBattleNPCWinCount);
    }
    /// <summary>
    /// Ranking arena result uses the same strict win-count comparison and leaves the rest of the
    /// work to the panel's RequestRankingArenaResult call.
    /// </summary>
    void LoadandPlayResultNewPvPBattle()
    {
        if (null == m_PanelIngameNewPvPBattleResult)
        {            
            m_PanelIngameNewPvPBattleResult = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelResultRank",
                                                                                               InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,
                                                                                              new Vector3(0.0f, 0.0f, -150.0f));
        }

        m_PanelIngameNewPvPBattleResult.SetActive(true);

        UIPanelNewPVPResult vs = m_PanelIngameNewPvPBattleResult.GetComponent<UIPanelNewPVPResult>();
        

        bool bWin = false;

        if (InGameSystem.Instance.InGameRule.PvPBattlePlayerWinCount > InGameSystem.Instance.InGameRule.PvPBattleNPCWinCount)
        {
            bWin = true;
        }

        vs.RequestRankingArenaResult(bWin);

    }

    /// <summary>
    /// The win is decided by the rule's Winner rather than by round counts. When the infinity
    /// system's m_clientModified flag is set, the popup is still shown but no result request is
    /// sent.
    /// </summary>
    void LoadandPlayResultInfinityPvEBattle()
    {
        if (null == m_PanelIngameInfinityPvEBattleResult)
        {
            m_PanelIngameInfinityPvEBattleResult = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelResultGacha",
                                                                                               InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,
                                                                                              new Vector3(0.0f, 0.0f, -150.0f));
        }

        m_PanelIngameInfinityPvEBattleResult.SetActive(true);

        UIPanelPvPGachaResult InfinityBttle = m_PanelIngameInfinityPvEBattleResult.GetComponent<UIPanelPvPGachaResult>();



        bool bWin = false;

        if (InGameSystem.Instance.InGameRule.Winner == InGameUser.Player)
        {
            bWin = true;
        }

       
        int iInfinityRound = InGameSystem.Instance.GetInfinityRound;
        if (GetInfinityPVEBattleSystem.m_clientModified)
        {
            return;          
        }
        // The third argument is true once the round counter has reached 70 or more.
        InfinityBttle.RequesInfinityBattle(bWin, InGameSystem.Instance.GetInfinityRoundCountandPlayTime, (iInfinityRound >= 70));

    }

    /// <summary>
    /// RevivalCount is incremented before it is passed on, so the first failure reports 1 and the
    /// second reports 2.
    /// </summary>
    void LoadandPlayStoryResultFaile()
    {
        if (null == m_PanelFailed)
        {
            m_PanelFailed = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelResultFailed",InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,new Vector3(0.0f, 0.0f, -100.0f));
        }
		InGameSystem instance = InGameSystem.Instance;
		instance.RevivalCount = instance.RevivalCount + 1;
        m_PanelFailed.SetActive(true);

        UIPanelGameResultFailed failed = m_PanelFailed.GetComponent<UIPanelGameResultFailed>();
        int playtime = (int)( InGameSystem.Instance.PlayTime);
        failed.start_gameresult_failed(InGameSystem.Instance.NPCCount, playtime, InGameSystem.Instance.RevivalCount);
    }
    /// <summary>
    /// Boss is reported when the NPC's DirectingType is Boss. The summary popup is created once at
    /// z -111 and filled only if it carries a UIPanelGameResultStage component.
    /// </summary>
    void LoadandPlayStoryResultSuccess()
    {
        int playtime = (int)(InGameSystem.Instance.PlayTime);
        bool bIsBoss = false;

        if(InGameSystem.Instance.NPCCharacter.GetCharacterInfo.DirectingType == DirectingType.Boss)
        {
            bIsBoss = true;
        }

        if (null == m_PanelResult && null == m_PanelResult)
        {
            m_PanelResult = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelResultStage",
                                                                              InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,
                                                                             new Vector3(0.0f, 0.0f, -111.0f));
        }
        m_PanelResult.SetActive(true);
        // Act 9000 stage 1 is remapped to act 1010 stage 1 before the summary panel opens, as UIPanelGameResult does.
        if (GameMain.m_selectAct == 9000 && GameMain.m_selectstage == 1)
        {
            GameMain.m_selectAct = 1010;
        }
        UIPanelGameResultStage stage = m_PanelResult.GetComponent<UIPanelGameResultStage>();
        if (stage != null)
            stage.start_gameresult(playtime, true, bIsBoss);
    }
    /// <summary>
    /// Creates the PvP versus-info panel once and activates it on each call.
    /// </summary>
    void LoadandPlayPvPBattleIntro()
    {
        if (null == m_PanelIngameVSInfo)
        {
            m_PanelIngameVSInfo = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelIngameVStInfo",
                                                                                    InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,
                                                                                    new Vector3(0.0f, 0.0f, -200.0f));
        }

        m_PanelIngameVSInfo.SetActive(true);
    }
    /// <summary>
    /// The stress main panel sits at z 0, level with the root anchor, unlike the other popups that
    /// are pushed forward.
    /// </summary>
    void LoadandPlayStressMainPanel()
    {
        if (null == m_PanelIngameStress && null == m_PanelIngameStress)
        {
            m_PanelIngameStress = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelIngameStress",
                                                                                    InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,
                                                                                    new Vector3(0.0f, 0.0f, 0.0f));


        }

        m_PanelIngameStress.SetActive(true);
    }
    /// <summary>
    /// Only creates the stress clear panel; BreakDownStressNPCModeClear activates and fills it.
    /// </summary>
    void LoadStressClear()
    {
        if (null == m_PanelIngameStressClear && null == m_PanelIngameStressClear)
        {
            m_PanelIngameStressClear = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelIngameStressClear",
                                                                                    InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,
                                                                                    new Vector3(0.0f, 0.0f, -200.0f));
        }

    }

    /// <summary>
    /// Creates the stress intro panel once and activates it on each call.
    /// </summary>
    void LoadandPlayStressIntro()
    {
        if (null == m_PanelIngameStressIntro && null == m_PanelIngameStressIntro)
        {
            m_PanelIngameStressIntro = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelIngameStressIntro",
                                                                                   InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,
                                                                                   new Vector3(0.0f, 0.0f, -200.0f));
        }
        m_PanelIngameStressIntro.SetActive(true);
    }
    void OnEnable()
    {

    }
    /// <summary>
    /// Stops the battle BGM. The result BGM and, in story, special and building modes, the boss BGM
    /// are stopped only inside this check, so they keep playing if m_audioBGM was never loaded.
    /// </summary>
    void OnDisable()
    {
        if (null != m_audioBGM)
        {
            AudioManager.Instance.StopAudioClip(m_audioBGM);

            if (null != m_audioBGMResult)
                AudioManager.Instance.StopAudioClip(m_audioBGMResult);

            if (MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_StoryMode ||
                MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_SpecialMode ||
                MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_PenetrateBuilding)
            {
                if (null != m_audioBossBGM)
                    AudioManager.Instance.StopAudioClip(m_audioBossBGM);
            }
        }
    }
    /// <summary>
    /// Each frame updates the play-time label, then runs the PvP countdown check.
    /// </summary>
    void Update()
    {
        TimeUpdate();
        PvPBattleModeTimeCheck();
    }
    /// <summary>
    /// Formats whole seconds as minutes and seconds with two digits each; 125.7 seconds becomes
    /// 125, then "02:05".
    /// </summary>
    void TimeUpdate()
    {
        int playtime    = (int)InGameSystem.Instance.PlayTime;
        int minute      = playtime / 60;
        int sec         = playtime % 60;

        m_LabelPlayTime.text = string.Format("{0:00}", minute) + ":" + string.Format("{0:00}", sec);
    }
    /// <summary>
    /// PvP only. Counts down from 200 seconds and skips work once the timeout has fired or while a
    /// KO state is showing. For example, a PlayTime of 150.4 shows 50 on every time-attack label.
    /// </summary>
    void PvPBattleModeTimeCheck()
    {
        if (MuhanDefine.StartGameInfo.GameType != SytaLin.EGAME_TYPE.eGameType_PvPBattle)
            return;
        if (m_bPvPBattleTimeOutCheck == true)
            return;
        if (InGameSystem.Instance.GameState == InGameState.KO || InGameSystem.Instance.GameState == InGameState.KO_FEVER)
            return;

        int playtime    = (int)InGameSystem.Instance.PlayTime;
        int sec         = 200 - playtime;

        for (int i = 0; i < m_LabelTimeAttack.Length; ++i)
        {
            m_LabelTimeAttack[i].text = sec.ToString();
        }

        if(InGameSystem.Instance.GameState != InGameState.KO && InGameSystem.Instance.GameState != InGameState.KO_FEVER)
        {
            // sec below 1 means PlayTime has reached 200 seconds. The flag is set before the KO
            // call, so later frames return early and the KO is not repeated.
            if(sec < 1)
            {
                m_bPvPBattleTimeOutCheck = true;
                InGameSystem.Instance.KO(InGameUser.Player, true);
            }
        }
    }
    /// <summary>
    /// Resets the player's HP slider to full and shows the HP with thousands separators, so 12345
    /// is shown as "12,345". The "#,###" format gives an empty string for 0.
    /// </summary>
    public void SetPlayerUI()
    {
        m_PanelInGame.SetPlayerUI();
        m_PlayerHP.sliderValue = 1.0f;
        m_LabelPlayerHP.text   = string.Format("{0:#,###}", InGameSystem.Instance.PlayerCharacter.CurrentHP);
        m_FeverPlayerGauge.sliderValue = InGameSystem.Instance.FeverPlayerValue;

        m_AniPlayerHP.PlayNow("IngamePlayerDefault");
    }
    /// <summary>
    /// Resets the NPC side and rebuilds the segmented HP bar for the new NPC's total HP.
    /// </summary>
    public void SetNPCUI()
    {
        m_PanelInGame.SetNPCUI();
        m_NPCHP.sliderValue = 1.0f;
        m_LabelNPCHP.text = string.Format("{0:#,###}", InGameSystem.Instance.NPCCharacter.CurrentHP);
        m_FeverNPCGauge.sliderValue = InGameSystem.Instance.FeverNPCValue;

        float TotalHP = InGameSystem.Instance.NPCCharacter.TotalHP;

        // The stress game types match neither branch below, so they keep whatever bar count and
        // segment values were set before.
        if (MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_StoryMode ||
            MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_SpecialMode ||
            MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_PenetrateBuilding ||
            MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_InfinityPvEBattle
            )
        {
            // Story-like modes split NPC HP into 2000-HP segments, capped at five. For example,
            // 7500 HP gives ceil(3.75) = 4 bars of 1875 each, and 15000 HP gives 8, capped to 5
            // bars of 3000.
            int hpBarCount = (int)Mathf.Ceil((TotalHP / 2000));

            if (hpBarCount > 5)
                hpBarCount = 5;
            m_iHpBarValue = hpBarCount;
            float hpBase = TotalHP / hpBarCount;

            for (int j = 0; j < hpBarCount; ++j)
            {
                m_NPCHpBar[j].fillAmount = 1.0f;
                m_arrNPCHP[j] = hpBase;
            }
            m_LabelHpBarValue.text = m_iHpBarValue.ToString();
        }
        else if (
            MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_PvPBattle ||
            MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_RankingArena
            )
        {
            // PvP and ranking arena use one segment holding all HP, and every other segment is
            // shown empty.
            m_iHpBarValue = 1;

            for (int j2 = 0; j2 < m_NPCHpBar.Length; ++j2)
            {
                if (j2 == 0)
                {
                    m_NPCHpBar[j2].fillAmount = 1.0f;
                    m_arrNPCHP[j2] = TotalHP;
                }
                else
                {
                    m_NPCHpBar[j2].fillAmount = 0.0f;
                }
            }
            m_LabelHpBarValue.text = m_iHpBarValue.ToString();
        }

        m_AniNPCHP.PlayNow("IngamePlayerDefault");
    }
    /// <summary>
    /// Forwards to the main panel's interaction center setup; Intro calls it for the battle modes.
    /// </summary>
    public void SetInteractionCenterUI()
    {
        m_PanelInGame.SetInteractionCenterUI();
    }

	/// <summary>
	/// Starts a new PvP round on the panel, then refreshes both HP displays with no damage,
	/// recovery or fever flags.
	/// </summary>
	public void SetNewPvPBattleRound()
	{
		m_PanelInGame.SetNewPvPBattleRound();
		UpdateHP(InGameUser.Player,false,false,false);
        UpdateHP(InGameUser.NPC,false,false,false);
	}
    
    /// <summary>
    /// Configures the HUD for break-down-stress-for-NPC mode. It shows the message panel, hides the
    /// intro, friend call, story and PvP groups, opens the stress panel and fires the rule's intro
    /// message event. Names come from the login nickname and the PvP team info.
    /// </summary>
    public void SetBreakDownNPCModeUI()
    {
        m_PanelIngameMSG.SetActive(true);
        m_PanelIngameIntro.SetActive(false);
        m_BtnFrinedCall.SetActive(false);
        m_UIStoryMode.SetActive(false);
        m_UIPvPBattleMode.SetActive(false);
        m_UINewPvPBattleMode.SetActive(false);

        LoadandPlayStressMainPanel();
        
        InGameSystem.Instance.InGameRule.MSG_INTRO_EVENT();

        for (int i = 0; i < m_UIPvPBattleWinCount.Length; ++i)
        {
            m_UIPvPBattleWinCount[i].SetActive(false);
        }
        for (int i = 0; i < m_objNPCCount.Length; ++i)
        {
            m_objNPCCount[i].SetActive(false);
        }

        if (MuhanDefine.Define.Instance.InGamePlayerAutoBattle == true)
        {
            m_PanelInGame.PlayAniAutoBattle("BtnAutoActive");
        }

        m_LabelPlayerName.Text = MuhanDefine.iLogin.Inst.nickname;
        m_LabelNPCName.Text = MuhanDefine.iPvPBattleTeamInfo.NickName;
    }

    /// <summary>
    /// Same layout as the NPC stress mode, but it also plays the stress intro panel and does not
    /// fire the rule's intro message event.
    /// </summary>
    public void SetBreakDownObjectModeUI()
    {
        m_PanelIngameMSG.SetActive(true);
        m_PanelIngameIntro.SetActive(false);
        m_BtnFrinedCall.SetActive(false);
        m_UIStoryMode.SetActive(false);
        m_UIPvPBattleMode.SetActive(false);
        m_UINewPvPBattleMode.SetActive(false);

        LoadandPlayStressMainPanel();
        LoadandPlayStressIntro();

        for (int i = 0; i < m_UIPvPBattleWinCount.Length; ++i)
        {
            m_UIPvPBattleWinCount[i].SetActive(false);
        }
        for (int i = 0; i < m_objNPCCount.Length; ++i)
        {
            m_objNPCCount[i].SetActive(false);
        }

        if (MuhanDefine.Define.Instance.InGamePlayerAutoBattle == true)
        {
            m_PanelInGame.PlayAniAutoBattle("BtnAutoActive");
        }

        m_LabelPlayerName.Text = MuhanDefine.iLogin.Inst.nickname;
        m_LabelNPCName.Text = MuhanDefine.iPvPBattleTeamInfo.NickName;
    }

    /// <summary>
    /// Shows the PvP group and the versus-info panel. It leaves the win-count markers untouched and
    /// puts both HP frames back on their default animation.
    /// </summary>
    public void SetPvPModeUI()
    {
        m_PanelIngameMSG.SetActive(true);
        m_PanelIngameIntro.SetActive(false);
        m_BtnFrinedCall.SetActive(false);
        m_UIStoryMode.SetActive(false);
        m_UINewPvPBattleMode.SetActive(false);

        m_UIPvPBattleMode.SetActive(true);

        LoadandPlayPvPBattleIntro();

        for (int i = 0; i < m_objNPCCount.Length; ++i)
        {
            m_objNPCCount[i].SetActive(false);
        }

        if (MuhanDefine.Define.Instance.InGamePlayerAutoBattle == true)
        {
            m_PanelInGame.PlayAniAutoBattle("BtnAutoActive");
        }

        m_LabelPlayerName.Text = MuhanDefine.iLogin.Inst.nickname;
        m_LabelNPCName.Text = MuhanDefine.iPvPBattleTeamInfo.NickName;

        m_AniNPCHP.Play("IngamePlayerDefault");
        m_AniPlayerHP.Play("IngamePlayerDefault");
    }

	
	/// <summary>
	/// Shows the new PvP group and fires the rule's intro message event. Unlike SetPvPModeUI, it
	/// sets no player names and does not hide the old PvP group.
	/// </summary>
	public void SetNewPvPModeUIActive()
    {
		m_PanelIngameMSG.SetActive(true);
        m_PanelIngameIntro.SetActive(false);
        m_BtnFrinedCall.SetActive(false);
        m_UIStoryMode.SetActive(false);
        m_UINewPvPBattleMode.SetActive(true);

        InGameSystem.Instance.InGameRule.MSG_INTRO_EVENT();
        for (int i = 0; i < m_UIPvPBattleWinCount.Length; ++i)
        {
            m_UIPvPBattleWinCount[i].SetActive(false);
        }
        for (int i = 0; i < m_objNPCCount.Length; ++i)
        {
            m_objNPCCount[i].SetActive(false);
        }

        if (MuhanDefine.Define.Instance.InGamePlayerAutoBattle == true)
        {
            m_PanelInGame.PlayAniAutoBattle("BtnAutoActive");
        }

		m_AniNPCHP.Play("IngamePlayerDefault");
        m_AniPlayerHP.Play("IngamePlayerDefault");
	}

    /// <summary>
    /// Uses the story layout, showing the NPC counters. Before the stage guide plays, it starts the
    /// infinity system's timer and enables its validation; the getter creates that system on first
    /// use.
    /// </summary>
    public void SetInfinityPvEModeUIActive()
    {
        m_PanelIngameMSG.SetActive(true);
        m_PanelIngameIntro.SetActive(true);
        m_UIStoryMode.SetActive(true);
        m_UIPvPBattleMode.SetActive(false);
        m_UINewPvPBattleMode.SetActive(false);

        for (int i = 0; i < m_UIPvPBattleWinCount.Length; ++i)
        {
            m_UIPvPBattleWinCount[i].SetActive(false);
        }
        for (int i = 0; i < m_objNPCCount.Length; ++i)
        {
            m_objNPCCount[i].SetActive(true);
        }
		
        GetInfinityPVEBattleSystem.SetTimer();
        GetInfinityPVEBattleSystem.m_validationEnable = true;

        LoadandPlayStageGudieIntro();
    }

    /// <summary>
    /// Shows the story layout with the NPC counters visible, then plays the stage guide intro.
    /// </summary>
    public void SetStoryModeUIActive()
    {
        m_PanelIngameMSG.SetActive(true);
        m_PanelIngameIntro.SetActive(true);
        m_UIStoryMode.SetActive(true);
        m_UIPvPBattleMode.SetActive(false);
        m_UINewPvPBattleMode.SetActive(false);

        for (int i = 0; i < m_UIPvPBattleWinCount.Length; ++i)
        {
            m_UIPvPBattleWinCount[i].SetActive(false);
        }
        for (int i = 0; i < m_objNPCCount.Length; ++i)
        {
            m_objNPCCount[i].SetActive(true);
        }

        LoadandPlayStageGudieIntro();
    }

    /// <summary>
    /// Same steps as story mode; LoadandPlayStageGudieIntro picks the building prefab for this game
    /// type.
    /// </summary>
    public void SetBuildingModeUIActive()
    {        
        m_PanelIngameMSG.SetActive(true);
        m_PanelIngameIntro.SetActive(true);
        m_UIStoryMode.SetActive(true);
        m_UIPvPBattleMode.SetActive(false);
        m_UINewPvPBattleMode.SetActive(false);
        for (int i = 0; i < m_UIPvPBattleWinCount.Length; ++i)
        {
            m_UIPvPBattleWinCount[i].SetActive(false);
        }
        for (int i = 0; i < m_objNPCCount.Length; ++i)
        {
            m_objNPCCount[i].SetActive(true);
        }
        
        LoadandPlayStageGudieIntro();
    }

    /// <summary>
    /// Stops any result BGM, then returns if the battle BGM is already playing. Stress modes loop
    /// m_audioBGM, a boss NPC loops the boss BGM (loaded on first need), and any other NPC loops
    /// m_audioBGM.
    /// </summary>
    public void PlayBGM()
    {
        if (null != m_audioBGMResult)
            AudioManager.Instance.StopAudioClip(m_audioBGMResult);

        if (AudioManager.Instance.IsPlaying(m_audioBGM))
            return;

        if (MuhanDefine.StartGameInfo.IsStressMode())
            AudioManager.Instance.PlayBGAClip(m_audioBGM, true);
        else if (m_CharacterManager.CharacterNPC.GetCharacterInfo.DirectingType == DirectingType.Boss)
        {
            if (null == m_audioBossBGM)
                InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("BGM_Boss.ogg", INGAMEAUDIO_TYPE.BGM, out m_audioBossBGM);
            AudioManager.Instance.PlayBGAClip(m_audioBossBGM, true);
        }
        else
            AudioManager.Instance.PlayBGAClip(m_audioBGM, true);
    }
    /// <summary>
    /// Stops the battle BGM and, if it was ever loaded, the boss BGM.
    /// </summary>
    public void StopBGM()
    {
        AudioManager.Instance.StopAudioClip(m_audioBGM);
        if (null != m_audioBossBGM)
            AudioManager.Instance.StopAudioClip(m_audioBossBGM);
    }

    /// <summary>
    /// Plays the KO message and sound, loading the KO clip on demand if LoadEffSound has not
    /// supplied it.
    /// </summary>
    public void KO()
    {
        m_PanelMSG.Play(MSG_Type.KO, InGameUser.Player, 0);
        if (null == m_audioKO)
            InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("IN_038.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_audioKO);
        AudioManager.Instance.PlayAudioClip(m_audioKO);
    }

    /// <summary>
    /// Object stress mode plays the game-over voice; other modes play the win or lose voice based
    /// on the rule's Winner. Each clip is loaded on demand if missing. The FINISH message then
    /// shows and the battle and boss BGM stop.
    /// </summary>
    public void Finish()
    {
        if (MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_BreakDownStressForObject)
        {
            if (null == m_audioFinish)
                InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_Voice_GameOver.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_audioFinish);
            AudioManager.Instance.PlayAudioClip(m_audioFinish);
        }
        else
        {
            if (InGameSystem.Instance.InGameRule.Winner == InGameUser.Player)
            {
                if (null == m_audioWin)
                    InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_Voice_Win.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_audioWin);
                AudioManager.Instance.PlayAudioClip(m_audioWin);
            }
            else
            {
                if (null == m_audioLose)
                    InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_Voice_Lose.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_audioLose);
                AudioManager.Instance.PlayAudioClip(m_audioLose);
            }
        }
        m_PanelMSG.Play(MSG_Type.FINISH, InGameUser.Player, 0);

        AudioManager.Instance.StopAudioClip(m_audioBGM);
        if (null != m_audioBossBGM)
            AudioManager.Instance.StopAudioClip(m_audioBossBGM);
    }

    /// <summary>
    /// Restores the normal time scale, loops the result BGM (loaded once), and shows the success
    /// popup for a player win or the failure popup otherwise.
    /// </summary>
    public void Result(InGameUser isWinner)
    {
        Time.timeScale = 1.0f;
        if (null == m_audioBGMResult)
            InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("BGM_Result.ogg", INGAMEAUDIO_TYPE.BGM, out m_audioBGMResult);
        
        AudioManager.Instance.PlayBGAClip(m_audioBGMResult,true);

        if (isWinner == InGameUser.Player)
        {
            LoadandPlayStoryResultSuccess();           
        }
        else
        {
            LoadandPlayStoryResultFaile();
        }
    }

    /// <summary>
    /// NPCCount is incremented before the half result popup receives it, and the main panel then
    /// refreshes its NPC counter from the new value.
    /// </summary>
    public void ResultHalf()
    {
        LoadResultHalf();
        m_PanelResultHalf.SetActive(true);

        UIPanelResultHalf half = m_PanelResultHalf.GetComponent<UIPanelResultHalf>();
        InGameSystem.Instance.NPCCount++;
        half.start_gameresult_half(InGameSystem.Instance.NPCCount);

        m_PanelInGame.SetNPCCount();
    }

    /// <summary>
    /// Best-of-three check. While BattleRoundCount is below 3 and neither side has 2 wins, the next
    /// round is loaded instead of the result. For example, 1-1 after two rounds plays a third,
    /// while 2-0 goes straight to the result.
    /// </summary>
    public void ResultPvPBattle()
    {
        if (InGameSystem.Instance.InGameRule.BattleRoundCount < 3 && InGameSystem.Instance.InGameRule.PvPBattlePlayerWinCount < 2 && InGameSystem.Instance.InGameRule.PvPBattleNPCWinCount < 2)
        {
            m_CharacterManager.LoadPvPRound();
            return;
        }

        LoadandPlayResultPvPBattle();
    }

    /// <summary>
    /// Shows the PvP result with the winner passed in rather than derived from the win counts.
    /// </summary>
    public void TestResultPvPBattle(bool _isUser)
    {
        if (null == m_PanelPvPBattleResult)
        {
            m_PanelPvPBattleResult = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelResultVS",
                InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,
                new Vector3(0.0f, 0.0f, -200.0f));
        }

        m_PanelPvPBattleResult.SetActive(true);

        UIPanelGameResultVS vs = m_PanelPvPBattleResult.GetComponent<UIPanelGameResultVS>();

        int playtime = (int)(InGameSystem.Instance.PlayTime);

        bool bWin = _isUser;
        vs.start_gameresult(playtime, bWin, InGameSystem.Instance.InGameRule.PvPBattlePlayerWinCount, InGameSystem.Instance.InGameRule.PvPBattleNPCWinCount);
    }

    public void ResultNewPvPBattle()
    {
        LoadandPlayResultNewPvPBattle();
    }

    public void ResultInfinityPvEBattle()
    {        
        LoadandPlayResultInfinityPvEBattle();
    }

    /// <summary>
    /// Freezes both characters' animators with StartPlayback, then shows the gacha result and
    /// always reports a loss. It has the same m_clientModified guard as the normal infinity result.
    /// </summary>
    public void PauseResultInfinityPvEBattle()
    {       
        InGameSystem.Instance.PlayerCharacter.GetAnimator.StartPlayback();
        InGameSystem.Instance.NPCCharacter.GetAnimator.StartPlayback();

        if (null == m_PanelIngameInfinityPvEBattleResult)
        {
            m_PanelIngameInfinityPvEBattleResult = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelResultGacha",
                                                                                               InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,
                                                                                              new Vector3(0.0f, 0.0f, -150.0f));
        }

        m_PanelIngameInfinityPvEBattleResult.SetActive(true);

        UIPanelPvPGachaResult InfinityBttle = m_PanelIngameInfinityPvEBattleResult.GetComponent<UIPanelPvPGachaResult>();
            
        bool bWin = false;        
        int iInfinityRound = InGameSystem.Instance.GetInfinityRound;       
        if (GetInfinityPVEBattleSystem.m_clientModified)
        {
            return;
        }
        InfinityBttle.RequesInfinityBattle(bWin, InGameSystem.Instance.GetInfinityRoundCountandPlayTime, (iInfinityRound >= 70));

    }

    /// <summary>
    /// Restores the normal time scale, loops the result BGM, and fills the building result popup
    /// with whole seconds of play time and whether the player won.
    /// </summary>
    public void ResultBuilding(InGameUser isWinner)
    {
        Time.timeScale = 1.0f;

        LoadResultBuilding();
        if (null == m_audioBGMResult)
            InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("BGM_Result.ogg", INGAMEAUDIO_TYPE.BGM, out m_audioBGMResult);
        AudioManager.Instance.PlayBGAClip(m_audioBGMResult,true);

        m_PanelBuildingResult.SetActive(true);

        UIPanelResultBuilding bd = m_PanelBuildingResult.GetComponent<UIPanelResultBuilding>();

        int playtime = (int)(InGameSystem.Instance.PlayTime);
        bool bWin = (isWinner == InGameUser.Player) ? true : false;

        bd.start_gameresult(playtime, bWin);
    }

    /// <summary>
    /// For the listed battle modes, activates the main HUD and samples its animation clip at time 0
    /// so it shows the first frame; it also sets up the interaction center and the auto-battle
    /// button. NPC stress mode only opens the stress panel and samples the same frame. Other game
    /// types do nothing here.
    /// </summary>
    public void Intro()
    {
        switch (MuhanDefine.StartGameInfo.GameType)
        {
            case SytaLin.EGAME_TYPE.eGameType_StoryMode:
            case SytaLin.EGAME_TYPE.eGameType_PvPBattle:
            case SytaLin.EGAME_TYPE.eGameType_PenetrateBuilding:
            case SytaLin.EGAME_TYPE.eGameType_SpecialMode:
            case SytaLin.EGAME_TYPE.eGameType_RankingArena:
            case SytaLin.EGAME_TYPE.eGameType_InfinityPvEBattle:
                {
                    m_PanelInGame.gameObject.SetActive(true);
                    m_PanelInGame.gameObject.SampleAnimation(m_PanelInGame.gameObject.animation.clip, 0.0f);

                    SetInteractionCenterUI();

                    if (MuhanDefine.Define.Instance.InGamePlayerAutoBattle == true)
                    {
                        m_PanelInGame.PlayAniAutoBattle("BtnAutoActive");
                    }
                }
                break;
            case SytaLin.EGAME_TYPE.eGameType_BreakDownStressForNPC:
                {
                    LoadandPlayStressMainPanel();

                    m_PanelInGame.gameObject.SampleAnimation(m_PanelInGame.gameObject.animation.clip, 0.0f);
                }
                break;
        }
    }

    /// <summary>
    /// Starts the player's appearance speech; PlayReadyGo later clears it.
    /// </summary>
    public void UIIntro()
    {
        PlayAppearanceSpeech(InGameUser.Player);
    }

    /// <summary>
    /// Clears both appearance speeches so they don't overlap the READY_GO message, then plays the
    /// ready sound.
    /// </summary>
    public void PlayReadyGo()
    {
        m_PanelMSG.Stop(MSG_Type.APPEARANCE_SPEECH, InGameUser.Player);
        m_PanelMSG.Stop(MSG_Type.APPEARANCE_SPEECH, InGameUser.NPC);
        m_PanelMSG.Play(MSG_Type.READY_GO, InGameUser.Player, 0);

        AudioManager.Instance.PlayAudioClip(m_audioReady);
    }

    public void PlayPvPReadyGo()
    {
        m_PanelMSG.Stop(MSG_Type.APPEARANCE_SPEECH, InGameUser.Player);
        m_PanelMSG.Stop(MSG_Type.APPEARANCE_SPEECH, InGameUser.NPC);
        m_PanelMSG.Play(MSG_Type.NOTICE_ROUND_PVPBATTLE, InGameUser.Player, 0);
    }

    /// <summary>
    /// Clearing the timeout flag re-arms the 200-second countdown for the new round. Rage popups
    /// from the previous round are stopped before the round notice.
    /// </summary>
    public void PlayPvPNextRound()
    {
        m_bPvPBattleTimeOutCheck = false;
        m_PanelMSG.Stop(MSG_Type.APPEARANCE_SPEECH, InGameUser.Player);
        m_PanelMSG.Stop(MSG_Type.APPEARANCE_SPEECH, InGameUser.NPC);

        StopRage(InGameUser.Player);
        StopRage(InGameUser.NPC);

        m_PanelMSG.Play(MSG_Type.NOTICE_ROUND_PVPBATTLE, InGameUser.Player, 0);
    }

    public void PlayNewPvPReadyGo()
    {
        m_PanelMSG.Stop(MSG_Type.APPEARANCE_SPEECH, InGameUser.Player);
        m_PanelMSG.Stop(MSG_Type.APPEARANCE_SPEECH, InGameUser.NPC);
        m_PanelMSG.Play(MSG_Type.NOTICE_ROUND_NEW_PVPBATTLE, InGameUser.Player, 0);
    }

    /// <summary>
    /// New PvP counterpart of PlayPvPNextRound. There is no countdown flag to clear here.
    /// </summary>
    public void PlayNewPvPNextRound()
    {
        m_PanelMSG.Stop(MSG_Type.APPEARANCE_SPEECH, InGameUser.Player);
        m_PanelMSG.Stop(MSG_Type.APPEARANCE_SPEECH, InGameUser.NPC);

        StopRage(InGameUser.Player);
        StopRage(InGameUser.NPC);

        m_PanelMSG.Play(MSG_Type.NOTICE_ROUND_NEW_PVPBATTLE, InGameUser.Player, 0);
    }

    public void PlaydInfinityPveReadyGo()
    {
        m_PanelMSG.Stop(MSG_Type.APPEARANCE_SPEECH, InGameUser.Player);
        m_PanelMSG.Stop(MSG_Type.APPEARANCE_SPEECH, InGameUser.NPC);
        m_PanelMSG.Play(MSG_Type.NOTICE_ROUND_INFINITY_PVPBATTLE, InGameUser.Player, 0);
    }

    public void PlayAppearanceSpeech(InGameUser isUser)
    {
        m_PanelMSG.Play(MSG_Type.APPEARANCE_SPEECH, isUser, 0);
    }

    public void StopAppearanceSpeech(InGameUser isUser)
    {
        m_PanelMSG.Stop(MSG_Type.APPEARANCE_SPEECH, isUser);
    }

    public void PlayNextRoundGo()
    {
        m_PanelMSG.Play(MSG_Type.NEXT_ROUND_GO, InGameUser.Player, 0);
    }

    public void PlayGoAudio()
    {
        AudioManager.Instance.PlayAudioClip(m_audioGO);
    }

    /// <summary>
    /// Refreshes every HP display from the character slots: labels, segment count, sliders, segment
    /// fills, damage and low-HP animations, rage, KO and the HP warning. For example, 4000 of 7500
    /// NPC HP with 4 segments of 1875 gives ceil(2.13) = 3, so dimIndex is 2, the fill is 250/1875
    /// = 0.13, segments 0 and 1 are full and segment 3 is empty. At 0 HP dimIndex becomes -1 and
    /// every segment empties.
    /// </summary>
    public void UpdateHP(InGameUser isUser, bool bDamage = false,bool isRecoveryHP = false,bool isFeverKO = false)
    {
        float plyHp = m_CharacterManager.PlayerSlot.GetCharacter.CurrentHP;
        float npcHp = m_CharacterManager.NPCSlot.GetCharacter.CurrentHP;

        float plyHpTotal = m_CharacterManager.PlayerSlot.GetCharacter.TotalHP;
        float npcHpTotal = m_CharacterManager.NPCSlot.GetCharacter.TotalHP;

        SetHealthPointValueTextView();

        SetHealthPointBarCount();

        float plyHpRatio = (float)plyHp / (float)plyHpTotal;
        float npcHpRatio = (float)npcHp / (float)npcHpTotal;

        m_NPCHP.sliderValue = npcHpRatio;
        m_PlayerHP.sliderValue = plyHpRatio;
        float base_hp = npcHpTotal / m_iHpBarValue;
        int dimIndex = (int)Mathf.Ceil(npcHp / base_hp);
        dimIndex--;
        float fCurrentHP = npcHp - (dimIndex * base_hp);
        float currentFillAmount = fCurrentHP / base_hp;

        for (int i = 0; i < m_iHpBarValue; ++i)
        {
            if (i == dimIndex)
                m_NPCHpBar[i].fillAmount = currentFillAmount;
            else if (i > dimIndex)
                m_NPCHpBar[i].fillAmount = 0.0f;
            else
                m_NPCHpBar[i].fillAmount = 1.0f;
        }

        // Damage animations run only when the caller flags damage and no KO has happened yet. NPC
        // damage also passes the HP ratio to the boss phase skill check.
        if (!InGameSystem.Instance.IsKO && bDamage)
        {
            if (isUser == InGameUser.Player)
            {
                m_AniPlayerHP.PlayNow("IngamePlayerDamage");
            }
            else
            {
                m_AniNPCHP.PlayNow("IngamePlayerDamage");
                m_PanelInGame.PlayBossPhaseSkill(npcHpRatio);
            }
        }
        
        // NPC rage shows while its ratio is above 0 and at most 0.3 and its fury flag is set. At
        // 0, or above 0.3, the fury flag is cleared and rage is stopped.
        if (npcHpRatio <= 0.3f && m_CharacterManager.NPCSlot.GetCharacter.bIsFury == true)
        {
            if (npcHpRatio > 0.0f)
            {
                PlayRage(InGameUser.NPC);
            }
            else
            {
                m_CharacterManager.NPCSlot.GetCharacter.bIsFury = false;
                StopRage(InGameUser.NPC);
            }
        }
        else
        {
            m_CharacterManager.NPCSlot.GetCharacter.bIsFury = false;
            StopRage(InGameUser.NPC);
        }

        // The first update that finds the NPC at 0 sets IsKO and plays the die clip; the IsKO
        // guard keeps later updates from replaying it. Ratios up to 0.1 and up to 0.2 pick the
        // low-HP clips, while higher ratios leave the clip unchanged.
        if (npcHpRatio <= 0.0f)
        {
            if (!InGameSystem.Instance.IsKO)
            {
                InGameSystem.Instance.IsKO = true;                
                m_AniNPCHP.PlayNow("IngamePlayerDie");                
            }
        }
        else if (npcHpRatio <= 0.1f)
            m_AniNPCHP.Play("IngamePlayerDefault10");
        else if (npcHpRatio <= 0.2f)
            m_AniNPCHP.Play("IngamePlayerDefault20");

        // Player rage follows the NPC rule, except that above 0.3 rage is stopped without clearing
        // the player's fury flag.
        if (plyHpRatio <= 0.3f && m_CharacterManager.PlayerSlot.GetCharacter.bIsFury == true)
        {
            if(plyHpRatio > 0.0f)
            {
                PlayRage(InGameUser.Player);
            }
            else
            {
                m_CharacterManager.PlayerSlot.GetCharacter.bIsFury = false;
                StopRage(InGameUser.Player);
            }
        }
        else
        {
            StopRage(InGameUser.Player);
        }

        // A player at 0 HP is not marked KO during friend auto battle. The 0.2 to 0.4 band shows
        // the HP warning unless the slot is a friend, and stops it during the KO state; above 0.4
        // the warning is stopped.
        if (plyHpRatio <= 0.0f)
        {
            if (!InGameSystem.Instance.IsFriendAutoBattle)
            {
                if (!InGameSystem.Instance.IsKO)
                {
                    m_AniPlayerHP.PlayNow("IngamePlayerDie");
                    m_PanelMSG.Stop(MSG_Type.HP_WARNING, InGameUser.Player);
                    InGameSystem.Instance.IsKO = true;
                }
            }
        }
        else if (plyHpRatio <= 0.1f)
            m_AniPlayerHP.Play("IngamePlayerDefault10");
        else if (plyHpRatio <= 0.2f)
            m_AniPlayerHP.Play("IngamePlayerDefault20");
        else if (plyHpRatio <= 0.4f)
        {
            if (!m_CharacterManager.PlayerSlot.m_IsFriend)
            {
                if (InGameSystem.Instance.GameState == InGameState.KO)
                    m_PanelMSG.Stop(MSG_Type.HP_WARNING, InGameUser.Player);
                else
                    m_PanelMSG.Play(MSG_Type.HP_WARNING, InGameUser.Player, 0);
            }
        }
        else
        {
            m_PanelMSG.Stop(MSG_Type.HP_WARNING, InGameUser.Player);
        }
        // A fever KO skips the main panel's character change HP refresh.
        if (!isFeverKO)
            m_PanelInGame.ChangeCharacterUpdateHP(isUser, bDamage, isRecoveryHP);
    }

    /// <summary>
    /// Each HP label is cleared at 0 or below and otherwise formatted with thousands separators.
    /// </summary>
    private void SetHealthPointValueTextView()
    {
        if (m_CharacterManager.PlayerSlot.GetCharacter.CurrentHP <= 0)
        {
            m_LabelPlayerHP.text = string.Empty;            
        }
        else
        {
            m_LabelPlayerHP.text = string.Format("{0:#,###}", m_CharacterManager.PlayerSlot.GetCharacter.CurrentHP);
        }

        if (m_CharacterManager.NPCSlot.GetCharacter.CurrentHP <= 0)
        {
            m_LabelNPCHP.text = string.Empty;
        }
        else
        {
            m_LabelNPCHP.text = string.Format("{0:#,###}", m_CharacterManager.NPCSlot.GetCharacter.CurrentHP);
        }
    }

    /// <summary>
    /// Shows how many NPC segments still hold HP. For example, 4000 of 7500 with 4 segments of 1875
    /// gives ceil(2.13) = 3.
    /// </summary>
    private void SetHealthPointBarCount()
    {        
        float npcHp = m_CharacterManager.NPCSlot.GetCharacter.CurrentHP;        
        float npcHpTotal = m_CharacterManager.NPCSlot.GetCharacter.TotalHP;

        float base_hp = npcHpTotal / m_iHpBarValue;
        int dimIndex = (int)Mathf.Ceil(npcHp / base_hp);
        
        m_LabelHpBarValue.text = dimIndex.ToString();
    }

    private void SetCurrentHealthPoint()
    { 
    
    }

    /// <summary>
    /// A critical hit shows its popup with the damage and plays the critical clip, loading it on
    /// demand. Other hits show the plain damage popup.
    /// </summary>
    public void IndicateHit(InGameUser isUser, bool isCritical, int iDamage)
    {
        if (isCritical)
        {
            m_PanelMSG.Play(MSG_Type.CRITICALHIT, isUser, iDamage);
            if (null == m_audioCritical)
                InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_Critical.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_audioCritical);
            AudioManager.Instance.PlayAudioClip(m_audioCritical);
        }
        else
        {
            m_PanelMSG.Play(MSG_Type.DAMAGE, isUser, iDamage);
        }
    }
    
    /// <summary>
    /// Copies both fever values from InGameSystem straight into the gauge sliders.
    /// </summary>
    public void FeverModeUpdate()
    {
        m_FeverPlayerGauge.sliderValue = InGameSystem.Instance.FeverPlayerValue;
        m_FeverNPCGauge.sliderValue = InGameSystem.Instance.FeverNPCValue;
    }

    /// <summary>
    /// Plays or stops the fever popup for the given side. Only the player's fever also raises the
    /// global fever effect event.
    /// </summary>
    public void PlayFeverMode(bool bOn, InGameUser isUser)
    {
        if (bOn)
        {
            m_PanelMSG.Play(MSG_Type.FEVERMODE, isUser, 0);
        }
        else
        {
            m_PanelMSG.Stop(MSG_Type.FEVERMODE, isUser);
        }

        if (isUser == InGameUser.Player)
        {
            InGameSystemEvent.FeverEffectEvent(bOn);
        }
    }

    /// <summary>
    /// Reuses the critical hit clip for the counter-attack sound.
    /// </summary>
    public void CounterAttack(InGameUser isUser)
    {
        AudioManager.Instance.PlayAudioClip(m_audioCritical);
        m_PanelMSG.Play(MSG_Type.COUNTER_ATTACK, isUser, 0);
    }

    public void PlayRage(InGameUser isUser)
    {
        m_PanelMSG.Play(MSG_Type.MAX_TRANSCENDREIN_FORCE_RAGE, isUser, 0);
    }

    public void StopRage(InGameUser isUser)
    {
        m_PanelMSG.Stop(MSG_Type.MAX_TRANSCENDREIN_FORCE_RAGE, isUser);
    }

    public void PlayAttributeTypeSkillMiss(InGameUser isUser)
    {
        m_PanelMSG.Play(MSG_Type.SKILL_ATTRIBUTETYPE_MISS, isUser, 0);
    }

    /// <summary>
    /// Index 0 drives the player gauge and 1 the NPC gauge. PlayNow replaces any queued clip with
    /// the one for the new fever level.
    /// </summary>
    public void PlayFeverIndicateAnimation(FeverGuage FeverGuage, InGameUser isUser)
    {
        int iGuageType = ( InGameUser.Player == isUser ) ? 0 : 1;
        switch (FeverGuage)
        {
            case global::FeverGuage.None    : m_AniFeverGuageIndicate[iGuageType].PlayQueued("IngameEffectFeverBarDefault" ,QueueMode.PlayNow); break;
            case global::FeverGuage.Fever50 : m_AniFeverGuageIndicate[iGuageType].PlayQueued("IngameEffectFeverBar50"      ,QueueMode.PlayNow); break;
            case global::FeverGuage.Fever75 : m_AniFeverGuageIndicate[iGuageType].PlayQueued("IngameEffectFeverBar75"      ,QueueMode.PlayNow); break;
            case global::FeverGuage.Fever100: m_AniFeverGuageIndicate[iGuageType].PlayQueued("IngameEffectFeverBar100"     ,QueueMode.PlayNow); break;
        }
    }

    /// <summary>
    /// Rebuilds the side's UI for the new character (SetNPCUI also recomputes the segments),
    /// refreshes HP with no damage flags, then lets the panel run its character change recovery.
    /// </summary>
    public void SetUIChangeCharacter(InGameUser isUser, int index)
    {
        if (isUser == InGameUser.Player)
            SetPlayerUI();
        else
            SetNPCUI();

        UpdateHP(isUser);

        m_PanelInGame.RecoveryChangeCharacter(isUser, index);
    }

    public void PlayBtnFriendActive()
    {
        m_PanelInGame.FriendActive();
    }
    public void PlayBtnFriendEnd()
    {
        m_PanelInGame.FriendDeactivate();
    }

    /// <summary>
    /// Turning the effect on fades black from about 0.7 alpha down to 0 over fSec seconds; the
    /// start colour's alpha is overwritten by the coroutine. Turning it off sets opaque black and
    /// stops any running fade at its next step.
    /// </summary>
    public void SetBackgroundSkill(bool bOn, float fSec = 0.5f)
    {
        if (bOn)
        {
            m_bBackgroundEffect = true;
            StartCoroutine(DoBackgroundShow(fSec, new Color(0.0f, 0.0f, 0.0f, 0.0f)));
        }
        else
        {
            Color col = new Color(0.0f, 0.0f, 0.0f, 1.0f);
            m_SpFade.color = col;

            m_bBackgroundEffect = false;
        }
    }

    /// <summary>
    /// Same fade as the skill effect, but in dark red over a fixed 0.5 seconds.
    /// </summary>
    public void SetBackgroundFinishKO(bool bOn)
    {
        if (bOn)
        {
            m_bBackgroundEffect = true;
            StartCoroutine(DoBackgroundShow(0.5f, new Color(0.5f, 0.0f, 0.0f, 1.0f)));
        }
        else
        {
            Color col = new Color(0.0f, 0.0f, 0.0f, 1.0f);
            m_SpFade.color = col;

            m_bBackgroundEffect = false;
        }
    }

    /// <summary>
    /// Fades the dark overlay in toward 0.7 alpha instead of out.
    /// </summary>
    public void SetBackgroundBoss(bool bOn)
    {
        if (bOn)
        {
            m_bBackgroundEffect = true;
            StartCoroutine(DoBackgroundFadeOut(0.5f));
        }
        else
        {
            Color col = new Color(0.0f, 0.0f, 0.0f, 1.0f);
            m_SpFade.color = col;

            m_bBackgroundEffect = false;
        }
    }

    /// <summary>
    /// Alpha grows as fSec/fOrgSec × 0.2, starting at about 0.2. With fOrgSec 0.5 it reaches 0.7
    /// when fSec is 1.75, which is after 1.25 seconds, and is then held at exactly 0.7. If the flag
    /// is cleared first, the sprite goes opaque black.
    /// </summary>
    private IEnumerator DoBackgroundFadeOut(float fSec)
    {
        float fOrgSec = fSec;
        Color col = new Color(0.0f, 0.0f, 0.0f, 1.0f);

        float colValue = 0.2f;

        while (true)
        {
            fSec += Time.deltaTime;

            if (!m_bBackgroundEffect)
                break;
            if (0.0f >= fSec)
            {
                break;
            }
            col.a = fSec / fOrgSec * colValue;
            m_SpFade.color = col;
            if (0.7f <= col.a)
                break;
            yield return new WaitForEndOfFrame();
        }
        if (m_bBackgroundEffect)
        {
            col.a = 0.7f;
            m_SpFade.color = col;
        }
        else
        {
            Color blackcol = new Color(0.0f, 0.0f, 0.0f, 1.0f);
            m_SpFade.color = blackcol;
        }
    }

    /// <summary>
    /// Alpha falls as fSec/fOrgSec × 0.7 toward 0; with fSec 0.5, after 0.25 seconds it is 0.35. A
    /// completed fade ends at alpha 0. A cancelled fade ends dark red if the game is in the KO
    /// state after the story mode finish, and opaque black otherwise.
    /// </summary>
    private IEnumerator DoBackgroundShow(float fSec, Color col)
    {
        float fOrgSec = fSec;

        float colValue = 0.7f;
        while (true)
        {
            fSec -= Time.deltaTime;

            if (!m_bBackgroundEffect)       break;
            if (0.0f >= fSec)               break;

            col.a = fSec / fOrgSec * colValue;
            m_SpFade.color = col;

            yield return new WaitForEndOfFrame();
        }

        if (m_bBackgroundEffect)
        {            
            col.a = 0.0f;
            m_SpFade.color = col;
        }
        else
        {
            if (InGameSystem.Instance.GameState == InGameState.KO && InGameSystem.Instance.InGameRule.StoryModeFinish)
            {
                m_SpFade.color = new Color(0.5f, 0.0f, 0.0f, 1.0f);
            }
            else
            {                
                Color blackcol = new Color(0.0f, 0.0f, 0.0f, 1.0f);
                m_SpFade.color = blackcol;
            }  
        }           
    }

    /// <summary>
    /// Shows the skill speech popup, then fetches label 0 for the player or 1 for the NPC from the
    /// message panel and sets its localized text if a label was returned.
    /// </summary>
    public void PlaySkillSpeech(string strSpeech, InGameUser isUser)
    {
        m_PanelMSG.Play(MSG_Type.SKILL_SPEECH, isUser, 0);
        if ( InGameUser.Player == isUser)
        {
            m_LabelMsgPlayerSkill = m_PanelMSG.GetSkillSpeechText(0);

            if (null != m_LabelMsgPlayerSkill)
                m_LabelMsgPlayerSkill.text = Localization.instance.Get(strSpeech);
        }
        else
        {
            m_LabelMsgNPCSkill = m_PanelMSG.GetSkillSpeechText(1);

            if (null != m_LabelMsgNPCSkill)
                m_LabelMsgNPCSkill.text = Localization.instance.Get(strSpeech);
        }
    }
    public void StopSkillSpeech(InGameUser isUser)
    {
        m_PanelMSG.Stop(MSG_Type.SKILL_SPEECH, isUser);
    }

    /// <summary>
    /// Interrupts the battle BGM and plays the boss alert, loading the clip on demand.
    /// StopNoticeBoss is the call that starts the boss music.
    /// </summary>
    public void PlayNoticeBoss()
    {
        m_PanelMSG.Play(MSG_Type.NOTICE_BOSS, InGameUser.Player, 0);
        AudioManager.Instance.StopAudioClip(m_audioBGM);

        if (null == m_audioBossAlert)
            InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_BossAlert.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_audioBossAlert);
        AudioManager.Instance.PlayAudioClip(m_audioBossAlert);
    }
    /// <summary>
    /// Hides the boss notice and loops the boss BGM, loading it first if needed.
    /// </summary>
    public void StopNoticeBoss()
    {
        m_PanelMSG.Stop(MSG_Type.NOTICE_BOSS, InGameUser.Player);

        if (null == m_audioBossBGM)
            InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("BGM_Boss.ogg", INGAMEAUDIO_TYPE.BGM, out m_audioBossBGM);
        AudioManager.Instance.PlayBGAClip(m_audioBossBGM, true);
    }

    public void PlayNoticeRound()
    {
        m_PanelMSG.Play(MSG_Type.NOTICE_ROUND, InGameUser.Player, 0);
    }
    public void StopNocticeRound()
    {
        m_PanelMSG.Stop(MSG_Type.NOTICE_ROUND, InGameUser.Player);
    }

    public void PlayAtrrIndicate(InGameUser isUser)
    {
        m_PanelMSG.Play(MSG_Type.SKILL_ATTR, isUser, 0);
    }

    public void PlayCriticleFlash()
    {
        InGameSystemEvent.CriticalEffectEvent();
    }

    public void RefreshCoupon(int iCoupon)
    {
        m_LabelCoupon.text = iCoupon.ToString();
    }

    /// <summary>
    /// The round component is set only in infinity PvE mode, so this is meant for that mode alone.
    /// </summary>
    public void SetInfinityBackgroundRound()
    {
        m_InGameInfinityBackgroundRound.SetRound();
    }

    /// <summary>
    /// Infinity PvE skips the intro sound. Both the intro panel's default animation and the
    /// background's IngameStageIntro clip play.
    /// </summary>
    public void PlayIntro()
    {
        if (MuhanDefine.StartGameInfo.GameType != SytaLin.EGAME_TYPE.eGameType_InfinityPvEBattle)
            AudioManager.Instance.PlayAudioClip(m_audioIntro);
        Animation ani = m_PanelIngameIntro.GetComponent<Animation>();
        ani.Play();

        Animation ani2 = m_InGameBackground.GetComponent<Animation>();
        ani2.Play("IngameStageIntro");
    }

    /// <summary>
    /// Object stress mode shows the clear panel and passes the larger of the KO and object counts
    /// as its fourth value. Other modes create the character result popup on the first call only,
    /// so later calls change nothing.
    /// </summary>
    public void BreakDownStressNPCModeClear(int iTakeGold, int iKoCount, int iObjectCount)
    {
        if (MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_BreakDownStressForObject)
        {
            LoadStressClear();

            m_PanelIngameStressClear.SetActive(true);

            UIPanelIngameStressClear clear = m_PanelIngameStressClear.GetComponent<UIPanelIngameStressClear>();
            clear.initialize(iTakeGold, iKoCount, iObjectCount, Mathf.Max(iKoCount, iObjectCount));
        }
        else if (null == m_PanelIngameStressResultCharacter)
        {
            m_PanelIngameStressResultCharacter = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelResultStressCharacter",
                                                                                                  InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,
                                                                                                  new Vector3(0.0f, 0.0f, -200.0f));
            m_PanelIngameStressResultCharacter.SetActive(true);

            UIPanelResultStressCharacter clear = m_PanelIngameStressResultCharacter.GetComponent<UIPanelResultStressCharacter>();
            clear.start_gameresult(iTakeGold, iKoCount);
        }
    }

    /// <summary>
    /// Shows or hides the background holder.
    /// </summary>
    public void SetBackgroundActive(bool bOn) 
    {
        if (bOn)
        {
            m_InGameBackground.SetActive(true);
        }
        else
            m_InGameBackground.SetActive(false);
    }

    /// <summary>
    /// Sets a fixed fade colour and clears the effect flag. A fade coroutine still running will
    /// leave its loop on its next step and write its own end colour over this one.
    /// </summary>
    public void SetBackgroundFadeColor(Color color)
    {
        m_bBackgroundEffect = false;
        m_SpFade.color = color;
    }

    /// <summary>
    /// Fetches the loading panel from the fore root on first use and shows it.
    /// </summary>
    public void StartNetworkLoading()
    {        
        if (null == m_PanelLoading)
        {
            m_PanelLoading = GetLoading();
        }

        if ( null != m_PanelLoading)
            m_PanelLoading.gameObject.SetActive(true);
    }

    /// <summary>
    /// Also creates the fore root if needed, even when the goal is only to hide the loading panel.
    /// </summary>
    public void StopNetworkLoading()
    {
        if (null == m_PanelLoading)
        {
            m_PanelLoading = GetLoading();
        }

        if (null != m_PanelLoading)
            m_PanelLoading.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns both HP frames to their default animation.
    /// </summary>
    public void SetHPBarDefault()
    {
        m_AniNPCHP.Play("IngamePlayerDefault");
        m_AniPlayerHP.Play("IngamePlayerDefault");
    }
	
	/// <summary>
	/// 메인 파넬에 해당하는 멤버들을 초기화 한다. 
	/// </summary>
	/// <param name="path">Path.</param>
	/// <param name="parent">Parent.</param>
	/// <param name="pos">Position.</param>
	public GameObject InstantiateMainPanelMember(string path,Transform parent, Vector3 pos)
	{
		// Loads the prefab from Resources by path and instantiates it. The clone is parented,
		// moved to the local position and given unit scale; a null parent leaves it at the scene
		// root.
		GameObject go_prefab = (GameObject)(Instantiate(Resources.Load(path)));
		go_prefab.transform.parent = parent;
		go_prefab.transform.localPosition = pos;
		go_prefab.transform.localScale = Vector3.one;
		
		return go_prefab;
	}
	
	/// <summary>
	/// Each fore-root getter creates the shared UIRootFore once and reads the requested panel from
	/// its GetUIRootFore component.
	/// </summary>
	private UIPanel GetLoading()
    {
		if ( null == m_ObjUIRootFore)
            m_ObjUIRootFore = InstantiateMainPanelMember("Ingame/UIRootFore",null,Vector3.one);
		
		return m_ObjUIRootFore.GetComponent<GetUIRootFore>().PanelLoading;
    }

    private UIPanelMessageBox GetMsgBox()
    {
        if (null == m_ObjUIRootFore) 
            m_ObjUIRootFore = InstantiateMainPanelMember("Ingame/UIRootFore",null,Vector3.one);
		
		return m_ObjUIRootFore.GetComponent<GetUIRootFore>().PanelMessageBox;
    }

    private UIPanelLoginConfirm GetLoginConfirm()
    {
        if (null == m_ObjUIRootFore)
            m_ObjUIRootFore = InstantiateMainPanelMember("Ingame/UIRootFore", null, Vector3.one);

        return m_ObjUIRootFore.GetComponent<GetUIRootFore>().PanelLoginConfirm;
    }
    
    private UIPanelAD GetUnityAD()
    {
        if (null == m_ObjUIRootFore)
        {
            // The in-game flag on UIPanelAD is set only when this getter is the one that creates
            // the fore root, before the prefab is instantiated.
            UIPanelAD.bIsIngame = true;
            m_ObjUIRootFore = InstantiateMainPanelMember("Ingame/UIRootFore", null, Vector3.one);
        }

        return m_ObjUIRootFore.GetComponent<GetUIRootFore>().PanelAD;
    }

    
    private UIPanelMissionReward GetMissionReward()
    {
        if (null == m_ObjUIRootFore)
        {
            m_ObjUIRootFore = InstantiateMainPanelMember("Ingame/UIRootFore", null, Vector3.one);
        }

        return m_ObjUIRootFore.GetComponent<GetUIRootFore>().GetMissionReward();
    }

    private UIPanelStageClearMsgBox GetStageClearMsgBox()
    {
        if (null == m_ObjUIRootFore)
        {
            m_ObjUIRootFore = InstantiateMainPanelMember("Ingame/UIRootFore", null, Vector3.one);
        }

        return m_ObjUIRootFore.GetComponent<GetUIRootFore>().GetStageClearMsgBox();
    }

    /// <summary>
    /// Creates the infinity PvE system object on first use and returns its
    /// UIInfinityPVEBattleSystem component.
    /// </summary>
    private UIInfinityPVEBattleSystem GetUIInfinityPVEBattleSystem()
    {
        if (null == m_ObjUIInfinityPVESystem )
        {
            m_ObjUIInfinityPVESystem = InstantiateMainPanelMember( "Ingame/UIInfinityPVESystem", null, Vector3.one );
        }

        return m_ObjUIInfinityPVESystem.GetComponent<UIInfinityPVEBattleSystem>();
    }

    /// <summary>
    /// These cool-time arrays are stored on the main panel; these properties only forward reads and
    /// writes to it.
    /// </summary>
    public float[] SkillNPCCoolTime
    {
        set { m_PanelInGame.SkillNPCCoolTime = value; }
        get { return m_PanelInGame.SkillNPCCoolTime; }
    }

    public float[] SkillPlayerCoolTime
    {
        set { m_PanelInGame.SkillPlayerCoolTime = value; }
        get { return m_PanelInGame.SkillPlayerCoolTime; }
    }
    
    public float[] SkillNPCCurrentCoolTime
    {
        set { m_PanelInGame.SkillNPCCurrentCoolTime = value; }
        get { return m_PanelInGame.SkillNPCCurrentCoolTime; }
    }

    public float[] SkillPlayerCurrentCoolTime
    {
        set { m_PanelInGame.SkillPlayerCurrentCoolTime = value; }
        get { return m_PanelInGame.SkillPlayerCurrentCoolTime; }
    }

    /// <summary>
    /// True once the PvP timer has forced a KO in the current round.
    /// </summary>
    public bool isPvPBattleTimeOutCheck
    {
        get { return m_bPvPBattleTimeOutCheck; }
    }

    /// <summary>
    /// Loads the result BGM on first access, the same way Result and ResultBuilding do.
    /// </summary>
    public AudioClip ResultBGM
    {
        get 
        {
            if (null == m_audioBGMResult)
                InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("BGM_Result.ogg", INGAMEAUDIO_TYPE.BGM, out m_audioBGMResult);
            return m_audioBGMResult;
        }
    }

    /// <summary>
    /// The first access fetches the panel from the fore root; later accesses return the cached
    /// reference.
    /// </summary>
    public UIPanelMissionReward GetPanelMissionReward
    {
        get
        {
            if (null == m_PanelMissionReward)
            {
                m_PanelMissionReward = GetMissionReward();
            }

            return m_PanelMissionReward;
        }
    }

    public UIPanelStageClearMsgBox GetPanelStageClearMsgBox
    {
        get
        {
            if (null == m_PanelStageClearMsgBox)
            {
                m_PanelStageClearMsgBox = GetStageClearMsgBox();
            }

            return m_PanelStageClearMsgBox;
        }
    }

    public UIPanel GetPanelLoading
    {
        get
        {
            if (null == m_PanelLoading)
                m_PanelLoading = GetLoading();
            return m_PanelLoading;
        }
    }

    public UIPanelMessageBox GetMessageBox
    {
        get
        {
            if (null == m_PanelMessageBox)
                m_PanelMessageBox = GetMsgBox();
            return m_PanelMessageBox;
        }
    }

    public UIPanelLoginConfirm GetLoginConfirmBox
    {
        get
        {
            if (null == m_PanelLoginConfirm)
                m_PanelLoginConfirm = GetLoginConfirm();
            return m_PanelLoginConfirm;

        }
    }
    
    /// <summary>
    /// Creating the fore root through this getter also sets UIPanelAD's in-game flag.
    /// </summary>
    public UIPanelAD GetAD
    {
        get
        {
            if (null == m_PanelAD)
                m_PanelAD = GetUnityAD();
            return m_PanelAD;
        }
    }

    /// <summary>
    /// Created on first access, for example by SetInfinityPvEModeUIActive or by the
    /// m_clientModified checks in the infinity result methods.
    /// </summary>
    public UIInfinityPVEBattleSystem GetInfinityPVEBattleSystem
    {
        get
        {
            if (null == m_UIInfinityPVEBattleSystem)
            {
                m_UIInfinityPVEBattleSystem = GetUIInfinityPVEBattleSystem();
            }

            return m_UIInfinityPVEBattleSystem;
        }
    }

	
	/// <summary>
	/// Result and stage loaders reach this anchor through InGameSystem's m_InGameUI reference
	/// instead of the field directly.
	/// </summary>
	public MonoBehaviourObject GetMainUIRootAnchor{
		
		get{return m_objMainUIRootAnchor;}
	}
}
