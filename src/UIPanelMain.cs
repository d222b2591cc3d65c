/*
 * Runs the lobby main screen. It wires the lobby buttons to handlers and refreshes badges, mode
 * lock overlays and purchase widgets from the shared login state in iLogin.Inst. It also shows up
 * to three team characters as 3D models, which can be spun by dragging or tapped to open their
 * info. The many sub-panels it holds are created lazily by Create methods: each instantiates a
 * prefab under one of GameMain's camera anchors, stores the component, records the panel in the
 * first empty slot of GameMain's m_panels and attaches its UIPanelAnimPlayer to the matching
 * UIPanelAnimScene. initialize_panel must fill the team-list scene names before those Create
 * methods run. Update polls InputHelper each frame and keeps the mission, VIP and Google Play
 * buttons in step with shared state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MuhanDefine;
using SytaLin;

/// <summary>
/// Derives from UIPopupPanel and overrides its EnterPanel, ExitPanel, ReponseMessageBox,
/// DidEndedAppearAnim and DidEndedExitAnim hooks; the base class supplies OnAwake and the
/// m_popuppanelEntered flag set here.
/// </summary>
public class UIPanelMain : UIPopupPanel {
	public static string _NationName = string.Empty;
	public static string _NationTime = string.Empty;

	/// <summary>
	/// Lobby menu buttons bound in Awake; most of their handlers play a sound and send
	/// onAnimActivityTriggerEvent back to the clicked object.
	/// </summary>
	public GameObject m_BtnTeam;
	public GameObject m_BtnFriend;
	public GameObject m_BtnShop;
	public GameObject m_BtnMission;
	public GameObject m_BtnOption;

	public GameObject m_BtnEquip;
	public GameObject m_BtnQuest;
	public GameObject m_Btn3vs3;
	/// <summary>
	/// Each mode button has an Off twin, a lock overlay that SetOtherGameMode shows while the
	/// required stage is not cleared; the mode click handlers return early while it is active, and
	/// UpdateModeOpenComment shows an unlock hint when it is touched.
	/// </summary>
	public GameObject m_Btn3vs3Off;
	public GameObject m_BtnDeathMatch;
	public GameObject m_BtnDeathMatchOff;
	public GameObject m_BtnArena;
	public GameObject m_BtnArenaOff;
	/// <summary>
	/// Google Play Games buttons: OnEnable, loginGpgComplete and Update keep the login button and
	/// the achievement/leaderboard pair opposite to each other.
	/// </summary>
	public GameObject m_BtnGpgLogin;
	public GameObject m_BtnAchievement;
	public GameObject m_BtnLeaderboard;
	public GameObject m_BtnGameCenter;
	public GameObject m_BtnFacebook;
	public GameObject m_objFBLoginReward;
    private GameObject m_ObjCheckLogin;
	public GameObject m_BtnUserGacha9;
	public GameObject m_objStressTapa;
	public GameObject m_BtnStartStory;
	public GameObject m_BtnVIP;
	public GameObject m_VIPRewardNotify;
	/*** 셀프 드래그를 위해 인스펙터에서 추가 ***/
	public UISprite[] m_collider_maindrag;
	/// <summary>
	/// m_maincharacter and m_mainCharInfo are indexed 0 to 2 in step with iLogin.Inst.ArrJoinChars
	/// and m_collider_maindrag; slot ii holds the model root and info widget for the character in
	/// join slot ii.
	/// </summary>
	public GameObject[] m_maincharacter;
	public UICharacterInfo[] m_mainCharInfo;
	public GameObject[] m_objShadow;
	public GameObject m_objHeadhunting;

	/// <summary>
	/// Red-dot badges; EnterPanel sets them from GameMain's notify collections, and
	/// UpdateMissionStatus keeps the mission badge and its count label current every frame.
	/// </summary>
	public GameObject m_notifyTeam;
	public GameObject m_notifyFriend;
	public GameObject m_notifyFriendEvent;
	public GameObject m_notifyMission;
	public GameObject m_notifyEquipItem;
	
	public UILabel m_strNotifyMission;
	public UILabel m_strVIPLevel;
	public UILabel m_strNationTime;

	/// <summary>
	/// Shown only while iLogin.Inst.IsPurchased is false; OnEnable sets it.
	/// </summary>
	public GameObject m_adFree;

	/// <summary>
	/// Template that CreateBuffGridContents hides and then clones once per buff entry into
	/// m_GridBuff.
	/// </summary>
	public GameObject m_objBuffContents;
	public UIGrid m_GridBuff;

	public GameObject m_BtnWebEventNotic;

	/*** 정액제 구입 관련 ***/
	public GameObject m_monthProduct;
	/// <summary>
	/// Index 0 shows when no ProductType 1 special shop item is purchased, and index 1 shows when
	/// one is; SetPurchaseProductEvent switches them.
	/// </summary>
	public GameObject[] m_monthProductEnable;
	public UILabel m_strMonthProductRemainTime;
	public UILabel m_strMonthProductRemainTime2;
	public GameObject m_BtnStartPack;
	/*** 상단 월정액 제한횟수 관련 ***/
	public GameObject m_monthTimesLimit;
	public UILabel m_strMonthTimesLimit;

	public UILabel m_strQuestTitle;
	public GameObject m_ObjCompleteQuest;

	/// <summary>
	/// Four invite-count tiers, one per band of ten invites from 0 to 39; OnEnable shows at most
	/// one of them.
	/// </summary>
	public GameObject[] m_inviteState;
	/// <summary>
	/// Template only; onClickWebEventNotic instantiates a new copy on every click.
	/// </summary>
	public WebViewObject m_webviewObject;

	/// <summary>
	/// Sub-panels owned by this lobby screen. Each stays null until its Create method instantiates
	/// the prefab. Unity compares destroyed objects equal to null, so a destroyed panel is created
	/// again on the next Create call.
	/// </summary>
	private UIPanelMission m_panelMission;
	private UIPanelCharacterBook m_panelDic;
	private UIPanelFriend m_panelFriend;
	private UIPanelMailBox m_panelMailBox;
	private UIPanelDailyCheck m_panelDailyCheck;
	private UIPanelUserGradeInfo m_panelUserGradeInfo;
	private UIPanelTop50 m_panelTop50;
	private UIPanelWayToStronger m_panelWayToStronger;
	private UIPanelClearGradeInfo m_panelClearGradeInfo;
	private UIPanelLatto m_panelLatto;
	private UIPanelHeart m_panelHeart;
	private UIPanelFBInvite m_panelFBInvite;
	private UIPanelOption m_panelOption;
	private UIPanelStress m_panelStress;
	private UIPanelGacha9 m_panelGacha9;
	private UIPanelGachaSelect m_panelGachaSelect;
	private UIPanelQuit m_panelQuit;
	private UIPanelFriendCharacterInfo m_panelFriendCharacterInfo;
	private UIPanelMainFriend m_panelMainFriend;
	private UIPanelChatCharacterInfo m_panelChatCharacterInfo;
	private UIPanelChatFriendInfo m_panelChatFriendInfo;
	private UIPanelChat m_panelChat;
	private UIPanelLegendEquipConfirm m_panelLegendEquipConfirm;
	private UIPanelCharacterEnchant m_panelCharacterEnchant;
	private UIPanelCharacterOverEnchant m_panelCharacterOverEnchant;
	private UIPanelCharacterLevelUp m_panelCharacterLvUp;
	private UIPanelCharacterMix m_panelCharacterMix;
	private UIPanelCharacterSkill m_panelCharacterSkill;
	private UIPanelTeam m_panelTeam;
	private UIPanelCharacterInfo m_panelCharacterInfo;
	private UIPanelMissionReward m_panelMissionReward;
	private UIPanelTutorialHelp m_panelHelpSkill;
	private UIPanelTutorialHelp m_panelHelpPromotion;
	private UIPanelTutorialHelp m_panelHelpAwaken;
	private UIPanelBuyCash m_panelBuyCash;
	private UIPanelBuyGold m_panelBuyGold;
	private UIPanelInventoryMain m_panelInventoryMain;
	private UIPanelInventoryPopupSellAll m_panelInventoryPopupSellAll;
	private UIPanelInventoryPopupDevide m_panelInventoryPopupDevide;
	private UIPanelInventoryPopupMaterialSell m_panelInventoryPopupMaterialSell;
	private UIPanelInventoryPopupResult m_panelInventoryPopupResult;
	private UIPanelInventoryCombineProcess m_panelInventoryCombineProcess;
	private UIPanelShop m_panelShop;
	private UIPanelShopEvent m_panelShopEvent;
	private UIPanelPointShop m_panelPointShop;
	private UIPanelShopConfirm m_panelShopConfirm;
	private UIPanelShopEventConfirm m_panelShopEventConfirm;
	private UIPanelPointShopConfirm m_panelPointShopConfirm;
	/// <summary>
	/// Same UIPanelShopConfirm component type as m_panelShopConfirm, but it comes from a separate
	/// prefab and is registered under its own scene name.
	/// </summary>
	private UIPanelShopConfirm m_panelShopConfirmFriend;
	private UIPanelShopNormalResult m_panelShopNormalResult;
	private UIPanelShopCharacterProcess m_panelShopCharacterProcess;
	private UIPanelTutorialCharacterProcess m_panelTutorialCharacterProcess;
	private UIPanelSuperMixProcess m_panelCharacterSuperMixProcess;
	private UIPanelGachaProcess m_panelGachaProcess;
	private UIPanelGachaEquipmentProcess m_panelGachaEquipmentProcess;
	private UIPanelShopEquipmentProcess m_panelShopEquipProcess;
	private UIPanelAwakeProcess m_panelAwakeProcess;
	private UIPanelShopEquipmentResult m_panelShopEquipResult;
	private UIPanelShopGemResult m_panelShopGemResult;
	private UIPanelLegendEquip m_panelLegendEquip;
	/// <summary>
	/// Holds the UIPanelAwake from the PanelAwake prefab (scene 12Awake). It is a different panel
	/// from m_panelCharacterOverEnchant.
	/// </summary>
	private UIPanelAwake m_panelOverEnchant;
	private UIPanelShopPresentResult m_panelShopPresentResult;
	private UIPanelCharacterEnchantResult m_panelEnchantResult;
	private UIPanelCharacterLevelUpResult m_panelLevelUpResult;
	private UIPanelCharacterMixResultFailed m_panelMixResultFailed;
	private UIPanelCharacterMixResult m_panelMixResult;
	/// <summary>
	/// Second instance of the character mix result prefab, registered under the shop character
	/// result scene, so the shop and mix results each get their own object.
	/// </summary>
	private UIPanelCharacterMixResult m_panelShopCharacterResult;
	private UIPanelCharacterEquipMsgBox m_panelCharacterEquipMsgBox;
	private UIPanelDropItemInfo m_panelDropItemInfo;
	private UIPanelSPDropItemInfo m_panelSPDropItemInfo;
	private UIPanelUserProfile m_panelUserProfile;
	private UIPanelQuest m_panelQuest;
	private UIPanelLoginConfirm m_panelLoginConfirm;
	private UIPanelAD m_panelUnityAds;
	private UIPanelRank m_panelRank;
	private UIPanelRankTeam m_panelRankTeam;
	private UIPanelRankRewardList m_panelRankRewardList;
	private UIPanelCharacterStanceResult m_panelStanceResult;
	private UIPanelRankMuhan m_panelRankMuhan;
	private UIPanelMsgBoxMuhan m_panelMsgBoxMuhan;
	private UIPanelPowerupConfirm m_panelEnchantConfirm;
	private UIPanelTower m_panelTower;
	private UIPanelMainTeam m_panelMainTeam;
	private UIPanelDicReward m_panelDicReward;
	/// <summary>
	/// Kept as a plain UIPanel; GetPanelTeamList fetches the UIPanelTeamList component from it on
	/// every call.
	/// </summary>
	private UIPanel m_panelTeamList;
	private UIPanelVSSearch m_panelVSSearch;
	private UIPanelVSTeam m_panelVSTeam;
	private UIPanelVS m_panelVS;
	private UIPanelMainAct m_panelAct;
	private UIPanelMainStage m_panelStageSelect;
	private UIPanelRankRecord m_panelRankRecord;
	private UIPanelVSMatch m_panelVSMatch;
	private UIPanelLegendCharacter m_panelLegendCharacter;
	private UIPanelLegendCharacterConfirm m_panelLegendCharacterConfirm;
	private UIPanelPopupCharSellConfirm m_panelCharSellConfirm;
	private UIPanelInventorySkillBookSell m_panelSkillStoneSellConfirm;
	private UIPanelCharSkillUpgradeConfirm m_panelSkillUpgradeConfirm;
	private UIPanelServerSelect m_panelServerSelect;
	private UIPanelVIPToday m_panelVIPToday;
	private UIPanelVIPRewardInfo m_panelVIPRewardInfo;
	private UIPanelSkillBookList m_panelSkillBookList;
	private UIPanelNick m_panelNickname;
	private UIPanelStressCharacter m_panelStressCharacter;
	private UIPanelStressText m_panelStressText;

	/// <summary>
	/// Animator object of the character being spun. It is set when a held touch first hits a slot
	/// collider and cleared when the touch ends.
	/// </summary>
	private GameObject m_dragcharacter;
	/// <summary>
	/// Touch position on the previous frame of a drag; its x difference from the current touch is
	/// that frame's rotation step.
	/// </summary>
	private Vector3 m_mouseposition;

	/// <summary>
	/// Touch start and latest held positions; onClickDragChar compares them to tell a tap from a
	/// drag.
	/// </summary>
	private Vector3 m_toucnbegin = Vector3.zero;
	private Vector3 m_touchpos = Vector3.zero;

	/// <summary>
	/// True until the first DidEndedAppearAnim, so only the first appearance passes true to
	/// CheckDidEndedAppearAnim.
	/// </summary>
	private bool m_isPopupProcess = true;
	/// <summary>
	/// Zero means no unlock hint is open. UpdateModeOpenComment raises it above zero when it opens
	/// one and returns it to zero on release.
	/// </summary>
	private float m_touchtimer;
	/// <summary>
	/// Set by any Google Play button click. Update reverts the buttons to the login state on a
	/// frame where this is set and the manager is not authenticated.
	/// </summary>
	private bool m_bIsGpgAuthenticating;
	private GameObject m_ObjFriend;
	/// <summary>
	/// Scene names whose panels also get the shared team list attached as their second intro
	/// behaviour; initialize_panel fills this list.
	/// </summary>
	private List<string> m_arrTeamList = new List<string>();
	
	// Use this for initialization
	void Awake()
	{
		// OnAwake from UIPopupPanel runs before any listener is registered.
		OnAwake();

		Define.Instance.AddClickEventListener(m_BtnTeam, onClickTeamComposition);
		Define.Instance.AddClickEventListener(m_BtnFriend, onClickFriends);
		Define.Instance.AddClickEventListener(m_BtnShop, onClickStore);
		Define.Instance.AddClickEventListener(m_BtnMission, onClickMission);
		Define.Instance.AddClickEventListener(m_BtnOption, onClickEnvironment);
		Define.Instance.AddClickEventListener(m_BtnStartStory, onClickPlayStoryMode);
		Define.Instance.AddClickEventListener(m_BtnWebEventNotic, onClickWebEventNotic);
		Define.Instance.AddClickEventListener(m_BtnUserGacha9, onClickUserGacha9);
		Define.Instance.AddClickEventListener(m_BtnEquip, onClickEquip);
		Define.Instance.AddClickEventListener(m_BtnQuest, onClickQuest);

		// All three drag sprites share one handler, which finds the slot by comparing the clicked
		// object with each array entry; the array needs at least three entries.
		Define.Instance.AddClickEventListener(m_collider_maindrag[0].gameObject, onClickDragChar);
		Define.Instance.AddClickEventListener(m_collider_maindrag[1].gameObject, onClickDragChar);
		Define.Instance.AddClickEventListener(m_collider_maindrag[2].gameObject, onClickDragChar);

		Define.Instance.AddClickEventListener(m_BtnGpgLogin, onClickGpgLogin);
		Define.Instance.AddClickEventListener(m_BtnAchievement, onClickAchievement);
		Define.Instance.AddClickEventListener(m_BtnLeaderboard, onClickLeaderboard);
		
		Define.Instance.AddClickEventListener(m_BtnFacebook, onClickFacebook);
		Define.Instance.AddClickEventListener(m_BtnVIP, onClickVIPToday);
		Define.Instance.AddClickEventListener(m_Btn3vs3, onClick3vs3Match);
		Define.Instance.AddClickEventListener(m_BtnArena, onClick5vs5Math);
		Define.Instance.AddClickEventListener(m_BtnDeathMatch, onClickDeathMatch);
		// The monthly product widget and its times-limit counter are clickable objects too, each
		// with its own handler.
		Define.Instance.AddClickEventListener(m_monthProduct, onClickMonthPurchaseEvent);
		Define.Instance.AddClickEventListener(m_monthTimesLimit, onClickMonthTimesLimit);
		Define.Instance.AddClickEventListener(m_BtnStartPack, onClickStartPack);
	}

	void OnEnable()
	{
		// Clearing the timer makes UpdateModeOpenComment treat the next press as a fresh touch.
		m_touchtimer = 0f;
		GameMain.GetGameMain().setDefaultViewType();
		// The panel's own collider stays off while the lobby is shown; onEventAnimation also turns
		// it off.
		this.gameObject.collider.enabled = false;
		GameMain.GetGameMain().m_panelTop.EnableNickName(true);
		// Models of occupied slots are hidden here, and setCharacter3D, started from EnterPanel,
		// turns them back on as it loads each one. ArrJoinChars and m_maincharacter must both hold
		// at least three entries.
		for(int ii = 0; ii < 3; ++ii) {
			if(iLogin.Inst.ArrJoinChars[ii].CharID > 0) {
				m_maincharacter[ii].SetActive(false);
			}
		}

		// Lock overlays are recomputed on every enable, so a stage cleared since the last visit
		// unlocks its mode.
		SetOtherGameMode();
		// The static count is rebuilt from zero on every enable. Only missions with ProgressType 2
		// are counted, and unlock missions are left out. UpdateMissionStatus reads it every frame.
		GameMain._nCompletedMissionCount = 0;

		// 미션 완료 갯수 세기
		foreach (iMission mission in iLogin.Inst.ArrMissionInfo)
		{
			if (mission.ProgressType == 2 && mission.MissionType != 4) // 4 = 잠금해제
			{
				GameMain._nCompletedMissionCount++;
			}
		}
		
		m_adFree.SetActive(!iLogin.Inst.IsPurchased);

		// bisEvent stays false in this method, so the invite tiers below depend on the count
		// alone.
		bool bisEvent = false;

        // The handler is added on every enable and removed in OnDisable, so it is attached once
        // while the panel is active.
        GPGManager.Instance.loginComplete += loginGpgComplete;
		// Initial button state follows the current authentication; loginGpgComplete and Update
		// change it later.
		if (GPGManager.Instance.Authenticated)
		{
			m_BtnGpgLogin.SetActive(false);
			m_BtnAchievement.SetActive(true);
			m_BtnLeaderboard.SetActive(true);
		}
		else
		{
			m_BtnGpgLogin.SetActive(true);
			m_BtnAchievement.SetActive(false);
			m_BtnLeaderboard.SetActive(false);
		}

		// The Game Center button is always hidden here. Facebook and Option never show together:
		// Option shows only when the platform type equals ePlatformType_Num, and Facebook shows in
		// every other case.
		m_BtnGameCenter.SetActive(false);
		m_BtnFacebook.SetActive(iLogin.Inst.ePlatformType != SytaLin.EPLATFORM_TYPE.ePlatformType_Num);
		m_BtnOption.SetActive(iLogin.Inst.ePlatformType == SytaLin.EPLATFORM_TYPE.ePlatformType_Num);

		SetNationTimeTest();
		m_objHeadhunting.SetActive(iLogin.Inst.IsHeadhuntingEnable);

		// The web event button needs both the notice flag and at least one URL, because
		// onClickWebEventNotic opens entry 0.
		m_BtnWebEventNotic.SetActive(iLogin.Inst.IsWebEventNotice && iLogin.Inst.ArrWebEventURL.Count > 0);

		SetQuestInfo();

		// Tier example: 25 invites satisfies 25 >= 20 and 25 < 30, so only m_inviteState[2] shows.
		// A count of 40 or more, or a negative count, shows none.
		int cntInvite = iLogin.Inst.InviteCnt;
		m_inviteState[0].SetActive(!bisEvent && cntInvite >= 0 && cntInvite < 10);
		m_inviteState[1].SetActive(!bisEvent && cntInvite >= 10 && cntInvite < 20);
		m_inviteState[2].SetActive(!bisEvent && cntInvite >= 20 && cntInvite < 30);
		m_inviteState[3].SetActive(!bisEvent && cntInvite >= 30 && cntInvite < 40);
	}

	void OnDisable()
	{
		// The null check lets this run when GameMain no longer exists.
		if(GameMain.GetGameMain() != null) {
			GameMain.GetGameMain().m_panelTop.EnableNickName(false);
		}
        GPGManager.Instance.loginComplete -= loginGpgComplete;
	}

	/// <summary>
	/// Returns the remaining whole days of the first period product whose ID matches, by integer
	/// division of its remaining seconds by 86400 seconds per day. For example, 200000 seconds
	/// gives 2, anything under 86400 gives 0, and an ID that is not found also gives 0.
	/// </summary>
	public static int GetPeriodProductTime(int productID)
	{
		int day = 0;
		foreach (CPeriodProductInfo info in iLogin.Inst.ArrPeriodProductInfo)
		{
			if (info.i32ProductID == productID)
			{
				day = info.i32RemainExpireTime / 86400;
				break;
			}
		}
		
		return day;
	}
	
	/// <summary>
	/// Updates the monthly product widgets. The loop has no break, so when several ProductType 1
	/// items are purchased, the expiry of the last one in the special shop list is shown.
	/// </summary>
	public void SetPurchaseProductEvent()
	{
		bool isPurchased = false;
		int expireDay = 0;
		for (int i = 0; i < StaticData.Instance.GetSpecialShop.Count; ++i)
		{
			iShopItem item = StaticData.Instance.GetSpecialShop[i];
			if (item.ProductType == 1 && item.isPurchased)
			{
				isPurchased = true;
				expireDay = GetPeriodProductTime(item.ID);
			}
		}

		// m_monthProduct follows GameMain._PurchasedStartPack. The start pack button shows exactly
		// when the product is hidden, because activeSelf is read right after this SetActive.
		m_monthProduct.SetActive(GameMain._PurchasedStartPack); 
		m_monthProductEnable[0].SetActive(!isPurchased);
		m_monthProductEnable[1].SetActive(isPurchased);
		m_strMonthTimesLimit.text = iLogin.Inst.i32MonthlyShopCnt.ToString();
		// The day count fills the DayEvent localization entry, and the same text goes to both
		// remaining-time labels.
		string strValue = Localization.instance.Get("DayEvent", expireDay);
		m_strMonthProductRemainTime2.text = m_strMonthProductRemainTime.text = strValue;
		m_BtnStartPack.SetActive(!m_monthProduct.activeSelf);
	}
	
	/// <summary>
	/// With isTest fixed to false, the method returns DateTime.Now, the device's local time,
	/// unchanged.
	/// </summary>
	public static DateTime GetNationTime()
	{
		bool isTest = false;
		DateTime date = DateTime.Now;

		if(isTest) {
			string[] NationName = { "Korea", "Canada", "Australia", "New Zealand", "Malaysia", "Finland" };
			int[] NationTime = { 0, -17, 2, 4, -1, -7 };

			int nationNo = PlayerPrefs.GetInt("NationNo", 100);
			if (nationNo == 100)
			{
				nationNo = UnityEngine.Random.Range(0, NationName.Length);
				PlayerPrefs.SetInt("NationNo", nationNo);
			}
			if (nationNo > 0)
			{
				date = date.AddHours(NationTime[nationNo]);
			}
		}

		return date;
	}

	/// <summary>
	/// Only hides the nation time label.
	/// </summary>
	void SetNationTimeTest()
	{
		m_strNationTime.gameObject.SetActive(false);
	}

	/// <summary>
	/// Each isClearStage result is compared with zero. Zero shows that mode's lock overlay, and any
	/// other value hides it.
	/// </summary>
	private void SetOtherGameMode()
	{
		int cntDifficult_3vs3 = iLogin.Inst.isClearStage(1010, 8);
		int cntDifficult_DeathMatch = iLogin.Inst.isClearStage(1020, 2);
		int cntDifficult_Arena = iLogin.Inst.isClearStage(1020, 9);

		m_Btn3vs3Off.SetActive(cntDifficult_3vs3 == 0);
		m_BtnDeathMatchOff.SetActive(cntDifficult_DeathMatch == 0);
		m_BtnArenaOff.SetActive(cntDifficult_Arena == 0);
	}

	/// <summary>
	/// Must run before any Create method for a scene listed here, because SetMainPanelMember checks
	/// this list at creation time. Calling it again appends duplicates, which do not change the
	/// lookup.
	/// </summary>
	public void initialize_panel()
	{
		m_arrTeamList.Add("11CharacterOverEnchant");
		m_arrTeamList.Add("11CharacterEnchant");
		m_arrTeamList.Add("11CharacterLevelUp");
		m_arrTeamList.Add("11CharacterMix");
		m_arrTeamList.Add("11CharacterSkill");
		m_arrTeamList.Add("11Team");
		m_arrTeamList.Add("4VSTeam");
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame while the panel is enabled. The four helpers are independent, each
		// reading shared input or login state.
		update_spin_character();
		UpdateMissionStatus();
		UpdateVIPTime();
		UpdateModeOpenComment();

		// Any Google Play click sets the flag. On a frame where it is set and authentication is
		// absent, the buttons return to the login-only state, and clearing the flag makes this
		// happen once per click.
		if (!GPGManager.Instance.Authenticated && m_bIsGpgAuthenticating)
        {
			m_BtnAchievement.SetActive(false);
			m_BtnLeaderboard.SetActive(false);
			m_BtnGpgLogin.SetActive(true);
			m_bIsGpgAuthenticating = false;
        }
	}

	/// <summary>
	/// Drives the VIP daily reward hint. While the reward is unclaimed, the first frame shows the
	/// notifier and fills the level label. Later frames restart the parent's legacy Animation
	/// whenever it stops, so it repeats. Once claimed, the animation is stopped and the notifier
	/// hidden, but only if it was showing.
	/// </summary>
	void UpdateVIPTime()
	{
		if (iLogin.Inst.vipInfo.bIsDailyReward == false)
		{
			if (!m_VIPRewardNotify.activeSelf)
			{
				m_strVIPLevel.text = iLogin.Inst.vipInfo.u8VIPLvl.ToString();
				m_VIPRewardNotify.SetActive(true);
			}
			else
			{
				if (!m_VIPRewardNotify.transform.parent.animation.isPlaying)
					m_VIPRewardNotify.transform.parent.animation.Play();
			}
		}
		else
		{
			if (m_VIPRewardNotify.activeSelf)
			{
				// Stopping the animation before hiding leaves nothing running on the parent while
				// the notifier is off.
				m_VIPRewardNotify.transform.parent.animation.Stop();
				m_VIPRewardNotify.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows a short unlock hint when a locked mode is touched. It does nothing while more than one
	/// entry is in UIPanelAnimScene._PanelsLayer.
	/// </summary>
	void UpdateModeOpenComment()
	{
		if (UIPanelAnimScene._PanelsLayer.Count > 1)
			return;

		// A new hint is looked for only while a press is held and no hint is open (timer zero).
		// Otherwise the timer advances, and a release hides the popup and resets the timer.
		if (InputHelper.IsPress && m_touchtimer == 0f)
		{
			GameObject[] goTarget = { m_Btn3vs3Off, m_BtnDeathMatchOff, m_BtnArenaOff };
			string[] goTargetName = { "3vs3Unlock", "DeathMatchUnlock", "ArenaUnlock" };
			RaycastHit hitInfo;
			// The ray comes from the foreground UI camera. It is tested against each overlay's
			// parent collider up to 100000 units, only for active overlays, and the first hit
			// wins.
			Ray ray = GameMain.GetGameMain().m_uicamerafore.ScreenPointToRay(InputHelper.TouchPos);
			for(int i=0; i<3; ++i)
			{
				if (goTarget[i].activeSelf && goTarget[i].transform.parent.collider.Raycast(ray, out hitInfo, 100000.0F))
				{
					// The popup is placed 0.7 units left of the overlay and shows the localized
					// text for that mode's unlock key.
					GameMain.GetGameMain().show_info_popupwindow(GameMain.iPopupInfoType.OptionInfo, goTarget[i].transform.position + new Vector3(-0.7f, 0f, 0f),
						string.Empty, Localization.instance.Get(goTargetName[i]), string.Empty, 0);
					// Any nonzero value blocks new hints until release; smoothDeltaTime is added
					// to this start value each frame.
					m_touchtimer = 0.02f;
					break;
				}
			}
		}
		else
		{
			// This branch also runs with no press and a zero timer; there it hides the popup and
			// resets the timer again each frame.
			m_touchtimer += Time.smoothDeltaTime;
			if (InputHelper.IsPress == false)
			{
				GameMain.GetGameMain().hide_info_popupwindow();
				m_touchtimer = 0f;
			}
		}
	}

	/// <summary>
	/// Shows the mission badge with GameMain._nCompletedMissionCount whenever the count is above
	/// zero and hides it at zero. For example, a count of 3 shows the badge labelled 3.
	/// </summary>
	void UpdateMissionStatus()
	{
		if (gameObject.activeSelf)
		{
			if (GameMain._nCompletedMissionCount > 0)
			{
				if (m_notifyMission.activeSelf == false)
				{
					m_notifyMission.SetActive(true);
					m_strNotifyMission.text = Convert.ToString(GameMain._nCompletedMissionCount);
				}
				else
				{
					m_strNotifyMission.text = Convert.ToString(GameMain._nCompletedMissionCount);
				}
			}
			else
			{
				m_notifyMission.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Spins a team character around its vertical axis with a horizontal drag.
	/// </summary>
	void update_spin_character()
	{
		// When IsPressed is true the start point is stored. While IsPress holds, the code picks a
		// character or spins it. With no press, the drag target is cleared.
		if (InputHelper.IsPressed)
		{
			m_toucnbegin = InputHelper.TouchPos;
		}
		else if (InputHelper.IsPress)
		{
			m_touchpos = InputHelper.TouchPos;

			// Picking happens only while nothing is held. A ray from the 2D UI camera is tested
			// against each slot's drag collider, skipping empty slots and missing models, and the
			// first hit's Animator object becomes the drag target.
			if (m_dragcharacter == null)
			{
				m_mouseposition = InputHelper.TouchPos;

				RaycastHit hitInfo;
				Ray ray = GameMain.GetGameMain().m_uicamera2d.ScreenPointToRay(InputHelper.TouchPos);

				for (int ii = 0; ii < 3; ++ii)
				{
					if (iLogin.Inst.ArrJoinChars[ii].CharID > 0 && m_maincharacter[ii] != null && m_collider_maindrag[ii].collider.Raycast(ray, out hitInfo, 100000.0F))
					{
						Animator anim = m_maincharacter[ii].GetComponentInChildren<Animator>() as Animator;
						if (anim != null)
						{
							m_dragcharacter = anim.gameObject;
						}
						
						// The loop stops at the first hit even when no Animator was found; the
						// target then stays null and the next frame tries again.
						break;
					}
				}
			}
			else
			{
				// The rotation step in degrees is the previous x minus the current x. Moving from
				// x 300 to 290 gives 10, turning the model 10 degrees about its local Y axis.
				// Moving right gives a negative angle.
				Vector3 gap = m_mouseposition - InputHelper.TouchPos;
				if (gap.x != 0f)
				{
					// The step is multiplied on the left of the current local rotation, so the
					// steps add up over the drag.
					m_dragcharacter.gameObject.transform.localRotation = Quaternion.Euler(0, gap.x * 1, 0) * m_dragcharacter.gameObject.transform.localRotation;
				}

				// Storing the current position makes each frame rotate only by its own movement,
				// not by the total since the drag began.
				m_mouseposition = InputHelper.TouchPos;
			}
		}
		else
		{
			m_dragcharacter = null;
		}
	}

	/// <summary>
	/// These plain getters return the stored field, which is null until the matching Create method
	/// has run. GetPanelShop and the later getters create on demand instead.
	/// </summary>
	public UIPanelRankTeam GetPanelRankTeam()
	{
		return m_panelRankTeam;
	}

	public UIPanelInventoryMain GetPanelInventoryMain()
	{
		return m_panelInventoryMain;
	}
	
	public UIPanelMainTeam GetPanelMainTeam()
	{
		return m_panelMainTeam;
	}
	
	public UIPanelMainAct GetPanelMainAct()
	{
		return m_panelAct;
	}

	public UIPanelMainStage GetPanelMainStage()
	{
		return m_panelStageSelect;
	}

	/// <summary>
	/// Creates the shop on first request, so this never returns an uncreated panel.
	/// </summary>
	public UIPanelShop GetPanelShop()
	{
		if (m_panelShop == null)
		{
			CreatePanelShop();
		}
		return m_panelShop;
	}

	public UIPanelMailBox GetPanelMailBox()
	{
		return m_panelMailBox;
	}

	public UIPanelVSSearch GetPanelVSSearch()
	{
		return m_panelVSSearch;
	}

	public UIPanelVSTeam GetPanelVSTeam()
	{
		return m_panelVSTeam;
	}

	public UIPanelVS GetPanelVS()
	{
		return m_panelVS;
	}

	public UIPanelCharacterEnchant GetPanelCharacterEnchant()
	{
		return m_panelCharacterEnchant;
	}

	public UIPanelCharacterLevelUp GetPanelCharacterLvUp()
	{
		return m_panelCharacterLvUp;
	}

	public UIPanelCharacterMix GetPanelCharacterMix()
	{
		return m_panelCharacterMix;
	}

	public UIPanelCharacterSkill GetPanelCharacterSkill()
	{
		if (m_panelCharacterSkill == null)
		{
			CreatePanelCharacterSkill();
		}
		return m_panelCharacterSkill;
	}

	public UIPanelTeam GetPanelTeam()
	{
		if (m_panelTeam == null)
		{
			CreatePanelTeam();
		}
		return m_panelTeam;
	}

	public UIPanelCharacterInfo GetPanelCharacterInfo()
	{
		if (m_panelCharacterInfo == null)
		{
			CreatePanelCharacterInfo();
		}
		return m_panelCharacterInfo;
	}

	/// <summary>
	/// The team list has no Create method. It is built here under the base camera anchor at z -90
	/// and recorded in m_panels only, without an anim scene of its own. Then its UIPanelTeamList
	/// component is returned.
	/// </summary>
	public UIPanelTeamList GetPanelTeamList()
	{
		if (m_panelTeamList == null)
		{
			m_panelTeamList = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelTeamList", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -90f)).GetComponent<UIPanel>();
			setTeamListPanel(m_panelTeamList);
		}
		return m_panelTeamList.GetComponent<UIPanelTeamList>();
	}

	public UIPanelCharacterOverEnchant GetPanelCharacterOverEnchant()
	{
		if (m_panelCharacterOverEnchant == null)
		{
			CreatePanelCharacterOverEnchant();
		}
		return m_panelCharacterOverEnchant;
	}

	public UIPanelSkillBookList GetSkillBookList()
	{
		if (m_panelSkillBookList == null)
		{
			CreateSkillBookList();
		}
		return m_panelSkillBookList;
	}

	/// <summary>
	/// Rebuilds the buff list: it hides the template, removes previous clones, then clones the
	/// template once per entry in iLogin.Inst.ArriBuffInfo.
	/// </summary>
	private void CreateBuffGridContents()
	{
		m_objBuffContents.SetActive(false);
		// Called without an argument, GetComponentsInChildren skips inactive objects. The object
		// named ContentsOrigin is kept, and all others are destroyed at once, so they are gone
		// before the new clones are added.
		UIBuffSkill[] skillCht = m_GridBuff.GetComponentsInChildren<UIBuffSkill>();
		for (int i = 0; i < skillCht.Length; ++i)
		{
			if (skillCht[i].name != "ContentsOrigin")
			{
				DestroyImmediate(skillCht[i].gameObject);
			}
		}

		// With no buffs, the grid is left empty and is not repositioned.
		if (iLogin.Inst.ArriBuffInfo.Count <= 0)
		{
			return;
		}

		for (int i = 0; i < iLogin.Inst.ArriBuffInfo.Count; ++i)
		{
			GameObject contentsObj = (GameObject)Instantiate(m_objBuffContents);
			// Names are zero-padded to two digits (index 3 becomes BufContents03), so text order
			// matches index order for up to 100 entries.
			contentsObj.name = "BufContents" + i.ToString("D2");
			// After parenting to the grid, scale and position are reset to the grid's local origin
			// at unit scale; the grid lays the clones out once repositionNow is handled.
			contentsObj.transform.parent = m_GridBuff.transform;
			contentsObj.transform.localScale = Vector3.one;
			contentsObj.transform.localPosition = Vector3.zero;
			contentsObj.SetActive(true);

			UIBuffSkill buffContents = contentsObj.GetComponent<UIBuffSkill>();
			buffContents.initialize(iLogin.Inst.ArriBuffInfo[i]);
		}

		// One reposition request after all clones are added lays them out together.
		m_GridBuff.repositionNow = true;
	}

	/// <summary>
	/// Runs each time the lobby is entered. It refreshes the badges, starts reloading the three
	/// models, and rebuilds the buff and purchase widgets. The entered flag is set last.
	/// </summary>
	public override void EnterPanel()
	{
		m_notifyTeam.SetActive(GameMain._EnableNotifyCharacter.Count > 0);
		m_notifyFriendEvent.SetActive(true);
		m_notifyMission.SetActive(GameMain._EnableNotifyMission);

		m_notifyEquipItem.SetActive(GameMain._EnableNotifyEquip.Count > 0 || GameMain._EnableNotifyGem.Count > 0);

		// Only the sprite components are disabled; the colliders on the same objects are separate
		// components and still take the ray tests in update_spin_character.
		m_collider_maindrag[0].enabled = false;
		m_collider_maindrag[1].enabled = false;
		m_collider_maindrag[2].enabled = false;

		// Loading runs as a coroutine, one occupied slot per frame.
		StartCoroutine(setCharacter3D());

		m_strVIPLevel.text = iLogin.Inst.vipInfo.u8VIPLvl.ToString();

		CreateBuffGridContents();
		SetPurchaseProductEvent();
		// ExitPanel clears this flag again.
		m_popuppanelEntered = true;
	}

	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}

	public override void ReponseMessageBox(int clickType)
	{
	}
	
	/// <summary>
	/// GameMain decides which appear events to run, and m_isPopupProcess is true only on the first
	/// call. A positive event ID refreshes the mode lock overlays, since the event may have changed
	/// stage clears.
	/// </summary>
	public override void DidEndedAppearAnim()
	{
		int appearEventID = GameMain.GetGameMain().CheckDidEndedAppearAnim(m_isPopupProcess);
		if (appearEventID > 0)
		{
			SetOtherGameMode();
		}

		m_isPopupProcess = false;
	}

	public override void DidEndedExitAnim()
	{

	}

	/// <summary>
	/// Waits for the end of the current frame. Then, for the values 820 and 830 only, it resets the
	/// global click time, turns off this panel's collider and asks GameMain to show the lobby
	/// window process; other values do nothing.
	/// </summary>
	public IEnumerator onEventAnimation(int intValue)
	{
		yield return new WaitForEndOfFrame();
		if (intValue == 820 || intValue == 830)
		{
			UIEventListener._OnClickEnabledTime = 0;
			this.gameObject.collider.enabled = false;

			GameMain.GetGameMain().ShowLobbyWindowProcess();
		}
	}

	/// <summary>
	/// Each slot's model and info widget show only when CharID is positive. For an occupied slot,
	/// the info gets party type 0, the character is loaded into the model root on the GUI3DBack
	/// layer and its Animator is configured. The coroutine then yields one frame before the next
	/// slot; empty slots do not yield.
	/// </summary>
	IEnumerator setCharacter3D()
	{
		for (int ii = 0; ii < 3; ++ii)
		{
			m_maincharacter[ii].SetActive(iLogin.Inst.ArrJoinChars[ii].CharID > 0);
			m_mainCharInfo[ii].gameObject.SetActive(iLogin.Inst.ArrJoinChars[ii].CharID > 0);

			if (iLogin.Inst.ArrJoinChars[ii].CharID > 0)
			{
				m_mainCharInfo[ii].set_charinfo(iLogin.Inst.ArrJoinChars[ii]);
				m_mainCharInfo[ii].SetPartyType(0);

				GameMain.GetGameMain().load_character(iLogin.Inst.ArrJoinChars[ii], m_maincharacter[ii].transform, LayerMask.NameToLayer("GUI3DBack"), true, false);
				Animator anim = m_maincharacter[ii].GetComponentInChildren<Animator>() as Animator;
				GameMain.GetGameMain().apply_characterAnim(anim, false);
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Loads a prefab by file name from the tutorialData.ab asset bundle and places it under the
	/// foreground camera anchor at z -300 with unit scale. Only the three help panels use it.
	/// </summary>
	private GameObject InstantiateAssetPrefab(string filename)
	{
		GameObject panel = (GameObject)Instantiate(Define.Instance.LoadPrefabFromAssetBundle(filename, "tutorialData.ab"));
		panel.transform.parent = GameMain.GetGameMain().m_foreCameraAnchor.transform;
		panel.transform.localPosition = new Vector3(0f, 0f, -300f);
		panel.transform.localScale = Vector3.one;

		return panel;
	}

	/// <summary>
	/// Loads a prefab from Resources by path and places it under the given parent at the given
	/// local position with unit scale. Every Create method except the help panels uses it, and so
	/// does GetPanelTeamList.
	/// </summary>
	private GameObject InstantiateMainPanelMember(string path, Transform parent, Vector3 pos)
	{
		GameObject panel = (GameObject)Instantiate(Resources.Load(path));
		panel.transform.parent = parent;
		panel.transform.localPosition = pos;
		panel.transform.localScale = Vector3.one;

		return panel;
	}
	
	/// <summary>
	/// Puts the team list panel into the first null slot of GameMain's m_panels. When no slot is
	/// free, the panel stays out of the array and no error is raised.
	/// </summary>
	private void setTeamListPanel(UIPanel panemTeamList)
	{
		for (int i = 0; i < GameMain.GetGameMain().m_panels.Length; ++i)
		{
			if (GameMain.GetGameMain().m_panels[i] == null)
			{
				GameMain.GetGameMain().m_panels[i] = panemTeamList;
				break;
			}
		}
	}

	/// <summary>
	/// Registers a newly created panel. It takes the first free m_panels slot, then sets animPlayer
	/// as intro behaviour 0 of the UIPanelAnimScene named sceneName. For scenes in m_arrTeamList,
	/// the shared team list's anim player becomes behaviour 1, and the team list is created first
	/// if needed.
	/// </summary>
	private void SetMainPanelMember(UIPanel panel, string sceneName, UIPanelAnimPlayer animPlayer)
	{
		for (int i = 0; i < GameMain.GetGameMain().m_panels.Length; ++i)
		{
			if (GameMain.GetGameMain().m_panels[i] == null)
			{
				GameMain.GetGameMain().m_panels[i] = panel;
				break;
			}
		}

		// 팀리스트 관련 세팅
		bool isTeamList = false;
		for (int i = 0; i < m_arrTeamList.Count; ++i)
		{
			if (m_arrTeamList[i] == sceneName)
			{
				isTeamList = true;
				break;
			}
		}
		
		// The scene name must match a UIPanelAnimScene that GameMain can find; each Create method
		// passes its own fixed name.
		UIPanelAnimScene panelAnim = GameMain.GetGameMain().find_UIPanelAnimScene(sceneName);
		panelAnim.m_introPanelBehaviour[0] = animPlayer;
		
		if (isTeamList)
		{
			panelAnim.m_introPanelBehaviour[1] = GetPanelTeamList().GetComponent<UIPanelAnimPlayer>();
		}
	}
	
	/// <summary>
	/// The Create methods share one pattern. They do nothing if the panel exists; otherwise they
	/// instantiate its prefab, keep its component and register it through SetMainPanelMember. They
	/// differ only in prefab path, parent anchor, z offset and scene name.
	/// </summary>
	public void CreatePanelTower()
	{
		if (m_panelTower == null)
		{
			GameObject panelTower = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelTower", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, 0f));
			m_panelTower = panelTower.GetComponent<UIPanelTower>();
			SetMainPanelMember(m_panelTower.GetComponent<UIPanel>(), "2MainTower", m_panelTower.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelMainTeam()
	{
		if (m_panelMainTeam == null)
		{
			GameObject panelMainTeam = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelMainTeam", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, 0f));
			m_panelMainTeam = panelMainTeam.GetComponent<UIPanelMainTeam>();
			SetMainPanelMember(m_panelMainTeam.GetComponent<UIPanel>(), "4MainTeam", m_panelMainTeam.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelDicReward()
	{
		if (m_panelDicReward == null)
		{
			// Unlike most lobby screens, this reward popup hangs under the foreground camera
			// anchor.
			GameObject panelDicReward = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelDicReward", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelDicReward = panelDicReward.GetComponent<UIPanelDicReward>();
			SetMainPanelMember(m_panelDicReward.GetComponent<UIPanel>(), "17DicReward", m_panelDicReward.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelMainAct()
	{
		if (m_panelAct == null)
		{
			GameObject panelAct = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelMainAct", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelAct = panelAct.GetComponent<UIPanelMainAct>();
			SetMainPanelMember(m_panelAct.GetComponent<UIPanel>(), "2MainAct", m_panelAct.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelMainStage()
	{
		if (m_panelStageSelect == null)
		{
			GameObject panelStageList = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelMainStage", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelStageSelect = panelStageList.GetComponent<UIPanelMainStage>();
			SetMainPanelMember(m_panelStageSelect.GetComponent<UIPanel>(), "3MainStage", m_panelStageSelect.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelVSSearch()
	{
		if (m_panelVSSearch == null)
		{
			GameObject panelVSSearch = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelVSSearch", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -350f));
			m_panelVSSearch = panelVSSearch.GetComponent<UIPanelVSSearch>();
			SetMainPanelMember(m_panelVSSearch.GetComponent<UIPanel>(), "6VSSearch", m_panelVSSearch.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	/// <summary>
	/// 4VSTeam is in m_arrTeamList, so creating this panel also creates or reuses the shared team
	/// list.
	/// </summary>
	public void CreatePanelVSTeam()
	{
		if (m_panelVSTeam == null)
		{
			GameObject panelVSTeam = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelVSTeam", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -100f));
			m_panelVSTeam = panelVSTeam.GetComponent<UIPanelVSTeam>();
			SetMainPanelMember(m_panelVSTeam.GetComponent<UIPanel>(), "4VSTeam", m_panelVSTeam.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelVS()
	{
		if (m_panelVS == null)
		{
			GameObject panelVS = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelVS", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, 0f));
			m_panelVS = panelVS.GetComponent<UIPanelVS>();
			SetMainPanelMember(m_panelVS.GetComponent<UIPanel>(), "2VS", m_panelVS.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelRankRecord()
	{
		if (m_panelRankRecord == null)
		{
			GameObject panelRankRecord = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelRankRecord", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -100f));
			m_panelRankRecord = panelRankRecord.GetComponent<UIPanelRankRecord>();
			SetMainPanelMember(m_panelRankRecord.GetComponent<UIPanel>(), "3RankRecord", m_panelRankRecord.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelVSMatch()
	{
		if (m_panelVSMatch == null)
		{
			GameObject panelVSMatch = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelVSMatch", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, 0f));
			m_panelVSMatch = panelVSMatch.GetComponent<UIPanelVSMatch>();
			SetMainPanelMember(m_panelVSMatch.GetComponent<UIPanel>(), "5VSMatch", m_panelVSMatch.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelDic()
	{
		if (m_panelDic == null)
		{
			GameObject panelDic = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelDic", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelDic = panelDic.GetComponent<UIPanelCharacterBook>();
			SetMainPanelMember(m_panelDic.GetComponent<UIPanel>(), "16Dic", m_panelDic.GetComponent<UIPanelAnimPlayer>());
		}
	}
	public void CreatePanelFriend()
	{
		if (m_panelFriend == null)
		{
			GameObject panelFriend = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelFriend", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -100f));
			m_panelFriend = panelFriend.GetComponent<UIPanelFriend>();
			SetMainPanelMember(m_panelFriend.GetComponent<UIPanel>(), "18Friend", m_panelFriend.GetComponent<UIPanelAnimPlayer>());
		}
	}
	public void CreatePanelDailyCheck()
	{
		if (m_panelDailyCheck == null)
		{
			GameObject panelDailyCheck = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelDailyCheck", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelDailyCheck = panelDailyCheck.GetComponent<UIPanelDailyCheck>();
			SetMainPanelMember(m_panelDailyCheck.GetComponent<UIPanel>(), "100DailyCheck", m_panelDailyCheck.GetComponent<UIPanelAnimPlayer>());
		}
	}
	public void CreatePanelEnchantConfirm()
	{
		if (m_panelEnchantConfirm == null)
		{
			GameObject panelEnchantConfirm = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelPowerupConfirm", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelEnchantConfirm = panelEnchantConfirm.GetComponent<UIPanelPowerupConfirm>();
			SetMainPanelMember(m_panelEnchantConfirm.GetComponent<UIPanel>(), "100EnchantConfirm", m_panelEnchantConfirm.GetComponent<UIPanelAnimPlayer>());
		}
	}
	public void CreatePanelUserGradeInfo()
	{
		if (m_panelUserGradeInfo == null)
		{
			GameObject panelUserGradeInfo = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelUserGradeInfo", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -400f));
			m_panelUserGradeInfo = panelUserGradeInfo.GetComponent<UIPanelUserGradeInfo>();
			SetMainPanelMember(m_panelUserGradeInfo.GetComponent<UIPanel>(), "100UserGradeInfo", m_panelUserGradeInfo.GetComponent<UIPanelAnimPlayer>());
		}
	}
	public void CreatePanelTop50()
	{
		if (m_panelTop50 == null)
		{
			GameObject panelTop50 = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelTop50", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -400f));
			m_panelTop50 = panelTop50.GetComponent<UIPanelTop50>();
			SetMainPanelMember(m_panelTop50.GetComponent<UIPanel>(), "100Top50", m_panelTop50.GetComponent<UIPanelAnimPlayer>());
		}
	}
	public void CreatePanelWayToStronger()
	{
		if (m_panelWayToStronger == null)
		{
			// The prefab path and scene name use UpgradeInfo, while the field and component are
			// the WayToStronger panel.
			GameObject panelWayToStronger = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelUpgradeInfo", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -600f));
			m_panelWayToStronger = panelWayToStronger.GetComponent<UIPanelWayToStronger>();
			SetMainPanelMember(m_panelWayToStronger.GetComponent<UIPanel>(), "100UpgradeInfo", m_panelWayToStronger.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelClearGradeInfo()
	{
		if (m_panelClearGradeInfo == null)
		{
			GameObject panelClearGradeInfo = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelClearGradeInfo", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -400f));
			m_panelClearGradeInfo = panelClearGradeInfo.GetComponent<UIPanelClearGradeInfo>();
			SetMainPanelMember(m_panelClearGradeInfo.GetComponent<UIPanel>(), "100ClearGradeInfo", m_panelClearGradeInfo.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelRank()
	{
		if (m_panelRank == null)
		{
			GameObject panelRank = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelRank", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, 0f));
			m_panelRank = panelRank.GetComponent<UIPanelRank>();
			SetMainPanelMember(m_panelRank.GetComponent<UIPanel>(), "3Rank", m_panelRank.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelRankTeam()
	{
		if (m_panelRankTeam == null)
		{
			GameObject panelRankTeam = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelRankTeam", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -100f));
			m_panelRankTeam = panelRankTeam.GetComponent<UIPanelRankTeam>();
			SetMainPanelMember(m_panelRankTeam.GetComponent<UIPanel>(), "5RankTeam", m_panelRankTeam.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelCharacterStanceResult()
	{
		if (m_panelStanceResult == null)
		{
			GameObject panelStanceResult = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelCharacterStanceResult", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelStanceResult = panelStanceResult.GetComponent<UIPanelCharacterStanceResult>();
			SetMainPanelMember(m_panelStanceResult.GetComponent<UIPanel>(), "16CharacterStanceResult", m_panelStanceResult.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelRankMuhan()
	{
		if (m_panelRankMuhan == null)
		{
			GameObject panelRankMuhan = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelRankMuhan", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, 0f));
			m_panelRankMuhan = panelRankMuhan.GetComponent<UIPanelRankMuhan>();
			SetMainPanelMember(m_panelRankMuhan.GetComponent<UIPanel>(), "3RankMuhan", m_panelRankMuhan.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelMsgBoxMuhan()
	{
		if (m_panelMsgBoxMuhan == null)
		{
			GameObject panelMsgBoxMuhan = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelMsgBoxMuhan", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelMsgBoxMuhan = panelMsgBoxMuhan.GetComponent<UIPanelMsgBoxMuhan>();
			SetMainPanelMember(m_panelMsgBoxMuhan.GetComponent<UIPanel>(), "100MsgBoxMuhan", m_panelMsgBoxMuhan.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelRankRewardList()
	{
		if (m_panelRankRewardList == null)
		{
			GameObject panelRankRewardList = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelRankRewardList", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -400f));
			m_panelRankRewardList = panelRankRewardList.GetComponent<UIPanelRankRewardList>();
			SetMainPanelMember(m_panelRankRewardList.GetComponent<UIPanel>(), "100RankRewardList", m_panelRankRewardList.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelLatto()
	{
		if (m_panelLatto == null)
		{
			GameObject panelLatto = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelLatto", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelLatto = panelLatto.GetComponent<UIPanelLatto>();
			SetMainPanelMember(m_panelLatto.GetComponent<UIPanel>(), "100Latto", m_panelLatto.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelHeart()
	{
		if (m_panelHeart == null)
		{
			GameObject panelHeart = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelHeart", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelHeart = panelHeart.GetComponent<UIPanelHeart>();
			SetMainPanelMember(m_panelHeart.GetComponent<UIPanel>(), "100Heart", m_panelHeart.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelFacebookInvite()
	{
		if (m_panelFBInvite == null)
		{
			GameObject panelFBInvite = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelFBInvite", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelFBInvite = panelFBInvite.GetComponent<UIPanelFBInvite>();
			SetMainPanelMember(m_panelFBInvite.GetComponent<UIPanel>(), "100FacebookInvite", m_panelFBInvite.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelHelpSkill()
	{
		if (m_panelHelpSkill == null)
		{
			// The help panels come from the asset bundle, so their parent and z offset are fixed
			// by InstantiateAssetPrefab.
			GameObject panelHelpSkill = InstantiateAssetPrefab("PanelHelpSkill.prefab");

			m_panelHelpSkill = panelHelpSkill.GetComponent<UIPanelTutorialHelp>();
			SetMainPanelMember(m_panelHelpSkill.GetComponent<UIPanel>(), "100HelpSkill", m_panelHelpSkill.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelHelpPromotion()
	{
		if (m_panelHelpPromotion == null)
		{
			GameObject panelHelpPromotion = InstantiateAssetPrefab("PanelHelpPromotion.prefab");

			m_panelHelpPromotion = panelHelpPromotion.GetComponent<UIPanelTutorialHelp>();
			SetMainPanelMember(m_panelHelpPromotion.GetComponent<UIPanel>(), "100HelpPromotion", m_panelHelpPromotion.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelHelpAwaken()
	{
		if (m_panelHelpAwaken == null)
		{
			GameObject panelHelpAwaken = InstantiateAssetPrefab("PanelHelpAwaken.prefab");

			m_panelHelpAwaken = panelHelpAwaken.GetComponent<UIPanelTutorialHelp>();
			SetMainPanelMember(m_panelHelpAwaken.GetComponent<UIPanel>(), "100HelpAwaken", m_panelHelpAwaken.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelBuyCash()
	{
		if (m_panelBuyCash == null)
		{
			GameObject panelBuyCash = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelBuyCash", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -200f));
			m_panelBuyCash = panelBuyCash.GetComponent<UIPanelBuyCash>();
			SetMainPanelMember(m_panelBuyCash.GetComponent<UIPanel>(), "100BuyCash", m_panelBuyCash.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelBuyGold()
	{
		if (m_panelBuyGold == null)
		{
			GameObject panelBuyGold = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelBuyGold", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -200f));
			m_panelBuyGold = panelBuyGold.GetComponent<UIPanelBuyGold>();
			SetMainPanelMember(m_panelBuyGold.GetComponent<UIPanel>(), "100BuyGold", m_panelBuyGold.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelOption()
	{
		if (m_panelOption == null)
		{
			GameObject panelOption = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelOption", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -200f));
			m_panelOption = panelOption.GetComponent<UIPanelOption>();
			SetMainPanelMember(m_panelOption.GetComponent<UIPanel>(), "10Option", m_panelOption.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelStress()
	{
		if (m_panelStress == null)
		{
			GameObject panelstress = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelStress", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -350f));
			m_panelStress = panelstress.GetComponent<UIPanelStress>();
			SetMainPanelMember(m_panelStress.GetComponent<UIPanel>(), "6Stress", m_panelStress.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelStressCharacter()
	{
		if (m_panelStressCharacter == null)
		{
			GameObject panelstresscharacter = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelStressCharacter", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -350f));
			m_panelStressCharacter = panelstresscharacter.GetComponent<UIPanelStressCharacter>();
			SetMainPanelMember(m_panelStressCharacter.GetComponent<UIPanel>(), "6StressCharacter", m_panelStressCharacter.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelStressText()
	{
		if (m_panelStressText == null)
		{
			// This prefab comes from the InGamePopup folder instead of Popup.
			GameObject panelstresscharacter = InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelStressText", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500));
			m_panelStressText = panelstresscharacter.GetComponent<UIPanelStressText>();
			SetMainPanelMember(m_panelStressText.GetComponent<UIPanel>(), "100StressText", m_panelStressText.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelGacha9()
	{
		if (m_panelGacha9 == null)
		{
			GameObject panelgacha9 = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelGacha9", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -350f));
			m_panelGacha9 = panelgacha9.GetComponent<UIPanelGacha9>();
			SetMainPanelMember(m_panelGacha9.GetComponent<UIPanel>(), "6UserGacha9", m_panelGacha9.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelGachaSelect()
	{
		if (m_panelGachaSelect == null)
		{
			GameObject panelgachaselect = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelGachaSelect", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -350f));
			m_panelGachaSelect = panelgachaselect.GetComponent<UIPanelGachaSelect>();
			SetMainPanelMember(m_panelGachaSelect.GetComponent<UIPanel>(), "6GachaSelect", m_panelGachaSelect.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelQuit()
	{
		if (m_panelQuit == null)
		{
			GameObject panelQuit = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelQuit", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -400f));
			m_panelQuit = panelQuit.GetComponent<UIPanelQuit>();
			SetMainPanelMember(m_panelQuit.GetComponent<UIPanel>(), "100Quit", m_panelQuit.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelFriendCharacterInfo()
	{
		if (m_panelFriendCharacterInfo == null)
		{
			GameObject panelFriendCharacterInfo = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelFriendCharacterInfo", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -100f));
			m_panelFriendCharacterInfo = panelFriendCharacterInfo.GetComponent<UIPanelFriendCharacterInfo>();
			SetMainPanelMember(m_panelFriendCharacterInfo.GetComponent<UIPanel>(), "19FriendCharacterInfo", m_panelFriendCharacterInfo.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelMainFriend()
	{
		if (m_panelMainFriend == null)
		{
			GameObject panelMainFriend = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelMainFriend", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, 0f));
			m_panelMainFriend = panelMainFriend.GetComponent<UIPanelMainFriend>();
			SetMainPanelMember(m_panelMainFriend.GetComponent<UIPanel>(), "17MainFriend", m_panelMainFriend.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelChatCharacterInfo()
	{
		if (m_panelChatCharacterInfo == null)
		{
			GameObject panelChatCharacterInfo = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelChatCharacterInfo", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -400f));
			m_panelChatCharacterInfo = panelChatCharacterInfo.GetComponent<UIPanelChatCharacterInfo>();
			SetMainPanelMember(m_panelChatCharacterInfo.GetComponent<UIPanel>(), "51ChatCharacterInfo", m_panelChatCharacterInfo.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelChatFriendInfo()
	{
		if (m_panelChatFriendInfo == null)
		{
			GameObject panelChatFriendInfo = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelChatFriendInfo", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -400f));
			m_panelChatFriendInfo = panelChatFriendInfo.GetComponent<UIPanelChatFriendInfo>();
			SetMainPanelMember(m_panelChatFriendInfo.GetComponent<UIPanel>(), "51ChatFriendInfo", m_panelChatFriendInfo.GetComponent<UIPanelAnimPlayer>());
		}
	}
	public void CreatePanelChat()
	{
		if (m_panelChat == null)
		{
			GameObject panelChat = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelChat", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelChat = panelChat.GetComponent<UIPanelChat>();
			SetMainPanelMember(m_panelChat.GetComponent<UIPanel>(), "50Chat", m_panelChat.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelMission()
	{
		if (m_panelMission == null)
		{
			GameObject panelmission = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelMission", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -100f));
			m_panelMission = panelmission.GetComponent<UIPanelMission>();
			SetMainPanelMember(m_panelMission.GetComponent<UIPanel>(), "6Mission", m_panelMission.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelMail()
	{
		if (m_panelMailBox == null)
		{
			GameObject panelmail = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelMail", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelMailBox = panelmail.GetComponent<UIPanelMailBox>();
			SetMainPanelMember(m_panelMailBox.GetComponent<UIPanel>(), "20Mail", m_panelMailBox.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelShop()
	{
		if (m_panelShop == null)
		{
			GameObject panelShop = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelShop", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -100f));
			m_panelShop = panelShop.GetComponent<UIPanelShop>();
			SetMainPanelMember(m_panelShop.GetComponent<UIPanel>(), "20Shop", m_panelShop.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelShopEvent()
	{
		if (m_panelShopEvent == null)
		{
			GameObject panelShopEvent = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelShopEvent", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelShopEvent = panelShopEvent.GetComponent<UIPanelShopEvent>();
			SetMainPanelMember(m_panelShopEvent.GetComponent<UIPanel>(), "20ShopEvent", m_panelShopEvent.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelPointShop()
	{
		if (m_panelPointShop == null)
		{
			GameObject panelPointShop = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelPointShop", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -100f));
			m_panelPointShop = panelPointShop.GetComponent<UIPanelPointShop>();
			SetMainPanelMember(m_panelPointShop.GetComponent<UIPanel>(), "20PointShop", m_panelPointShop.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelShopConfirm()
	{
		if (m_panelShopConfirm == null)
		{
			GameObject panelShopConfirm = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelShopConfirm", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -200f));
			m_panelShopConfirm = panelShopConfirm.GetComponent<UIPanelShopConfirm>();
			SetMainPanelMember(m_panelShopConfirm.GetComponent<UIPanel>(), "100ShopConfirm", m_panelShopConfirm.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelShopEventConfirm()
	{
		if (m_panelShopEventConfirm == null)
		{
			GameObject panelShopEventConfirm = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelShopEventConfirm", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelShopEventConfirm = panelShopEventConfirm.GetComponent<UIPanelShopEventConfirm>();
			SetMainPanelMember(m_panelShopEventConfirm.GetComponent<UIPanel>(), "100ShopEventConfirm", m_panelShopEventConfirm.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelPointShopConfirm()
	{
		if (m_panelPointShopConfirm == null)
		{
			GameObject panelPointShopConfirm = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelPointShopConfirm", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelPointShopConfirm = panelPointShopConfirm.GetComponent<UIPanelPointShopConfirm>();
			SetMainPanelMember(m_panelPointShopConfirm.GetComponent<UIPanel>(), "100PointShopConfirm", m_panelPointShopConfirm.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelShopConfirmFriend()
	{
		if (m_panelShopConfirmFriend == null)
		{
			GameObject panelShopConfirmFriend = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelShopConfirmFriend", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelShopConfirmFriend = panelShopConfirmFriend.GetComponent<UIPanelShopConfirm>();
			SetMainPanelMember(m_panelShopConfirmFriend.GetComponent<UIPanel>(), "100ShopConfirmFriend", m_panelShopConfirmFriend.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelShopNormalResult()
	{
		if (m_panelShopNormalResult == null)
		{
			GameObject panelShopNormalResult = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelShopNormalResult", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -600f));
			m_panelShopNormalResult = panelShopNormalResult.GetComponent<UIPanelShopNormalResult>();
			SetMainPanelMember(m_panelShopNormalResult.GetComponent<UIPanel>(), "21ShopNormalResult", m_panelShopNormalResult.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelShopCharacterProcess()
	{
		if (m_panelShopCharacterProcess == null)
		{
			GameObject panelShopCharacterProcess = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelShopCharacterProcess", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelShopCharacterProcess = panelShopCharacterProcess.GetComponent<UIPanelShopCharacterProcess>();
			SetMainPanelMember(m_panelShopCharacterProcess.GetComponent<UIPanel>(), "22ShopCharacterProcess", m_panelShopCharacterProcess.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelTutorialCharacterProcess()
	{
		if (m_panelTutorialCharacterProcess == null)
		{
			GameObject panelTutorialCharacterProcess = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelTutorialCharacterProcess", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelTutorialCharacterProcess = panelTutorialCharacterProcess.GetComponent<UIPanelTutorialCharacterProcess>();
			SetMainPanelMember(m_panelTutorialCharacterProcess.GetComponent<UIPanel>(), "22TutorialCharacterProcess", m_panelTutorialCharacterProcess.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelCharacterSuperMixProcess()
	{
		if (m_panelCharacterSuperMixProcess == null)
		{
			GameObject panelCharacterMixProcess = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelSuperMixProcess", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelCharacterSuperMixProcess = panelCharacterMixProcess.GetComponent<UIPanelSuperMixProcess>();
			SetMainPanelMember(m_panelCharacterSuperMixProcess.GetComponent<UIPanel>(), "13CharacterSuperMixProcess", m_panelCharacterSuperMixProcess.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelGachaProcess()
	{
		if (m_panelGachaProcess == null)
		{
			GameObject panelGachaProcess = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelGachaProcess", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelGachaProcess = panelGachaProcess.GetComponent<UIPanelGachaProcess>();
			SetMainPanelMember(m_panelGachaProcess.GetComponent<UIPanel>(), "13GachaProcess", m_panelGachaProcess.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelGachaEquipmentProcess()
	{
		if (m_panelGachaEquipmentProcess == null)
		{
			GameObject panelGachaEquipProcess = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelGachaEquipmentProcess", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelGachaEquipmentProcess = panelGachaEquipProcess.GetComponent<UIPanelGachaEquipmentProcess>();
			SetMainPanelMember(m_panelGachaEquipmentProcess.GetComponent<UIPanel>(), "13GachaEquipmentProcess", m_panelGachaEquipmentProcess.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelShopEquipProcess()
	{
		if (m_panelShopEquipProcess == null)
		{
			GameObject panelShopEquipProcess = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelShopEquipmentProcess", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelShopEquipProcess = panelShopEquipProcess.GetComponent<UIPanelShopEquipmentProcess>();
			SetMainPanelMember(m_panelShopEquipProcess.GetComponent<UIPanel>(), "22ShopEquipmentProcess", m_panelShopEquipProcess.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelAwakeProcess()
	{
		if (m_panelAwakeProcess == null)
		{
			GameObject panelawakeProcess = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelAwakeProcess", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -200f));
			m_panelAwakeProcess = panelawakeProcess.GetComponent<UIPanelAwakeProcess>();
			SetMainPanelMember(m_panelAwakeProcess.GetComponent<UIPanel>(), "22AwakeProcess", m_panelAwakeProcess.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelShopEquipResult()
	{
		if (m_panelShopEquipResult == null)
		{
			GameObject panelShopEquipResult = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelShopEquipmentResult", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelShopEquipResult = panelShopEquipResult.GetComponent<UIPanelShopEquipmentResult>();
			SetMainPanelMember(m_panelShopEquipResult.GetComponent<UIPanel>(), "21ShopEquipmentResult", m_panelShopEquipResult.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelShopGemResult()
	{
		if (m_panelShopGemResult == null)
		{
			GameObject panelShopGemResult = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelShopGemResult", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelShopGemResult = panelShopGemResult.GetComponent<UIPanelShopGemResult>();
			SetMainPanelMember(m_panelShopGemResult.GetComponent<UIPanel>(), "21ShopGemResult", m_panelShopGemResult.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelShopPresentResult()
	{
		if (m_panelShopPresentResult == null)
		{
			GameObject panelShopPresentResult = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelShopPresentResult", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelShopPresentResult = panelShopPresentResult.GetComponent<UIPanelShopPresentResult>();
			SetMainPanelMember(m_panelShopPresentResult.GetComponent<UIPanel>(), "21ShopPresenttResult", m_panelShopPresentResult.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelLegendEquipConfirm()
	{
		if (m_panelLegendEquipConfirm == null)
		{
			GameObject panelLegendEquipConfirm = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelLegendEquipConfirm", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -200f));
			m_panelLegendEquipConfirm = panelLegendEquipConfirm.GetComponent<UIPanelLegendEquipConfirm>();
			SetMainPanelMember(m_panelLegendEquipConfirm.GetComponent<UIPanel>(), "100LegendEquipConfirm", m_panelLegendEquipConfirm.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelLegendEquip()
	{
		if (m_panelLegendEquip == null)
		{
			GameObject panelLegendEquip = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelLegendEquip", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -150f));
			m_panelLegendEquip = panelLegendEquip.GetComponent<UIPanelLegendEquip>();
			SetMainPanelMember(m_panelLegendEquip.GetComponent<UIPanel>(), "12LegendEquip", m_panelLegendEquip.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelOverEnchant()
	{
		if (m_panelOverEnchant == null)
		{
			// Creates the PanelAwake prefab; the separately named CreatePanelCharacterOverEnchant
			// builds a different panel.
			GameObject panelOverEnchant = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelAwake", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -350f));
			m_panelOverEnchant = panelOverEnchant.GetComponent<UIPanelAwake>();
			SetMainPanelMember(m_panelOverEnchant.GetComponent<UIPanel>(), "12Awake", m_panelOverEnchant.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelCharacterEnchantResult()
	{
		if (m_panelEnchantResult == null)
		{
			GameObject panelEnchantResult = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelCharacterEnchantResult", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelEnchantResult = panelEnchantResult.GetComponent<UIPanelCharacterEnchantResult>();
			SetMainPanelMember(m_panelEnchantResult.GetComponent<UIPanel>(), "12CharacterEnchantResult", m_panelEnchantResult.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelCharacterLevelUpResult()
	{
		if (m_panelLevelUpResult == null)
		{
			GameObject panelLvUpResult = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelCharacterLevelUpResult", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelLevelUpResult = panelLvUpResult.GetComponent<UIPanelCharacterLevelUpResult>();
			SetMainPanelMember(m_panelLevelUpResult.GetComponent<UIPanel>(), "12CharacterLeveulUpResult", m_panelLevelUpResult.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelCharacterMixResultFailed()
	{
		if (m_panelMixResultFailed == null)
		{
			GameObject panelMixResultFailed = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelCharacterMixResultFailed", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelMixResultFailed = panelMixResultFailed.GetComponent<UIPanelCharacterMixResultFailed>();
			SetMainPanelMember(m_panelMixResultFailed.GetComponent<UIPanel>(), "12CharacterMixResultFailed", m_panelMixResultFailed.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelCharacterMixResult()
	{
		if (m_panelMixResult == null)
		{
			GameObject panelMixResult = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelCharacterMixResult", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelMixResult = panelMixResult.GetComponent<UIPanelCharacterMixResult>();
			SetMainPanelMember(m_panelMixResult.GetComponent<UIPanel>(), "12CharacterMixResult", m_panelMixResult.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelCharacterShopResult()
	{
		if (m_panelShopCharacterResult == null)
		{
			// Same prefab as CreatePanelCharacterMixResult, registered under a different scene, so
			// the two results never share an instance.
			GameObject panelMixResult = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelCharacterMixResult", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelShopCharacterResult = panelMixResult.GetComponent<UIPanelCharacterMixResult>();
			SetMainPanelMember(m_panelShopCharacterResult.GetComponent<UIPanel>(), "21ShopCharacterResult", m_panelShopCharacterResult.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelCharacterEquipMsgBox()
	{
		if (m_panelCharacterEquipMsgBox == null)
		{
			GameObject panelCharacterEquipMsgBox = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelCharacterEquipMsgBox", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelCharacterEquipMsgBox = panelCharacterEquipMsgBox.GetComponent<UIPanelCharacterEquipMsgBox>();
			SetMainPanelMember(m_panelCharacterEquipMsgBox.GetComponent<UIPanel>(), "100CharacterEquipMsgBox", m_panelCharacterEquipMsgBox.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelDropItemInfo()
	{
		if (m_panelDropItemInfo == null)
		{
			// The prefab is PanelItemInfo, while the registered scene is 100DropItemInfo; the
			// special variant below follows the same split.
			GameObject panelDropItemInfo = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelItemInfo", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelDropItemInfo = panelDropItemInfo.GetComponent<UIPanelDropItemInfo>();
			SetMainPanelMember(m_panelDropItemInfo.GetComponent<UIPanel>(), "100DropItemInfo", m_panelDropItemInfo.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelSPDropItemInfo()
	{
		if (m_panelSPDropItemInfo == null)
		{
			GameObject panelSPDropItemInfo = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelItemInfoSpecial", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelSPDropItemInfo = panelSPDropItemInfo.GetComponent<UIPanelSPDropItemInfo>();
			SetMainPanelMember(m_panelSPDropItemInfo.GetComponent<UIPanel>(), "100DropSPItemInfo", m_panelSPDropItemInfo.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelUserProfile()
	{
		if (m_panelUserProfile == null)
		{
			GameObject panelUserProfile = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelUserProfile", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelUserProfile = panelUserProfile.GetComponent<UIPanelUserProfile>();
			SetMainPanelMember(m_panelUserProfile.GetComponent<UIPanel>(), "6UserProfile", m_panelUserProfile.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelQuest()
	{
		if (m_panelQuest == null)
		{
			GameObject panelQuest = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelQuest", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelQuest = panelQuest.GetComponent<UIPanelQuest>();
			SetMainPanelMember(m_panelQuest.GetComponent<UIPanel>(), "99Quest", m_panelQuest.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelLoginConfirm()
	{
		if (m_panelLoginConfirm == null)
		{
			GameObject panelLoginConfirm = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelLoginConfirm", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -400f));
			m_panelLoginConfirm = panelLoginConfirm.GetComponent<UIPanelLoginConfirm>();
			SetMainPanelMember(m_panelLoginConfirm.GetComponent<UIPanel>(), "100LoginConfirm", m_panelLoginConfirm.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelUnityAds()
	{
		if (m_panelUnityAds == null)
		{
			GameObject panelUnityAds = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelAD", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -400f));
			m_panelUnityAds = panelUnityAds.GetComponent<UIPanelAD>();
			SetMainPanelMember(m_panelUnityAds.GetComponent<UIPanel>(), "100UnityAds", m_panelUnityAds.GetComponent<UIPanelAnimPlayer>());
		}
	}
	public void CreatePanelCharacterEnchant()
	{
		if (m_panelCharacterEnchant == null)
		{
			GameObject panelCharacterEnchant = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelCharacterEnchant", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -100f));
			m_panelCharacterEnchant = panelCharacterEnchant.GetComponent<UIPanelCharacterEnchant>();
			SetMainPanelMember(m_panelCharacterEnchant.GetComponent<UIPanel>(), "11CharacterEnchant", m_panelCharacterEnchant.GetComponent<UIPanelAnimPlayer>());
		}
	}

	/// <summary>
	/// Called by GetPanelCharacterOverEnchant on demand, and its scene is in m_arrTeamList, so the
	/// team list is attached too.
	/// </summary>
	public void CreatePanelCharacterOverEnchant()
	{
		if (m_panelCharacterOverEnchant == null)
		{
			GameObject panelCharacterOverEnchant = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelCharacterOverEnchant", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -100f));
			m_panelCharacterOverEnchant = panelCharacterOverEnchant.GetComponent<UIPanelCharacterOverEnchant>();
			SetMainPanelMember(m_panelCharacterOverEnchant.GetComponent<UIPanel>(), "11CharacterOverEnchant", m_panelCharacterOverEnchant.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelCharacterLvUp()
	{
		if (m_panelCharacterLvUp == null)
		{
			GameObject panelCharacterLvUp = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelCharacterLevelUp", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -100f));
			m_panelCharacterLvUp = panelCharacterLvUp.GetComponent<UIPanelCharacterLevelUp>();
			SetMainPanelMember(m_panelCharacterLvUp.GetComponent<UIPanel>(), "11CharacterLevelUp", m_panelCharacterLvUp.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelCharacterMix()
	{
		if (m_panelCharacterMix == null)
		{
			GameObject panelCharacterMix = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelCharacterMix", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -100f));
			m_panelCharacterMix = panelCharacterMix.GetComponent<UIPanelCharacterMix>();
			SetMainPanelMember(m_panelCharacterMix.GetComponent<UIPanel>(), "11CharacterMix", m_panelCharacterMix.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelCharacterSkill()
	{
		if (m_panelCharacterSkill == null)
		{
			GameObject panelCharacterSkill = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelCharacterSkill", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -100f));
			m_panelCharacterSkill = panelCharacterSkill.GetComponent<UIPanelCharacterSkill>();
			SetMainPanelMember(m_panelCharacterSkill.GetComponent<UIPanel>(), "11CharacterSkill", m_panelCharacterSkill.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	/// <summary>
	/// 11Team is in m_arrTeamList, so creating this panel also creates or reuses the shared team
	/// list; GetPanelTeam calls it on demand.
	/// </summary>
	public void CreatePanelTeam()
	{
		if (m_panelTeam == null)
		{
			GameObject panelteam = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelTeam", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -100f));
			m_panelTeam = panelteam.GetComponent<UIPanelTeam>();
			SetMainPanelMember(m_panelTeam.GetComponent<UIPanel>(), "11Team", m_panelTeam.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelCharacterInfo()
	{
		if (m_panelCharacterInfo == null)
		{
			GameObject panelCharacterInfo = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelCharacterInfo", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -300f));
			m_panelCharacterInfo = panelCharacterInfo.GetComponent<UIPanelCharacterInfo>();
			SetMainPanelMember(m_panelCharacterInfo.GetComponent<UIPanel>(), "15CharacterInfo", m_panelCharacterInfo.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelMissionReward()
	{
		if (m_panelMissionReward == null)
		{
			// The mission reward popup hangs under the foreground anchor at z -180.
			GameObject panelMissionReward = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelMissionReward", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -180f));
			m_panelMissionReward = panelMissionReward.GetComponent<UIPanelMissionReward>();
			SetMainPanelMember(m_panelMissionReward.GetComponent<UIPanel>(), "100MissionReward", m_panelMissionReward.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelInventoryMain()
	{
		if (m_panelInventoryMain == null)
		{
			GameObject panelInventoryMain = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelInventory", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -100f));
			m_panelInventoryMain = panelInventoryMain.GetComponent<UIPanelInventoryMain>();
			SetMainPanelMember(m_panelInventoryMain.GetComponent<UIPanel>(), "11InventoryMain", m_panelInventoryMain.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelInventoryPopupSellAll()
	{
		if (m_panelInventoryPopupSellAll == null)
		{
			GameObject panelInventoryPopupItemSell = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelInventoryPopupItemSell", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelInventoryPopupSellAll = panelInventoryPopupItemSell.GetComponent<UIPanelInventoryPopupSellAll>();
			SetMainPanelMember(m_panelInventoryPopupSellAll.GetComponent<UIPanel>(), "100InventoryPopupItemSell", m_panelInventoryPopupSellAll.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelInventoryPopupDevide()
	{
		if (m_panelInventoryPopupDevide == null)
		{
			GameObject panelInventoryPopupDevide = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelInventoryPopupDevide", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelInventoryPopupDevide = panelInventoryPopupDevide.GetComponent<UIPanelInventoryPopupDevide>();
			SetMainPanelMember(m_panelInventoryPopupDevide.GetComponent<UIPanel>(), "100InventoryPopupDevide", m_panelInventoryPopupDevide.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelInventoryPopupMaterialSell()
	{
		if (m_panelInventoryPopupMaterialSell == null)
		{
			GameObject panelInventoryPopupMaterialSell = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelInventoryPopupMaterialSell", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelInventoryPopupMaterialSell = panelInventoryPopupMaterialSell.GetComponent<UIPanelInventoryPopupMaterialSell>();
			SetMainPanelMember(m_panelInventoryPopupMaterialSell.GetComponent<UIPanel>(), "100InventoryPopupMaterialSell", m_panelInventoryPopupMaterialSell.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelInventoryPopupResult()
	{
		if (m_panelInventoryPopupResult == null)
		{
			GameObject panelInventoryPopupResult = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelInventoryPopupResult", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelInventoryPopupResult = panelInventoryPopupResult.GetComponent<UIPanelInventoryPopupResult>();
			SetMainPanelMember(m_panelInventoryPopupResult.GetComponent<UIPanel>(), "100InventoryPopupResult", m_panelInventoryPopupResult.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelLegendCharacter()
	{
		if (m_panelLegendCharacter == null)
		{
			GameObject panelLegendCharacter = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelLegendCharacter", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -180f));
			m_panelLegendCharacter = panelLegendCharacter.GetComponent<UIPanelLegendCharacter>();
			SetMainPanelMember(m_panelLegendCharacter.GetComponent<UIPanel>(), "100LegendCharacter", m_panelLegendCharacter.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelInventoryCombineProcess()
	{
		if (m_panelInventoryCombineProcess == null)
		{
			GameObject panelInventoryCombineProcess = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelInventoryCombineProcess", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelInventoryCombineProcess = panelInventoryCombineProcess.GetComponent<UIPanelInventoryCombineProcess>();
			SetMainPanelMember(m_panelInventoryCombineProcess.GetComponent<UIPanel>(), "22InventoryCombineProcess", m_panelInventoryCombineProcess.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreatePanelLegendCharacterConfirm()
	{
		if (m_panelLegendCharacterConfirm == null)
		{
			GameObject panelLegendCharacterConfirm = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelLegendCharacterConfirm", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -500f));
			m_panelLegendCharacterConfirm = panelLegendCharacterConfirm.GetComponent<UIPanelLegendCharacterConfirm>();
			SetMainPanelMember(m_panelLegendCharacterConfirm.GetComponent<UIPanel>(), "100LegendCharacterConfirm", m_panelLegendCharacterConfirm.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreateCharacterSellConfirm()
	{
		if (m_panelCharSellConfirm == null)
		{
			GameObject panelCharSellConfirm = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelInventoryPopupCharSell", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -310f));
			m_panelCharSellConfirm = panelCharSellConfirm.GetComponent<UIPanelPopupCharSellConfirm>();
			SetMainPanelMember(m_panelCharSellConfirm.GetComponent<UIPanel>(), "100InventoryPopupCharSell", m_panelCharSellConfirm.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreateSkillStoneSellConfirm()
	{
		if (m_panelSkillStoneSellConfirm == null)
		{
			GameObject panelSkillStoneSellConfirm = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelSkillbookPopupSell", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -310f));
			m_panelSkillStoneSellConfirm = panelSkillStoneSellConfirm.GetComponent<UIPanelInventorySkillBookSell>();
			SetMainPanelMember(m_panelSkillStoneSellConfirm.GetComponent<UIPanel>(), "100InventorySkillbookSell", m_panelSkillStoneSellConfirm.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreateSkillUpgradeConfirm()
	{
		if (m_panelSkillUpgradeConfirm == null)
		{
			GameObject panelSkillUpgradeConfirm = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelSkillUpgradeConfirm", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -310f));
			m_panelSkillUpgradeConfirm = panelSkillUpgradeConfirm.GetComponent<UIPanelCharSkillUpgradeConfirm>();
			SetMainPanelMember(m_panelSkillUpgradeConfirm.GetComponent<UIPanel>(), "100CharSkillUpgradeConfirm", m_panelSkillUpgradeConfirm.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreateServerSelectPopup()
	{
		if (m_panelServerSelect == null)
		{
			GameObject panelServerSelect = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelServer", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -350f));
			m_panelServerSelect = panelServerSelect.GetComponent<UIPanelServerSelect>();
			SetMainPanelMember(m_panelServerSelect.GetComponent<UIPanel>(), "100ServerSelect", m_panelServerSelect.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreateVIPTodayPopup()
	{
		if (m_panelVIPToday == null)
		{
			GameObject panelVIPToday = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelVipToday", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -350f));
			m_panelVIPToday = panelVIPToday.GetComponent<UIPanelVIPToday>();
			SetMainPanelMember(m_panelVIPToday.GetComponent<UIPanel>(), "100VIPToday", m_panelVIPToday.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public void CreatePanelNickEdit()
	{
		if (m_panelNickname == null)
		{
			GameObject panelNickEdit = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelNick", GameMain.GetGameMain().m_baseCameraAnchor.transform, new Vector3(0f, 0f, -450f));
			m_panelNickname = panelNickEdit.GetComponent<UIPanelNick>();
			SetMainPanelMember(m_panelNickname.GetComponent<UIPanel>(), "100NicknameEdit", m_panelNickname.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreateVIPRewardInfo()
	{
		if (m_panelVIPRewardInfo == null)
		{
			GameObject panelVIPRewardInfo = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelVipRewardInfo", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -550f));
			m_panelVIPRewardInfo = panelVIPRewardInfo.GetComponent<UIPanelVIPRewardInfo>();
			SetMainPanelMember(m_panelVIPRewardInfo.GetComponent<UIPanel>(), "100VIPRewardInfo", m_panelVIPRewardInfo.GetComponent<UIPanelAnimPlayer>());
		}
	}

	public void CreateSkillBookList()
	{
		if (m_panelSkillBookList == null)
		{
			GameObject panelSkillBookList = InstantiateMainPanelMember("TestResources/Prefab/Popup/PanelSkillbookList", GameMain.GetGameMain().m_foreCameraAnchor.transform, new Vector3(0f, 0f, -150f));
			m_panelSkillBookList = panelSkillBookList.GetComponent<UIPanelSkillBookList>();
			SetMainPanelMember(m_panelSkillBookList.GetComponent<UIPanel>(), "100SkillBookList", m_panelSkillBookList.GetComponent<UIPanelAnimPlayer>());
		}
	}
	
	public UIPanelPopupCharSellConfirm GetCharSellPopup()
	{
		return m_panelCharSellConfirm;
	}

	/// <summary>
	/// Only hides the button; SetQuestInfo may show it again on the next enable.
	/// </summary>
	public void HideQuest()
	{
		m_BtnQuest.gameObject.SetActive(false);
	}

	/// <summary>
	/// Plays the menu sound and sends onAnimActivityTriggerEvent to the clicked button. The
	/// reaction is left to whatever component on that button receives the message; most handlers
	/// below follow this shape.
	/// </summary>
	public void onClickTeamComposition(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	public void onClickEquip(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	public void onClickQuest(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	void onClickFriends(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	public void onClickStore(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		// The shop tab is reset to 0 before the trigger, so entering from the lobby starts on that
		// tab.
		UIPanelShop._TabValue = 0;
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	public void onClickMission(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	void onClickEnvironment(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	public void onClickPlayStoryMode(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		// The menu open sound is scheduled 0.3 seconds later through playAudioClipReserve instead
		// of playing at once.
		GameMain.GetGameMain().playAudioClipReserve("UI_MenuOpen.ogg", 0.3f);
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	public void onClick3vs3Match(GameObject go)
	{
		// Returns without sound or transition while the lock overlay is up; UpdateModeOpenComment
		// handles such a touch with a hint instead.
		if (m_Btn3vs3Off.activeSelf)
			return;

		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		// A mode-specific clip is queued 0.7 seconds after the click sounds; the other two mode
		// handlers do the same with their own clips.
		GameMain.GetGameMain().playAudioClipReserve("IN_010.ogg", 0.7f);
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	public void onClickDeathMatch(GameObject go)
	{
		// Same lock check as the 3vs3 handler, using the death match overlay.
		if (m_BtnDeathMatchOff.activeSelf)
			return;

		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		GameMain.GetGameMain().playAudioClipReserve("IN_012.ogg", 0.7f);
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	public void onClick5vs5Math(GameObject go)
	{
		// Same lock check, using the arena overlay.
		if (m_BtnArenaOff.activeSelf)
			return;

		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		GameMain.GetGameMain().playAudioClipReserve("IN_007.ogg", 0.7f);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void onClickUserGacha9(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	/// <summary>
	/// Opens character info only for a tap: both axes must have moved less than 5 pixels between
	/// the touch start and the last held position. Start (100,200) and last (103,198) give 3 and 2,
	/// a tap. Start (100,200) and last (110,200) give 10 on x, a drag, so nothing opens.
	/// </summary>
	void onClickDragChar(GameObject go)
	{
		float xx = Mathf.Abs(m_toucnbegin.x - m_touchpos.x);
		float yy = Mathf.Abs(m_toucnbegin.y - m_touchpos.y);

		if (xx < 5f && yy < 5f)
		{
			for (int ii = 0; ii < 3; ++ii)
			{
				if (m_collider_maindrag[ii].gameObject == go)
				{
					if (iLogin.Inst.ArrJoinChars[ii].CharID > 0)
					{
						// The chosen join character is handed over through the static
						// UIPanelCharacterInfo._cinfo before the trigger message is sent.
						UIPanelCharacterInfo._cinfo = iLogin.Inst.ArrJoinChars[ii];
						go.SendMessage("onAnimActivityTriggerEvent");
					}

					// The loop breaks after the matching slot even when it is empty, so tapping an
					// empty slot does nothing.
					break;
				}
			}
		}
	}

	/// <summary>
	/// Each click instantiates a new web view from the template and opens the first web event URL
	/// through get_newsNoticeUrl. It sets the bottom margin to the view's own topBarHeight, parents
	/// the view to the button and shows a native progress dialog.
	/// </summary>
	void onClickWebEventNotic(GameObject go)
	{
		if(iLogin.Inst.ArrWebEventURL.Count > 0) {
			WebViewObject webview = (WebViewObject) Instantiate(m_webviewObject);
			webview.StartActivity(iLogin.Inst.get_newsNoticeUrl(iLogin.Inst.ArrWebEventURL[0]), true, 0);
			webview.SetMargins(0, 0, 0, webview.topBarHeight);
			webview.SetVisibility(true);
			webview.transform.parent = m_BtnWebEventNotic.transform;
			webview.transform.localScale = Vector3.one;
			webview.transform.localPosition = Vector3.zero;
			
			NativeBinding.ShowProgressDialog(true);
		}
	}

	/// <summary>
	/// The flag set here lets Update fall back to the login button if authentication is not in
	/// place on a later frame.
	/// </summary>
	void onClickGpgLogin(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		m_bIsGpgAuthenticating = true;
		GPGManager.Instance.Authenticate();
	}

	/// <summary>
	/// Also sets the pending flag, so if the manager is not authenticated when Update next runs,
	/// the buttons revert to the login state.
	/// </summary>
	void onClickAchievement(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		m_bIsGpgAuthenticating = true;
		GPGManager.Instance.ShowAchievementsUI();
	}

	void onClickLeaderboard(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		m_bIsGpgAuthenticating = true;
		GPGManager.Instance.ShowLeaderboardUI();
	}
	/// <summary>
	/// Called through GPGManager.loginComplete, which OnEnable subscribes. It clears the manager's
	/// Authenticating flag and asks it to refresh its data, whatever the result, then sets the
	/// buttons from bSuccess.
	/// </summary>
	void loginGpgComplete(bool bSuccess)
	{
		GPGManager.Instance.Authenticating = false;
		GPGManager.Instance.UpdataGpgAllData();
		
		if (bSuccess)
		{
			m_BtnAchievement.SetActive(true);
			m_BtnLeaderboard.SetActive(true);
			m_BtnGpgLogin.SetActive(false);
		}
		else
		{
			m_BtnAchievement.SetActive(false);
			m_BtnLeaderboard.SetActive(false);
			m_BtnGpgLogin.SetActive(true);
		}
	}

	void onClickFacebook(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		GameMain.GetGameMain().LoginFacebook();
	}

	/// <summary>
	/// The popup is created before the trigger, so its panel and anim scene are registered when the
	/// transition runs.
	/// </summary>
	void onClickVIPToday(GameObject go)
	{
		CreateVIPTodayPopup();
		GameMain.GetGameMain().playAudioClip("UI_Cancel.ogg");
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	/// <summary>
	/// Unlike most handlers, this opens the shop through UIPanelMainTop.set_shopscene with the
	/// value 6 and the clicked object, not through a trigger message.
	/// </summary>
	void onClickMonthPurchaseEvent(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		UIPanelMainTop.set_shopscene(6, go);
	}

	void onClickMonthTimesLimit(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	/// <summary>
	/// The call's argument is an assignment: it stores 717 in UIPanelHotDeal._PurchasedItemID and
	/// passes the same value to CreateHotDealWindow.
	/// </summary>
	void onClickStartPack(GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");

		// 선수 패키지는 월 한정으로 구매유무를 체크하지 않는다.
		GameMain.GetGameMain().CreateHotDealWindow(UIPanelHotDeal._PurchasedItemID = 717);
	}
	
	/// <summary>
	/// Shows the quest button for unlock missions (MissionType 4). The first completed one
	/// (ProgressType 2) is taken at once and ends the scan; without one, the last in-progress one
	/// (ProgressType 1) in the list is kept. With neither, the button stays hidden and the labels
	/// keep their old text.
	/// </summary>
	public void SetQuestInfo()
	{
		m_BtnQuest.gameObject.SetActive(false);
		
		int cntMission = iLogin.Inst.ArrMissionInfo.Count;
		bool isComplete = false;
		// A placeholder with MissionID 0 means no mission was found, for the check below.
		iMission firstMission = new iMission();
		firstMission.MissionID = 0;
		for (int i = 0; i < cntMission; ++i)
		{
			iMission mission = iLogin.Inst.ArrMissionInfo[i];
			if (mission.MissionType == 4)
			{
				if (mission.ProgressType == 1)
				{
					m_BtnQuest.gameObject.SetActive(true);
					firstMission = mission;
				}
				else if (mission.ProgressType == 2)
				{
					firstMission = mission;
					m_BtnQuest.gameObject.SetActive(true);
					isComplete = true;
					break;
				}
				
			}
		}
		
		if (firstMission.MissionID > 0)
		{
			// Name, reward count and goal come from the static mission table, matched by
			// MissionID; progress (CurValue) comes from the login copy.
			foreach (iMission mission in StaticData.Instance.GetMissionInfo)
			{
				if (firstMission.MissionID == mission.MissionID)
				{
					firstMission.CodeName = mission.CodeName;
					firstMission.RewardCnt = mission.RewardCnt;
					firstMission.CompleteValue = mission.CompleteValue;
					break;
				}
			}

			// The completed marker shows only when the scan stopped on a completed mission.
			m_ObjCompleteQuest.SetActive(isComplete);
			// Example: CurValue 3 and CompleteValue 5 give (3/5), which is appended to the
			// localized mission name.
			string strNotice = "(" + firstMission.CurValue + "/" + firstMission.CompleteValue + ")";
			m_strQuestTitle.text = Localization.instance.Get(firstMission.CodeName) + strNotice;
		}
	}
}
