/*
 * Runs a scripted tutorial as a numbered page sequence kept in PlayerPrefs under a per-login key,
 * where the stored number is the last page passed and the page on screen is that number plus one.
 * The static checks isRunning and ResetPosition compare the stored page, a reward flag, per-mode
 * "opened" flags and the last cleared act/stage against unlock points read once from Define's
 * extern values. EnterPanel starts the ProcessTutorial coroutine, which hides every step overlay,
 * sets up the UI for the next page and then waits. Update polls for presses and calls
 * ProcessTutorialNext, which picks the one object that counts as the right tap for that page and,
 * on a hit, calls ProcessTutorial with the page number so that it is stored and the following page
 * is built. Some pages also report their number to the server through ProgressTutorialPacket, and
 * OnDisable clears the shared static state so the next run reloads it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SytaLin;
using MuhanDefine;

public class UIPanelTutorial : UIPopupPanel
{
	#region Member Variables
	/// <summary>
	/// Character id passed to CreateTutorialCharacterProcess on page 107. The PlayerPrefs key
	/// "is10672Reward" tracks that grant: 1 or 2 while it is pending, and 3 once page 107 has run.
	/// </summary>
	public const int _TUTORIAL_CHAR2 = 10672;

	public enum EPage
	{
		Page_96_Logined = 96,
	}

	/// <summary>
	/// Assigned at the start of every ProcessTutorial run. Update and OnDisable dereference it, so
	/// they rely on EnterPanel having started a run first.
	/// </summary>
	GameMain m_maingame;
	public UIPanelAnimActivity m_animActivity;
	public GameObject m_backBlack;
	public UILabel m_step1TalkLabel;
	public UISprite m_step1TalkTex1;
	public UISprite m_step1TalkTex2;
	public UILabel m_step5TalkLabel;
	public GameObject m_step8Next;
	public GameObject m_step5Next;
	public GameObject m_step15Friend;
	public GameObject m_step15Start;
	/// <summary>
	/// Overlay objects addressed by fixed indices from 0 up to 44, so the array needs at least 45
	/// entries. The hide loop skips null slots, but every index a page turns on must be filled.
	/// </summary>
	public GameObject[] m_step;
	
	/// <summary>
	/// Seconds since the last accepted press. It only grows while no message box is shown and is
	/// reset only when a press is passed on, which spaces accepted presses at least 0.15 s apart.
	/// </summary>
	float m_timerClick;
	/// <summary>
	/// Raised for the length of a ProcessTutorialNext call. Update will not start another one while
	/// it is set.
	/// </summary>
	bool m_isInProcessNext;
	/// <summary>
	/// Equipment slot index used by pages 45 to 47, both in arrAttachEquipInfo and in the
	/// inventory's m_equip list. Both must have more than m_kb entries.
	/// </summary>
	int m_kb = 2;
	#endregion
	
	#region Member Methods
	/// <summary>
	/// Reads the last completed page from the per-login key. An unset key gives 0, so a fresh
	/// account is sent straight into the early bands.
	/// </summary>
	public static int GetCurrentPage()
	{
		int page = PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("CurrentTutorialPage"), 0);
		return page;
	}
	
	/// <summary>
	/// Only sets the value. Nothing here calls PlayerPrefs.Save, so the write reaches disk whenever
	/// PlayerPrefs normally saves.
	/// </summary>
	public static void SetCurrentPage(int page)
	{
		PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("CurrentTutorialPage"), page);
	}
	
	/// <summary>
	/// Unlock act/stage pairs shared by every instance and by the static checks. All zero means
	/// "not loaded yet", and OnDisable sets them back to zero.
	/// </summary>
	static int m_3vs3Act, m_3vs3Stage;
	static int m_deathMatchAct, m_deathMatchStage;
	static int m_5vs5Act, m_5vs5Stage;
	static int m_skillUpAct, m_skillUpStage;
	static int m_promotionAct, m_promotionStage;
	static int m_awakenAct, m_awakenStage;
	/// <summary>
	/// Loads all six pairs in one pass, guarded only by m_3vs3Act. If "Opened3vs3Mode" yields act
	/// 0, the whole block runs again on every call.
	/// </summary>
	static void SetTutorialStageValue()
	{
		if (m_3vs3Act == 0)
		{
			Define.Instance.GetActStageNoFromString(Define.Instance.ExternValue, "Opened3vs3Mode", ref m_3vs3Act, ref m_3vs3Stage);
			Define.Instance.GetActStageNoFromString(Define.Instance.ExternValue, "OpenDeathMatch", ref m_deathMatchAct, ref m_deathMatchStage);
			Define.Instance.GetActStageNoFromString(Define.Instance.ExternValue, "Opened5vs5Mode", ref m_5vs5Act, ref m_5vs5Stage);
			Define.Instance.GetActStageNoFromString(Define.Instance.ExternValue, "OpenSkillUpTutorial", ref m_skillUpAct, ref m_skillUpStage);
			Define.Instance.GetActStageNoFromString(Define.Instance.ExternValue, "OpenPromotionTutorial", ref m_promotionAct, ref m_promotionStage);
			Define.Instance.GetActStageNoFromString(Define.Instance.ExternValue, "OpenAwakenTutorial", ref m_awakenAct, ref m_awakenStage);
		}
	}
	
	/// <summary>
	/// True when any one condition holds. The conditions are tested in the same order ResetPosition
	/// uses to choose a restart page. Example: with a stored page of 50 the first test already
	/// returns true. With a stored page of 120, reward flag 0, and the last clear equal to the 5vs5
	/// unlock point while "isOpened5vs5Mode" is still 0, the third test returns true.
	/// </summary>
	public static bool isRunning()
	{
		SetTutorialStageValue();
		int cpage = GetCurrentPage();
		bool bool_uiTutorial = false;
		int lastAct = GameMain._ClearLastActNo;
		int lastStage = GameMain._ClearLastStageNo;
		int is10672Reward = PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("is10672Reward"), 0);
		if (cpage < 78)
		{
			// The stored page is still inside the base course, which ends below page 78.
			bool_uiTutorial = true;
		}
		else if (is10672Reward > 0 && is10672Reward < 3 && iLogin.Inst.isClearStage(1010, 9) == 1)
		{
			// A reward flag of 1 or 2 means the page-107 character is still owed, but it only
			// counts once stage (1010, 9) reports cleared. Page 107 writes 3, which turns this
			// test off.
			bool_uiTutorial = true;
		}
		else if (m_5vs5Stage > 0 && lastAct == m_5vs5Act && lastStage == m_5vs5Stage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpened5vs5Mode"), 0) == 0)
		{
			// Each mode test needs an unlock stage above zero, the last cleared act and stage
			// equal to that exact point, and the mode's flag still 0. Pages 179/185/191 and
			// 209/218/227 set these flags to 1, so each lesson can fire only once.
			bool_uiTutorial = true;
		}
		else if (m_deathMatchStage > 0 && lastAct == m_deathMatchAct && lastStage == m_deathMatchStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenMuhanBuilding"), 0) == 0)
		{
			bool_uiTutorial = true;
		}
		else if (m_3vs3Stage > 0 && lastAct == m_3vs3Act && lastStage == m_3vs3Stage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpened3vs3Mode"), 0) == 0)
		{
			bool_uiTutorial = true;
		}
		else if (m_skillUpStage > 0 && lastAct == m_skillUpAct && lastStage == m_skillUpStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenSkillUpTutorial"), 0) == 0)
		{
			bool_uiTutorial = true;
		}
		else if (m_promotionStage > 0 && lastAct == m_promotionAct && lastStage == m_promotionStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenPromotionTutorial"), 0) == 0)
		{
			bool_uiTutorial = true;
		}
		else if (m_awakenStage > 0 && lastAct == m_awakenAct && lastStage == m_awakenStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenAwakenTutorial"), 0) == 0)
		{
			bool_uiTutorial = true;
		}
		else if (UIPanelGameResultFailed._NeedSupportGMFriend)
		{
			// A static flag owned by the failed-result panel. ResetPosition maps this same case to
			// page 111.
			bool_uiTutorial = true;
		}
		return bool_uiTutorial;
	}
	
	/// <summary>
	/// Rewinds the stored page to the start of the band it falls in, so that a resumed tutorial
	/// rebuilds a page whose panels ProcessTutorial knows how to open. Pages below 15 are kept as
	/// they are. Example: a stored 45 becomes 41, so page 42 is shown next and checks the equipment
	/// again.
	/// </summary>
	public static void ResetPosition()
	{
		SetTutorialStageValue();
		int lastAct = GameMain._ClearLastActNo;
		int lastStage = GameMain._ClearLastStageNo;
		int is10672Reward = PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("is10672Reward"), 0);
		int cpage = GetCurrentPage();
		// The base course bands end below 78, the same cutoff as in isRunning; a stored 78 goes on
		// to the later lesson checks.
		if (cpage >= 15)
		{
			if (cpage < 20)
			{
				// Stored 15 to 19 becomes 15, so page 16 is shown; it reports progress and may
				// jump ahead to page 31.
				cpage = 15;
			}
			else if (cpage < 28)
			{
				// Stored 20 to 27 becomes 22, so page 23 rebuilds the team step from the main
				// screen.
				cpage = 22;
			}
			else if (cpage < 40)
			{
				// Stored 28 to 39 becomes 30, which shows page 31 (story button on the main
				// screen).
				cpage = 30;
			}
			else if (cpage < 52)
			{
				// Stored 40 to 51 becomes 41, which shows page 42; that page skips to 45 when an
				// item is already equipped.
				cpage = 41;
			}
			else if (cpage < 61)
			{
				// Stored 52 to 60 becomes 51, which shows page 52 and returns to the main screen
				// first.
				cpage = 51;
			}
			else if (cpage < 72)
			{
				// Stored 61 to 71 becomes 63, which shows page 64; that page skips to 75 when the
				// first joined character is already reinforced.
				cpage = 63;
			}
			else if (cpage < 78)
			{
				// Stored 72 to 77 becomes 74, which shows page 75.
				cpage = 74;
			}
			else if (is10672Reward > 0 && is10672Reward < 3)
			{
				// The stored page is 78 or more from here on. A pending reward flag becomes 103,
				// so page 104 opens the free-purchase path.
				cpage = 103;
			}
			else if (lastAct == m_5vs5Act && lastStage == m_5vs5Stage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpened5vs5Mode"), 0) == 0)
			{
				// Becomes 190, so page 191 shows the 5vs5 unlock talk.
				cpage = 190;
			}
			else if (lastAct == m_deathMatchAct && lastStage == m_deathMatchStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenMuhanBuilding"), 0) == 0)
			{
				// Becomes 184, so page 185 shows the unlock talk for the mode behind
				// "isOpenMuhanBuilding".
				cpage = 184;
			}
			else if (lastAct == m_3vs3Act && lastStage == m_3vs3Stage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpened3vs3Mode"), 0) == 0)
			{
				// Becomes 178, so page 179 shows the 3vs3 unlock talk.
				cpage = 178;
			}
			else if (lastAct == m_skillUpAct && lastStage == m_skillUpStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenSkillUpTutorial"), 0) == 0)
			{
				// Becomes 205, so page 206 starts the skill lesson from the team button.
				cpage = 205;
			}
			else if (lastAct == m_promotionAct && lastStage == m_promotionStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenPromotionTutorial"), 0) == 0)
			{
				// Becomes 214, so page 215 starts the promotion lesson.
				cpage = 214;
			}
			else if (lastAct == m_awakenAct && lastStage == m_awakenStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenAwakenTutorial"), 0) == 0)
			{
				// Becomes 223, so page 224 starts the awaken lesson.
				cpage = 223;
			}
			else if (UIPanelGameResultFailed._NeedSupportGMFriend)
			{
				// Becomes 111, so page 112 waits for the team panel and offers the friend support
				// step.
				cpage = 111;
			}
		}
		// Written even when nothing changed. A stored page of 78 or more that matches no test is
		// kept unchanged.
		SetCurrentPage(cpage);
	}
	
	#region MonoBehaviour Event Methods
	/// <summary>
	/// Takes the message box and loading panel from GameMain, because Update watches them to decide
	/// when presses may count. It also turns on the panel's own collider.
	/// </summary>
	void Awake()
	{
		OnAwake();
		m_panel_msgbox = GameMain.GetGameMain().m_panel_msgbox;
		m_panel_loading = GameMain.GetGameMain().m_panel_loading;
		gameObject.collider.enabled = true;
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnEnable()
	{
	}
	
	/// <summary>
	/// Undoes what a run changed in shared state: the forced free price set by page 104, the click
	/// timing value that Update keeps raising, and the link GameMain holds to this panel. The
	/// unlock pairs are zeroed so the next isRunning call reloads them.
	/// </summary>
	void OnDisable()
	{
		UIShopContents._isPriceFreeForced1_0 = false;
		UIEventListener._OnClickEnabledTime = 0.0f;
		m_maingame.m_panelTutorial = null;
		m_3vs3Act = m_3vs3Stage = 0;
		m_deathMatchAct = m_deathMatchStage = 0;
		m_5vs5Act = m_5vs5Stage = 0;
		m_skillUpAct = m_skillUpStage = 0;
		m_promotionAct = m_promotionStage = 0;
		m_awakenAct = m_awakenStage = 0;
	}
	
	/// <summary>
	/// Takes input only while no message box is shown. Then it holds
	/// UIEventListener._OnClickEnabledTime at 100, and a press counts once 0.15 s have passed and
	/// no loading panel is up. While a message box is open, the value is set back to 0.
	/// </summary>
	void Update()
	{
		if (!m_maingame.m_panel_msgbox.gameObject.activeSelf)
		{
			UIEventListener._OnClickEnabledTime = 100.0f;
			m_timerClick += Time.deltaTime;
			if (m_timerClick >= 0.15f && !m_isInProcessNext)
			{
				if (InputHelper.IsPressed && !m_maingame.m_panel_loading.gameObject.activeSelf)
				{
					m_timerClick = 0.0f;
					ProcessTutorialNext();
				}
			}
		}
		else
		{
			UIEventListener._OnClickEnabledTime = 0.0f;
		}
	}
	#endregion

	#region Custom Event Methods
	#region Popup Event Methods
	/// <summary>
	/// Message box answers are ignored by this panel.
	/// </summary>
	public override void ReponseMessageBox(int clickType)
	{
	}
	#endregion

	/// <summary>
	/// Starts with no page argument, so nothing is written and the page shown is the stored page
	/// plus one.
	/// </summary>
	public override void EnterPanel()
	{
		m_popuppanelEntered = true;
		StartCoroutine(ProcessTutorial());
	}
	
	/// <summary>
	/// Fills the shared talk box (step 0) with the text and puts the sprite named guy on the first
	/// portrait, hiding the second. Step 7, the next button, follows isNextBtn. Callers use it only
	/// after ProcessTutorial's hide loop, which would otherwise switch these off again.
	/// </summary>
	void SetTalkEvent(string guy, string msg, bool isNextBtn)
	{
		m_step1TalkLabel.text = msg;
		m_step1TalkTex2.gameObject.SetActive(false);
		m_step1TalkTex1.gameObject.SetActive(true);
		m_step1TalkTex1.spriteName = guy;
		m_step1TalkTex1.MakePixelPerfect();
		m_step[0].SetActive(true);
		m_step[7].SetActive(isNextBtn);
	}
	
	/// <summary>
	/// Same talk box as SetTalkEvent, but it shows the second portrait instead of the first.
	/// </summary>
	void SetTalkEvent2(string guy, string msg, bool isNextBtn)
	{
		m_step1TalkLabel.text = msg;
		m_step1TalkTex1.gameObject.SetActive(false);
		m_step1TalkTex2.gameObject.SetActive(true);
		m_step1TalkTex2.MakePixelPerfect();
		m_step[0].SetActive(true);
		m_step[7].SetActive(isNextBtn);
	}
	
	/// <summary>
	/// Builds the character at grade 0 and passes it to the mix result screen through that panel's
	/// static fields, marked as a Headhunting result. Then it triggers the "12CharacterMixResult"
	/// scene. If CreateCharacter fails, nothing is shown.
	/// </summary>
	void CreateTutorialCharacter(int idnr)
	{
		iCharacterInfo cinfo;
		if (StaticData.Instance.CreateCharacter(idnr, out cinfo, 0))
		{
			UIPanelCharacterMixResult._cinfo = cinfo;
			UIPanelCharacterMixResult._isSuccess = UIPanelCharacterMixResult.MixResultType.Headhunting;
			UIPanelCharacterMixResult._isMailboxReceive = 0L;
			UIPanelCharacterMixResult._AgainGacha = 0;
			UIPanelCharacterMixResult._isCharacterExcept = true;
			UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "12CharacterMixResult");
			UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
		}
	}
	
	/// <summary>
	/// When grade is above 0 and a Muhan_BT_Char row exists for the id, the new character's skills
	/// are reordered with SetSkillSort before it is handed to the "22TutorialCharacterProcess"
	/// scene. Pages 20 and 107 then wait for the mix result panel to appear.
	/// </summary>
	void CreateTutorialCharacterProcess(int idnr, int grade = 0)
	{
		iCharacterInfo cinfo;
		if (StaticData.Instance.CreateCharacter(idnr, out cinfo, grade))
		{
			StaticData.iMuhan_BT_Char charInfo;
			if (grade > 0 && StaticData.Instance.GetMuhan_BT_Char(idnr, out charInfo))
			{
				cinfo.Skill = GameMain.SetSkillSort(charInfo, cinfo);
			}
			UIPanelTutorialCharacterProcess._cinfo = cinfo;
			UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "22TutorialCharacterProcess");
			UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
		}
	}
	#endregion
	
	/// <summary>
	/// Builds one page. A positive isNextPage is stored first, so calling it with 30 saves 30 and
	/// shows page 31. Several pages start a fresh run of this coroutine from inside themselves;
	/// each new run hides every step again before building its page.
	/// </summary>
	IEnumerator ProcessTutorial(int isNextPage = 0)
	{
		if (isNextPage > 0)
		{
			SetCurrentPage(isNextPage);
		}
		
		m_maingame = GameMain.GetGameMain();
		// all disable
		foreach (GameObject go in m_step)
		{
			if (go != null && go.activeSelf)
			{
				go.SetActive(false);
			}
		}
		// Page to build. Example: a stored 22 builds page 23.
		int cpage = GetCurrentPage() + 1;
		switch (cpage)
		{
		case 15:
			// The start character id comes from extern values. Page 15 writes no progress here; it
			// moves on when ProcessTutorialNext finds the object tagged "TutorialNext".
			CreateTutorialCharacter(Define.Instance.ExternValue.GetInt32("BaseStartCharacterIDX"));
			break;
		case 16:			
			{
				StartCoroutine(ProgressTutorialPacket(cpage));
				// When join slot 1 already holds a character, the shop and team steps are skipped
				// by storing 30, so page 31 comes next.
				if (iLogin.Inst.ArrJoinChars[1].CharID > 0)
				{
					StartCoroutine(ProcessTutorial(30));
				}
				else
				{
					UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "1Main");
					UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
					// Gives the main scene 0.2 s to come up before the dark backdrop and talk box
					// are shown over it.
					yield return new WaitForSeconds(0.2f);
					m_maingame.playAudioClip("Tutorial_Page16.ogg", false);
					m_backBlack.SetActive(true);
					SetTalkEvent("TutorialGuy", Localization.instance.Get("Page16"), true);
				}
			}
			break;
		case 17:
			m_maingame.playAudioClip("Tutorial_Page17.ogg", false);
			SetTalkEvent("TutorialGuy", Localization.instance.Get("Page17"), false);
			m_step[1].SetActive(true);
			m_backBlack.SetActive(false);
			break;
		case 18:
			UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "20Shop");
			UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
			// Polls every 0.2 s until a shop panel exists, then waits another 0.6 s before showing
			// step 2. None of these polling loops has a timeout.
			while ((UIPanelShop)Object.FindObjectOfType(typeof(UIPanelShop)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.6f);
			m_maingame.playAudioClip("Tutorial_Page18.ogg", false);
			SetTalkEvent("TutorialGuy", Localization.instance.Get("Page18"), false);
			m_step[2].SetActive(true);
			break;
		case 19:
			// Switches the shop to tab 1, the same tab that page 18 asks the player to tap.
			m_maingame.m_panelMain.GetPanelShop().onClickTabButton(m_maingame.m_panelMain.GetPanelShop().m_BtnTabs[1].gameObject);
			yield return new WaitForSeconds(0.2f);
			m_maingame.playAudioClip("Tutorial_Page19.ogg", false);
			m_step5TalkLabel.text = Localization.instance.Get("Page19");
			m_step[3].SetActive(true);
			m_step[4].SetActive(true);
			break;
		case 20:
			// Gives character 10402 at grade 3, then waits until the result panel exists.
			CreateTutorialCharacterProcess(10402, 3);
			while ((UIPanelCharacterMixResult)Object.FindObjectOfType(typeof(UIPanelCharacterMixResult)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			break;
		case 107:
			CreateTutorialCharacterProcess(_TUTORIAL_CHAR2, 3);
			while ((UIPanelCharacterMixResult)Object.FindObjectOfType(typeof(UIPanelCharacterMixResult)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			// Marks the reward as given. That stops isRunning's reward test, and a later page 104
			// takes its skip path.
			PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("is10672Reward"), 3);
			break;
		case 21:
		case 108:
			UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "20Shop");
			UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
			yield return new WaitForSeconds(0.2f);
			// Pages 21 and 108 share this setup, but only page 21 has a voice clip. The text key
			// is built from the page number, for example "Page108".
			if (cpage == 21)
			{
				m_maingame.playAudioClip("Tutorial_Page21.ogg", false);
			}
			m_backBlack.SetActive(true);
			SetTalkEvent("TutorialGirl", Localization.instance.Get("Page" + cpage), true);
			break;
		case 22:
			m_backBlack.SetActive(false);
			m_step[5].SetActive(true);
			break;
		case 23:
		case 64:
		case 82:
		case 206:
		case 215:
		case 224:
			// Pages 64 and 82 may skip their lesson: 64 stores 74 (showing page 75) when the first
			// joined character has ReinforceLvl above 0, and 82 stores 92 (showing page 93) when
			// that character's level is above 3 or there are fewer than 7 characters. The break
			// inside the if leaves the switch, so the team step is not shown.
			if (cpage == 64)
			{
				if (iLogin.Inst.ArrJoinChars[0].ReinforceLvl > 0)
				{
					StartCoroutine(ProcessTutorial(74));
					break;
				}
			}
			else if (cpage == 82)
			{
				if (iLogin.Inst.ArrJoinChars[0].Lev > 3 || iLogin.Inst.ArrChars.Count < 7)
				{
					StartCoroutine(ProcessTutorial(92));
					break;
				}
			}
			// if not main, move main
			if (UIPanelAnimScene._PanelsLayer.Count > 1)
			{
				UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "1Main");
				UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
			}
			yield return new WaitForSeconds(0.2f);
			m_step[6].SetActive(true);
			break;
		case 24:
			// Opens the team screen by method name through SendMessage on the main panel.
			m_maingame.m_panelMain.SendMessage("onClickTeamComposition", m_maingame.m_panelMain.m_BtnTeam);
			while ((UIPanelTeam)Object.FindObjectOfType(typeof(UIPanelTeam)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.2f);
			m_maingame.playAudioClip("Tutorial_Page24.ogg", false);
			m_backBlack.SetActive(true);
			SetTalkEvent("TutorialGirl", Localization.instance.Get("Page24"), true);
			break;
		case 25:
			m_backBlack.SetActive(false);
			m_step[8].SetActive(true);
			break;
		case 26:
			// Opens the info panel of the first character whose PartyIdx is 0. The portrait object
			// name gets a two-digit index, so i = 3 finds "CustomDragContent000003". The inner
			// break only leaves the for loop. With one character or no match, no step appears.
			if (iLogin.Inst.ArrChars.Count > 1)
			{
				for (int i = 0; i < iLogin.Inst.ArrChars.Count; i++)
				{
					if (iLogin.Inst.ArrChars[i].PartyIdx == 0)
					{
						m_maingame.m_panelMain.GetPanelTeamList().onClickCharacterPortrait(GameObject.Find("CustomDragContent0000" + i.ToString("D2")));
						yield return new WaitForSeconds(0.3f);
						m_step[9].SetActive(true);
						break;
					}
				}
			}
			break;
		case 27:
			StartCoroutine(ProgressTutorialPacket(cpage));
			UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "11Team");
			UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
			while ((UIPanelTeam)Object.FindObjectOfType(typeof(UIPanelTeam)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.5f);
			m_step[10].SetActive(true);
			break;
		case 28:
			{
				// Puts the team panel in enter mode 1, clicks empty slot 1, and polls until joined
				// slot 1 is active. It then stores 28 by itself and moves on to page 29, because
				// ProcessTutorialNext gives page 28 no tap target.
				UIPanelTeam panel = m_maingame.m_panelMain.GetPanelTeam();
				panel.setTeamEnterMode(1);
				panel.onClickEmptyJoinSlot(panel.m_objCharEmpty[1].gameObject);
				while (true)
				{
					yield return new WaitForSeconds(0.2f);
					if (panel.m_joinedChar[1].gameObject.activeSelf)
					{
						break;
					}
				}
			}
			StartCoroutine(ProcessTutorial(cpage));
			break;
		case 29:
			m_backBlack.SetActive(true);
			m_maingame.playAudioClip("Tutorial_Page29.ogg", false);
			SetTalkEvent("TutorialGirl", Localization.instance.Get("Page29"), true);
			break;
		case 30:
		case 92:
			m_backBlack.SetActive(false);
			m_step[5].SetActive(true);
			break;
		case 31:
			// if not main, move main
			if (UIPanelAnimScene._PanelsLayer.Count > 1)
			{
				UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "1Main");
				UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
			}
			yield return new WaitForSeconds(0.2f);
			m_step[11].SetActive(true);
			break;
		case 32:
		case 53:
		case 76:
		case 94:
			m_maingame.m_panelMain.onClickPlayStoryMode(m_maingame.m_panelMain.m_BtnStartStory);
			while ((UIPanelMainAct)Object.FindObjectOfType(typeof(UIPanelMainAct)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.7f);
			m_step[12].SetActive(true);
			break;
		case 33:
		case 54:
		case 77:
		case 95:
			// Picks the step overlay for each page: 33 uses step 13, 54 and 95 use step 21, and 77
			// uses step 35. Only page 95 starts the stage list scrolled, at 0.293.
			int stepID = (cpage == 33) ? 13 : (cpage == 54) ? 21 : (cpage == 77) ? 35 : 21;
			UIPanelMainStage._RevervedScrollValue = (cpage == 95) ? 0.293f : 0f;
			m_maingame.m_panelMain.GetPanelMainAct().onClickActContents(GameObject.Find("CustomContents0001"));
			while ((UIPanelMainStage)Object.FindObjectOfType(typeof(UIPanelMainStage)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.6f);
			m_step[stepID].SetActive(true);
			break;
		case 34:
		case 78:
		case 96:
			// Picks the stage entry to select: page 34 uses entry 0000, page 78 uses 0002 and page
			// 96 uses 0003.
			string tg = (cpage == 34) ? "CustomContents0000" : (cpage == 78) ? "CustomContents0002" : "CustomContents0003";
			m_maingame.m_panelMain.GetPanelMainStage().onClickSelectStage(GameObject.Find(tg));
			while ((UIPanelMainTeam)Object.FindObjectOfType(typeof(UIPanelMainTeam)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.5f);
			// Step 14 is shown in its start-button form, with the friend hint hidden.
			m_step[14].SetActive(true);
			m_step15Friend.SetActive(false);
			m_step15Start.SetActive(true);
			break;
		case 35:
		case 58:
		case 79:
		case 97:
		case 115:
			// Presses the team screen's start button directly and shows no overlay. The page then
			// waits until the game hands control back.
			m_maingame.m_panelMain.GetPanelMainTeam().onClickGameStart(m_maingame.m_panelMain.GetPanelMainTeam().m_BtnStart);
			break;
		case 42:
			// Looks at the first six attach slots of the first joined character. Any item there
			// skips to page 45 by storing 44.
			iEquip[] inv = iLogin.Inst.ArrJoinChars[0].arrAttachEquipInfo;
			bool isFindEquip = false;
			for (int i = 0; i < 6; i++)
			{
				if (inv != null && inv[i].ID > 0)
				{
					isFindEquip = true;
					break;
				}
			}
			if (isFindEquip)
			{
				StartCoroutine(ProcessTutorial(44));
			}
			else
			{
				// if not main, move main
				if (UIPanelAnimScene._PanelsLayer.Count > 1)
				{
					UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "1Main");
					UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
				}
				yield return new WaitForSeconds(0.2f);
				m_step[15].SetActive(true);
			}
			break;
		case 43:
			m_maingame.m_panelMain.onClickEquip(m_maingame.m_panelMain.m_BtnEquip);
			while ((UIPanelInventoryMain)Object.FindObjectOfType(typeof(UIPanelInventoryMain)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.5f);
			m_step[16].SetActive(true);
			break;
		case 44:
			m_maingame.m_panelMain.GetPanelInventoryMain().GetInvenItemList().onClickCharacterPortrait(GameObject.Find("CustomInvenContents0000"));
			yield return new WaitForSeconds(0.2f);
			m_step[17].SetActive(true);
			break;
		case 45:
			// If any of the first six slots holds an item with ReinforceLvl above 0, the
			// strengthen steps are skipped by storing 51 (showing page 52).
			iEquip[] inv2 = iLogin.Inst.ArrJoinChars[0].arrAttachEquipInfo;
			bool isEnchant = false;
			for (int i = 0; i < 6; i++)
			{
				if (inv2 != null && i < inv2.Length && inv2[i].ID > 0 && inv2[i].ReinforceLvl > 0)
				{
					isEnchant = true;
					break;
				}
			}
			if (isEnchant)
			{
				StartCoroutine(ProcessTutorial(51));
			}
			else
			{
				// Reopens the inventory when it is missing and allows it 1.5 s to appear before
				// its right-hand item panel is used.
				if (m_maingame.m_panelMain.GetPanelInventoryMain() == null)
				{
					m_maingame.m_panelMain.onClickEquip(m_maingame.m_panelMain.m_BtnEquip);
					yield return new WaitForSeconds(1.5f);
				}
				UIPanelInventoryItemMain itemMain = m_maingame.m_panelMain.GetPanelInventoryMain().GetInvenItemMainRight();
				itemMain.onClickEquip(itemMain.m_BtnEquip);
				while (true)
				{
					yield return new WaitForSeconds(0.2f);
					// Waits until slot m_kb holds an item. ProcessTutorialNext checks the same
					// slot before it lets page 45 move on.
					if (iLogin.Inst.ArrJoinChars[0].arrAttachEquipInfo[m_kb].ID > 0)
					{
						break;
					}
				}
				m_maingame.playAudioClip("Tutorial_Page45.ogg", false);
				SetTalkEvent("TutorialGirl", Localization.instance.Get("Page45"), true);
			}
			break;
		case 46:
			m_step[27].SetActive(true);
			break;
		case 47:
			UIPanelInventoryChar inven = m_maingame.m_panelMain.GetPanelInventoryMain().GetInvenChar();
			// Opens the equipped item in slot m_kb, which is the slot filled on page 45.
			inven.onClickEquipSlot(inven.m_equip[m_kb].gameObject);
			yield return new WaitForSeconds(0.3f);
			m_step[28].SetActive(true);
			break;
		case 48:
			UIPanelInventoryItemMain inven2 = m_maingame.m_panelMain.GetPanelInventoryMain().GetInvenItemMainLeft();
			inven2.onClickStrengthen(inven2.m_BtnStrengthen);
			yield return new WaitForSeconds(0.3f);
			m_step[29].SetActive(true);
			break;
		case 49:
			UIPanelInventoryStrengthen inven3 = m_maingame.m_panelMain.GetPanelInventoryMain().GetInvenStrengthen();
			inven3.onClickStrengthen(inven3.m_BtnStrengthen);
			// Waits for the strengthen result popup. Page 49's tap target is that popup's OK
			// button.
			while ((UIPanelInventoryPopupResult)Object.FindObjectOfType(typeof(UIPanelInventoryPopupResult)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.5f);
			m_step[30].SetActive(true);
			break;
		case 50:
			// Reports page 50, reloads the inventory scene, closes the strengthen view and hides a
			// leftover result popup if one is found, before the talk box is shown.
			StartCoroutine(ProgressTutorialPacket(cpage));
			UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "11InventoryMain");
			UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
			yield return new WaitForSeconds(0.5f);
			UIPanelInventoryStrengthen inven4 = m_maingame.m_panelMain.GetPanelInventoryMain().GetInvenStrengthen();
			inven4.onClickClose(inven4.m_BtnClose);
			yield return new WaitForSeconds(0.3f);
			UIPanelInventoryPopupResult panel2 = (UIPanelInventoryPopupResult)Object.FindObjectOfType(typeof(UIPanelInventoryPopupResult));
			if (panel2 != null)
			{
				panel2.gameObject.SetActive(false);
			}
			m_maingame.playAudioClip("Tutorial_Page50.ogg", false);
			SetTalkEvent("TutorialGirl", Localization.instance.Get("Page50"), true);
			break;
		case 51:
			m_step[31].SetActive(true);
			break;
		case 52:
			if (UIPanelAnimScene._PanelsLayer.Count > 1)
			{
				UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "1Main");
				UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
			}
			while ((UIPanelMain)Object.FindObjectOfType(typeof(UIPanelMain)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.5f);
			m_step[11].SetActive(true);
			break;
		case 55:
			m_maingame.m_panelMain.GetPanelMainStage().onClickSelectStage(GameObject.Find("CustomContents0001"));
			while ((UIPanelMainTeam)Object.FindObjectOfType(typeof(UIPanelMainTeam)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.5f);
			// When the first game friend still has refresh time left, it stores 56 and shows page
			// 57 (start without a friend). Otherwise a talk is shown, and page 56 shows the friend
			// selector next.
			if (iLogin.Inst.FindRemainRefreshTime(iLogin.Inst.ArrGameFriends[0].i64PID) > 0)
			{
				StartCoroutine(ProcessTutorial(56));
			}
			else
			{
				m_maingame.playAudioClip("Tutorial_Page55.ogg", false);
				m_backBlack.SetActive(true);
				SetTalkEvent("TutorialGirl", Localization.instance.Get("Page55"), true);
			}
			break;
		case 56:
		// Step 14 is shown in its friend form, with the start button hidden; pages 57 and 114 swap
		// it back.
		case 113:
			m_backBlack.SetActive(false);
			m_step[14].SetActive(true);
			m_step15Friend.SetActive(true);
			m_step15Start.SetActive(false);
			break;
		case 57:
		case 114:
			m_step[14].SetActive(true);
			m_step15Friend.SetActive(false);
			m_step15Start.SetActive(true);
			break;
		case 65:
			m_maingame.m_panelMain.SendMessage("onClickTeamComposition", m_maingame.m_panelMain.m_BtnTeam);
			while ((UIPanelTeam)Object.FindObjectOfType(typeof(UIPanelTeam)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.7f);
			m_step[22].SetActive(true);
			break;
		case 66:
			m_maingame.m_panelMain.GetPanelTeam().onClickTabs(m_maingame.m_panelMain.GetPanelTeam().m_BtnTabs[3].gameObject);
			while ((UIPanelCharacterEnchant)Object.FindObjectOfType(typeof(UIPanelCharacterEnchant)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.7f);
			SetTalkEvent("TutorialGirl", Localization.instance.Get("Page66"), true);
			break;
		case 67:
		case 85:
			m_step[23].SetActive(true);
			break;
		case 68:
		case 86:
			// Opens the info panel of the first portrait in the list.
			m_maingame.m_panelMain.GetPanelTeamList().onClickCharacterPortrait(GameObject.Find("CustomDragContent000000"));
			while ((UIPanelCharacterInfo)Object.FindObjectOfType(typeof(UIPanelCharacterInfo)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.5f);
			m_step[9].SetActive(true);
			break;
		case 69:
			m_maingame.m_panelMain.GetPanelCharacterInfo().onClickSelect(m_maingame.m_panelMain.GetPanelCharacterInfo().m_BtnSelect);
			while ((UIPanelCharacterEnchant)Object.FindObjectOfType(typeof(UIPanelCharacterEnchant)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.5f);
			m_step[23].SetActive(true);
			break;
		case 70:
			m_maingame.m_panelMain.GetPanelTeamList().onClickCharacterPortrait(GameObject.Find("CustomDragContent000000"));
			yield return new WaitForSeconds(0.5f);
			m_step5TalkLabel.text = Localization.instance.Get("Page70");
			// Shows the second label box (step 4) with steps 24 and 25. Page 70's tap target is
			// m_step5Next.
			m_step[4].SetActive(true);
			m_step[24].SetActive(true);
			m_step[25].SetActive(true);
			break;
		case 71:
			m_step[26].SetActive(true);
			break;
		case 72:
			m_maingame.m_panelMain.GetPanelCharacterEnchant().onClickEnchantOK(m_maingame.m_panelMain.GetPanelCharacterEnchant().m_BtnEnchantOK);
			while ((UIPanelCharacterEnchantResult)Object.FindObjectOfType(typeof(UIPanelCharacterEnchantResult)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.6f);
			m_step[32].SetActive(true);
			break;
		case 73:
			StartCoroutine(ProgressTutorialPacket(cpage));
			// Reports the page first, then presses OK on the enchant result panel and waits for
			// the enchant panel to return.
			Object.FindObjectOfType<UIPanelCharacterEnchantResult>().onClickOK(Object.FindObjectOfType<UIPanelCharacterEnchantResult>().m_BtnOK);
			while ((UIPanelCharacterEnchant)Object.FindObjectOfType(typeof(UIPanelCharacterEnchant)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.5f);
			SetTalkEvent("TutorialGirl", Localization.instance.Get("Page73"), true);
			break;
		case 74:
			m_backBlack.SetActive(false);
			m_step[5].SetActive(true);
			break;
		case 75:
			// if not main, move main
			if (UIPanelAnimScene._PanelsLayer.Count > 1)
			{
				UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "1Main");
				UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
			}
			yield return new WaitForSeconds(0.4f);
			m_step[11].SetActive(true);
			break;
		case 83:
		case 207:
		case 216:
		case 225:
			m_maingame.m_panelMain.SendMessage("onClickTeamComposition", m_maingame.m_panelMain.m_BtnTeam);
			while ((UIPanelTeam)Object.FindObjectOfType(typeof(UIPanelTeam)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.7f);
			// Pages 83, 207, 216 and 225 share the team screen opening but point at different
			// tabs, through steps 36, 41, 43 and 44.
			if (cpage == 83)
			{
				m_step[36].SetActive(true);
			}
			else if (cpage == 207)
			{
				m_step[41].SetActive(true);
			}
			else if (cpage == 216)
			{
				m_step[43].SetActive(true);
			}
			else if (cpage == 225)
			{
				m_step[44].SetActive(true);
			}
			break;
		case 84:
			m_maingame.m_panelMain.GetPanelTeam().onClickTabs(m_maingame.m_panelMain.GetPanelTeam().m_BtnTabs[1].gameObject);
			while ((UIPanelCharacterLevelUp)Object.FindObjectOfType(typeof(UIPanelCharacterLevelUp)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.7f);
			SetTalkEvent("TutorialGirl", Localization.instance.Get("Page84"), true);
			break;
		case 87:
			m_maingame.m_panelMain.GetPanelCharacterInfo().onClickSelect(m_maingame.m_panelMain.GetPanelCharacterInfo().m_BtnSelect);
			while ((UIPanelCharacterLevelUp)Object.FindObjectOfType(typeof(UIPanelCharacterLevelUp)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.5f);
			m_step[37].SetActive(true);
			break;
		case 88:
			yield return new WaitForSeconds(0.1f);
			m_step5TalkLabel.text = Localization.instance.Get("Page88");
			m_step[4].SetActive(true);
			m_step[38].SetActive(true);
			m_step[25].SetActive(true);
			break;
		case 89:
			m_step[26].SetActive(true);
			break;
		case 90:
			// Confirms the level-up, waits for its result panel, and then shows step 32, the same
			// overlay the enchant result uses.
			m_maingame.m_panelMain.GetPanelCharacterLvUp().onClickLevelUpOK(m_maingame.m_panelMain.GetPanelCharacterLvUp().m_BtnLevelUpOK);
			while ((UIPanelCharacterLevelUpResult)Object.FindObjectOfType(typeof(UIPanelCharacterLevelUpResult)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.6f);
			m_step[32].SetActive(true);
			break;
		case 91:
			StartCoroutine(ProgressTutorialPacket(cpage));
			Object.FindObjectOfType<UIPanelCharacterLevelUpResult>().onClickOK(Object.FindObjectOfType<UIPanelCharacterLevelUpResult>().m_BtnOK);
			while ((UIPanelCharacterLevelUp)Object.FindObjectOfType(typeof(UIPanelCharacterLevelUp)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.5f);
			SetTalkEvent("TutorialGirl", Localization.instance.Get("Page91"), true);
			break;
		case 93:
			// if not main, move main
			if (UIPanelAnimScene._PanelsLayer.Count > 1)
			{
				UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "1Main");
				UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
			}
			yield return new WaitForSeconds(0.2f);
			m_step[11].SetActive(true);
			break;
		case 104:
			// A flag of 3 or more stores 108, so the next page is 109. No case builds page 109, so
			// the default branch deactivates the panel. Otherwise the flag is set to 2, shop
			// prices are forced free until OnDisable, and the main screen's shop step 39 is shown.
			int is10672Reward = PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("is10672Reward"), 0);
			if (is10672Reward >= 3)
			{
				StartCoroutine(ProcessTutorial(108));
			}
			else
			{
				PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("is10672Reward"), 2);
				UIShopContents._isPriceFreeForced1_0 = true;
				if (UIPanelAnimScene._PanelsLayer.Count > 1)
				{
					UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "1Main");
					UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
				}
				yield return new WaitForSeconds(0.3f);
				m_step[39].SetActive(true);
			}
			break;
		case 105:
			m_maingame.m_panelMain.onClickStore(m_maingame.m_panelMain.m_BtnShop);
			while ((UIPanelShop)Object.FindObjectOfType(typeof(UIPanelShop)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.4f);
			m_step5TalkLabel.text = Localization.instance.Get("Page105");
			m_step[3].SetActive(true);
			m_step[4].SetActive(true);
			break;
		case 106:
			// Opens the purchase confirmation for the hiring shop item with ID 101, passing its
			// list index as _Kind. If no such item exists, no step is shown.
			UIPanelShopConfirm._Category = 1;
			for (int i = 0; i < StaticData.Instance.GetHiringShop.Count; i++)
			{
				iShopItem si = StaticData.Instance.GetHiringShop[i];
				if (si.ID == 101)
				{
					UIPanelShopConfirm._Kind = i;
					UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "100ShopConfirm");
					UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
					while ((UIPanelShopConfirm)Object.FindObjectOfType(typeof(UIPanelShopConfirm)) == null)
					{
						yield return new WaitForSeconds(0.2f);
					}
					yield return new WaitForSeconds(0.4f);
					m_step[40].SetActive(true);
					break;
				}
			}
			break;
		case 112:
			while ((UIPanelMainTeam)Object.FindObjectOfType(typeof(UIPanelMainTeam)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.3f);
			// With friend refresh time left it stores 101, which leads to page 102. That page
			// falls to the default branch and deactivates the panel.
			if (iLogin.Inst.FindRemainRefreshTime(iLogin.Inst.ArrGameFriends[0].i64PID) > 0)
			{
				StartCoroutine(ProcessTutorial(101));
			}
			else
			{
				m_backBlack.SetActive(true);
				SetTalkEvent("Stronger7", Localization.instance.Get("Page112"), true);
			}
			break;
		case 179:
		case 185:
		case 191:
			// Reports the page, sets the matching mode's opened flag so that isRunning stops
			// choosing it, and points at the mode button with step 18, 19 or 20.
			StartCoroutine(ProgressTutorialPacket(cpage));
			// if not main, move main
			if (UIPanelAnimScene._PanelsLayer.Count > 1)
			{
				UIPanelAnimActivity.InsertActivityTriggerScene(m_animActivity.gameObject, "1Main");
				UIPanelAnimActivity.AnimActivityTriggerEvent(m_animActivity.gameObject);
			}
			yield return new WaitForSeconds(0.5f);
			m_maingame.playAudioClip("Tutorial_Page" + cpage + ".ogg", false);
			SetTalkEvent2("TutorialGirl", Localization.instance.Get("Page" + cpage), false);
			if (cpage == 179)
			{
				PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("isOpened3vs3Mode"), 1);
				m_step[18].SetActive(true);
			}
			else if (cpage == 185)
			{
				PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("isOpenMuhanBuilding"), 1);
				m_step[19].SetActive(true);
			}
			else
			{
				PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("isOpened5vs5Mode"), 1);
				m_step[20].SetActive(true);
			}
			break;
		case 180:
			m_maingame.m_panelMain.onClick3vs3Match(m_maingame.m_panelMain.m_Btn3vs3);
			// Opens the mode screen and deactivates this panel, which ends the run and triggers
			// the OnDisable cleanup. Page 180 is normally skipped, because page 179's tap goes to
			// page 194.
			base.gameObject.SetActive(false);
			break;
		case 186:
			m_maingame.m_panelMain.onClickDeathMatch(m_maingame.m_panelMain.m_BtnDeathMatch);
			base.gameObject.SetActive(false);
			break;
		case 192:
			m_maingame.m_panelMain.onClick5vs5Math(m_maingame.m_panelMain.m_BtnArena);
			base.gameObject.SetActive(false);
			break;
		case 194:
			m_maingame.m_panelMain.onClick3vs3Match(m_maingame.m_panelMain.m_Btn3vs3);
			while ((UIPanelVS)Object.FindObjectOfType(typeof(UIPanelVS)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.5f);
			SetTalkEvent2("TutorialGirl", Localization.instance.Get("Page" + cpage), true);
			break;
		case 195:
			// When PvP slot 0 is already filled, it stores 200, which leads to page 201. That page
			// falls to the default branch and closes the tutorial.
			if (iLogin.Inst.ArrPvPChars[0].CharID > 0)
			{
				StartCoroutine(ProcessTutorial(200));
			}
			else
			{
				m_step[6].SetActive(true);
			}
			break;
		case 196:
			StartCoroutine(ProgressTutorialPacket(cpage));
			m_maingame.m_panelMain.GetPanelVS().onClickTeam(m_maingame.m_panelMain.GetPanelVS().m_BtnTeam);
			while ((UIPanelVSTeam)Object.FindObjectOfType(typeof(UIPanelVSTeam)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.6f);
			SetTalkEvent2("TutorialGirl", Localization.instance.Get("Page" + cpage), true);
			break;
		case 197:
			m_backBlack.SetActive(false);
			m_step[33].SetActive(true);
			break;
		case 198:
			// Like page 26, but it opens the first listed character whose PvPBattleTeamIdx is 0,
			// with the portrait name built from its two-digit index.
			List<iCharacterInfo> arrChars = m_maingame.m_panelMain.GetPanelTeamList().GetArrChars();
			if (arrChars.Count > 0)
			{
				for (int i = 0; i < arrChars.Count; i++)
				{
					if (arrChars[i].PvPBattleTeamIdx == 0)
					{
						m_maingame.m_panelMain.GetPanelTeamList().onClickCharacterPortrait(GameObject.Find("CustomDragContent0000" + i.ToString("D2")));
						yield return new WaitForSeconds(0.3f);
						m_step[9].SetActive(true);
						break;
					}
				}
			}
			break;
		case 199:
			m_maingame.m_panelMain.GetPanelCharacterInfo().onClickVSTeamEnter(m_maingame.m_panelMain.GetPanelCharacterInfo().m_BtnVSTeamEnter);
			while ((UIPanelVSTeam)Object.FindObjectOfType(typeof(UIPanelVSTeam)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.6f);
			m_step[34].SetActive(true);
			break;
		case 200:
			UIPanelVSTeam panel3 = m_maingame.m_panelMain.GetPanelVSTeam();
			// Clicks PvP empty slot 0 and polls until joined slot 0 is active before the talk box
			// is shown.
			panel3.onClickEmptyJoinSlot(panel3.m_objCharEmpty[0].gameObject);
			while (true)
			{
				yield return new WaitForSeconds(0.2f);
				if (panel3.m_joinedChar[0].gameObject.activeSelf)
				{
					break;
				}
			}
			SetTalkEvent2("TutorialGirl", Localization.instance.Get("Page" + cpage), true);
			break;
		case 208:
			m_maingame.m_panelMain.GetPanelTeam().onClickTabs(m_maingame.m_panelMain.GetPanelTeam().m_BtnTabs[2].gameObject);
			while ((UIPanelCharacterSkill)Object.FindObjectOfType(typeof(UIPanelCharacterSkill)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.7f);
			m_step5TalkLabel.text = Localization.instance.Get("Page208");
			m_step[4].SetActive(true);
			m_step[42].SetActive(true);
			break;
		case 209:
			m_maingame.m_panelMain.GetPanelCharacterSkill().onClickHelp(m_maingame.m_panelMain.GetPanelCharacterSkill().m_BtnHelp);
			// The lesson flag is set before the wait. The page then stores 209 by itself, and page
			// 210 falls to the default branch and closes the panel; pages 218 and 227 end the same
			// way.
			PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("isOpenSkillUpTutorial"), 1);
			yield return new WaitForSeconds(0.6f);
			StartCoroutine(ProcessTutorial(cpage));
			break;
		case 217:
			m_maingame.m_panelMain.GetPanelTeam().onClickTabs(m_maingame.m_panelMain.GetPanelTeam().m_BtnTabs[4].gameObject);
			while ((UIPanelCharacterMix)Object.FindObjectOfType(typeof(UIPanelCharacterMix)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.7f);
			m_step5TalkLabel.text = Localization.instance.Get("Page217");
			m_step[4].SetActive(true);
			m_step[42].SetActive(true);
			break;
		case 218:
			m_maingame.m_panelMain.GetPanelCharacterMix().onClickHelp(m_maingame.m_panelMain.GetPanelCharacterMix().m_BtnHelp);
			PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("isOpenPromotionTutorial"), 1);
			yield return new WaitForSeconds(0.6f);
			StartCoroutine(ProcessTutorial(cpage));
			break;
		case 226:
			m_maingame.m_panelMain.GetPanelTeam().onClickTabs(m_maingame.m_panelMain.GetPanelTeam().m_BtnTabs[5].gameObject);
			while ((UIPanelCharacterOverEnchant)Object.FindObjectOfType(typeof(UIPanelCharacterOverEnchant)) == null)
			{
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.7f);
			m_step5TalkLabel.text = Localization.instance.Get("Page226");
			m_step[4].SetActive(true);
			m_step[42].SetActive(true);
			break;
		case 227:
			m_maingame.m_panelMain.GetPanelCharacterOverEnchant().onClickHelp(m_maingame.m_panelMain.GetPanelCharacterOverEnchant().m_BtnHelp);
			PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("isOpenAwakenTutorial"), 1);
			yield return new WaitForSeconds(0.6f);
			StartCoroutine(ProcessTutorial(cpage));
			break;
		default:
			// Any page without its own case closes the tutorial, which also runs the OnDisable
			// cleanup.
			this.gameObject.SetActive(false);
			break;
		}
		yield return null;
	}
	
	/// <summary>
	/// Chooses the object that must be tapped to pass the stored page plus one. Only a touch inside
	/// that object, or a case that sets forcedClick after its own hit test, calls ProcessTutorial.
	/// A page whose target stays null cannot be passed by tapping.
	/// </summary>
	void ProcessTutorialNext()
	{
		m_isInProcessNext = true;
		int cpage = GetCurrentPage() + 1;
		GameObject go = null;
		bool forcedClick = false;
		bool click_sound = true;
		switch (cpage)
		{
		case 15:
			// Page 15 waits for whatever object carries the "TutorialNext" tag, the same tag pages
			// 20 and 107 use.
			go = GameObject.FindWithTag("TutorialNext");
			break;
		case 16:
			go = m_step8Next;
			m_maingame.stopAudioClip("Tutorial_Page16.ogg");
			break;
		case 17:
			go = m_maingame.m_panelTop.m_BtnGameMoney;
			break;
		case 18:
			go = m_maingame.m_panelMain.GetPanelShop().m_BtnTabs[1].gameObject;
			click_sound = false;
			break;
		case 19:
		case 105:
			// For pages 19 and 105 the target is the buy button of the shop entry named
			// "Contents01". With no such entry, go stays null and the tap is ignored.
			UIShopContents[] sc = ((UIShopContents[])Object.FindObjectsOfType(typeof(UIShopContents)));
			if (sc != null && sc.Length > 0)
			{
				foreach (UIShopContents shopContents in sc)
				{
					if (shopContents.gameObject.name == "Contents01")
					{
						go = shopContents.m_BtnBuy;
						break;
					}
				}
			}
			break;
		case 20:
		case 107:
			go = GameObject.FindWithTag("TutorialNext");
			break;
		case 21:
			go = m_step8Next;
			m_maingame.stopAudioClip("Tutorial_Page21.ogg");
			break;
		case 22:
			go = m_maingame.m_panelMain.GetPanelShop().m_BtnClose;
			break;
		case 23:
		case 64:
		case 82:
		case 206:
		case 215:
		case 224:
			go = m_maingame.m_panelMain.m_BtnTeam;
			break;
		case 24:
			go = m_step8Next;
			m_maingame.stopAudioClip("Tutorial_Page24.ogg");
			break;
		case 25:
			go = GameObject.Find("CustomDragContent000001");
			click_sound = false;
			break;
		case 26:
			go = m_maingame.m_panelMain.GetPanelCharacterInfo().m_BtnTeamEnter;
			break;
		case 27:
			go = GameObject.Find("CharEmpty2");
			break;
		// No target is set: page 28 moves on by itself once its slot is filled.
		case 28:
			break;
		case 29:
			go = m_step8Next;
			m_maingame.stopAudioClip("Tutorial_Page29.ogg");
			break;
		case 30:
			go = m_maingame.m_panelMain.GetPanelTeam().m_BtnClose;
			break;
		case 31:
		case 52:
		case 75:
		case 93:
			go = m_maingame.m_panelMain.m_BtnStartStory;
			click_sound = false;
			break;
		case 32:
		case 53:
		case 76:
		case 94:
			go = GameObject.Find("CustomContents0001");
			click_sound = false;
			break;
		case 33:
			go = GameObject.Find("CustomContents0000");
			click_sound = false;
			break;
		case 34:
		case 78:
		case 96:
			go = m_maingame.m_panelMain.GetPanelMainTeam().m_BtnStart;
			click_sound = false;
			break;
		case 42:
			go = m_maingame.m_panelMain.m_BtnEquip;
			break;
		case 43:
			go = GameObject.Find("CustomInvenContents0000");
			click_sound = false;
			break;
		case 44:
			go = m_maingame.m_panelMain.GetPanelInventoryMain().GetInvenItemMainRight().m_BtnEquip;
			click_sound = false;
			break;
		case 45:
			// The next button only counts once slot m_kb holds an item.
			if (iLogin.Inst.ArrJoinChars[0].arrAttachEquipInfo[m_kb].ID > 0)
			{
				go = m_step8Next;
				m_maingame.stopAudioClip("Tutorial_Page45.ogg");
			}
			break;
		case 46:
			go = m_maingame.m_panelMain.GetPanelInventoryMain().GetInvenChar().m_equip[m_kb].gameObject;
			click_sound = false;
			break;
		case 47:
			go = m_maingame.m_panelMain.GetPanelInventoryMain().GetInvenItemMainLeft().m_BtnStrengthen;
			click_sound = false;
			break;
		case 48:
			go = m_maingame.m_panelMain.GetPanelInventoryMain().GetInvenStrengthen().m_BtnStrengthen;
			click_sound = false;
			break;
		case 49:
			// The OK button only counts after the result popup reports that it has entered. Before
			// that, go is cleared.
			UIPanelInventoryPopupResult panel2 = (UIPanelInventoryPopupResult)Object.FindObjectOfType(typeof(UIPanelInventoryPopupResult));
			if (panel2 != null)
			{
				UIPanelInventoryPopupResult popuppanel2 = (UIPanelInventoryPopupResult)Object.FindObjectOfType(typeof(UIPanelInventoryPopupResult));
				go = popuppanel2.m_BtnCenterOK;
				if (!popuppanel2.IsPopupPanelEntered)
				{
					go = null;
				}
			}
			break;
		case 50:
			go = m_step8Next;
			m_maingame.stopAudioClip("Tutorial_Page50.ogg");
			break;
		case 51:
			go = m_maingame.m_panelMain.GetPanelInventoryMain().GetInvenChar().m_BtnClose;
			break;
		case 54:
			go = GameObject.Find("CustomContents0001");
			click_sound = false;
			break;
		case 55:
			go = m_step8Next;
			m_maingame.stopAudioClip("Tutorial_Page55.ogg");
			break;
		case 56:
		case 113:
			GameObject contents = GameObject.Find("CustomDragableContents0000");
			if (contents != null)
			{
				// For the friend page, a touch on a visible unselect button triggers that button
				// directly. forcedClick then skips the second hit test.
				UIPanelSupportContents supportcontents = contents.transform.FindChild("Contents00(Clone)").GetComponent<UIPanelSupportContents>();
				if (supportcontents.m_BtnUnSelect.activeSelf && Define.Instance.IntersectButtonWithTouch(m_maingame.m_uicamera2d, supportcontents.m_BtnUnSelect))
				{
					forcedClick = true;
					click_sound = false;
					go = supportcontents.m_BtnUnSelect;
					supportcontents.onClickUnSelect(supportcontents.m_BtnUnSelect);
				}
			}
			break;
		case 57:
		case 114:
			go = m_maingame.m_panelMain.GetPanelMainTeam().m_BtnStart;
			click_sound = false;
			break;
		case 65:
			go = m_maingame.m_panelMain.GetPanelTeam().m_BtnTabs[3].gameObject;
			click_sound = false;
			break;
		case 66:
		case 84:
		case 108:
			go = m_step8Next;
			break;
		case 67:
		case 69:
		case 85:
			go = GameObject.Find("CustomDragContent000000");
			click_sound = false;
			break;
		case 68:
		case 86:
			go = m_maingame.m_panelMain.GetPanelCharacterInfo().m_BtnSelect;
			click_sound = false;
			break;
		case 70:
		case 88:
			go = m_step5Next;
			break;
		case 71:
			go = m_maingame.m_panelMain.GetPanelCharacterEnchant().m_BtnEnchantOK;
			click_sound = false;
			break;
		case 72:
			UIPanelCharacterEnchantResult panel3 = (UIPanelCharacterEnchantResult)Object.FindObjectOfType(typeof(UIPanelCharacterEnchantResult));
			if (panel3 != null)
			{
				go = Object.FindObjectOfType<UIPanelCharacterEnchantResult>().m_BtnOK;
				click_sound = false;
			}
			break;
		case 73:
		case 91:
			go = m_step8Next;
			break;
		case 74:
			go = m_maingame.m_panelMain.GetPanelCharacterEnchant().m_BtnClose;
			break;
		case 77:
			go = GameObject.Find("CustomContents0002");
			click_sound = false;
			break;
		case 83:
			go = m_maingame.m_panelMain.GetPanelTeam().m_BtnTabs[1].gameObject;
			click_sound = false;
			break;
		case 87:
			// Scans list entries 000000 to 000004. slevel counts entries already selected, and a
			// touched entry that is not selected is clicked here at once. The page moves on only
			// when four others were already selected and one more was touched. Example: three
			// selected and a tap on a fourth clicks it but stays; a tap on a fifth then advances.
			int slevel = 0;
			GameObject gameobj = null;
			for (int i = 0; i < 5; i++)
			{
				GameObject dragcontent = GameObject.Find("CustomDragContent00000" + i);
				if (dragcontent != null)
				{
					UIPanelTeamCharacterListContent listcont = dragcontent.transform.FindChild("PanelTeamCharacterListContent00(Clone)").GetComponent<UIPanelTeamCharacterListContent>();
					if (!listcont.m_objSelected.activeSelf)
					{
						if (Define.Instance.IntersectButtonWithTouch(m_maingame.m_uicamera2d, dragcontent))
						{
							gameobj = dragcontent;
							m_maingame.m_panelMain.GetPanelTeamList().onClickCharacterPortrait(dragcontent);
						}
					}
					else
					{
						slevel++;
					}
				}
			}
			if (slevel >= 4 && gameobj != null)
			{
				forcedClick = true;
				go = gameobj;
				click_sound = false;
			}
			break;
		case 89:
			go = m_maingame.m_panelMain.GetPanelCharacterLvUp().m_BtnLevelUpOK;
			click_sound = false;
			break;
		case 90:
			UIPanelCharacterLevelUpResult panel4 = (UIPanelCharacterLevelUpResult)Object.FindObjectOfType(typeof(UIPanelCharacterLevelUpResult));
			if (panel4 != null)
			{
				go = Object.FindObjectOfType<UIPanelCharacterLevelUpResult>().m_BtnOK;
				click_sound = false;
			}
			break;
		case 92:
			go = m_maingame.m_panelMain.GetPanelCharacterLvUp().m_BtnClose;
			click_sound = false;
			break;
		case 95:
			go = GameObject.Find("CustomContents0003");
			click_sound = false;
			break;
		case 104:
			go = m_maingame.m_panelMain.m_BtnShop;
			click_sound = false;
			break;
		case 106:
			// Only a touch on the buy confirm button counts for page 106, again confirmed through
			// forcedClick.
			UIShopContents panelConfirm = (UIShopContents)Object.FindObjectOfType(typeof(UIShopContents));
			if (panelConfirm != null)
			{
				if (Define.Instance.IntersectButtonWithTouch(m_maingame.m_uicamera2d, panelConfirm.m_BtnBuyConfirm))
				{
					forcedClick = true;
					click_sound = false;
					go = panelConfirm.m_BtnBuyConfirm;
				}
			}
			break;
		case 112:
			go = m_step8Next;
			m_maingame.stopAudioClip("Tutorial_Page100.ogg");
			break;
		case 179:
			go = m_maingame.m_panelMain.m_Btn3vs3;
			m_maingame.stopAudioClip("Tutorial_Page79.ogg");
			click_sound = false;
			// Jumps ahead so that the 3vs3 tap stores 193 and builds page 194, the VS panel talk,
			// instead of page 180.
			cpage = 193;
			break;
		case 185:
			go = m_maingame.m_panelMain.m_BtnDeathMatch;
			m_maingame.stopAudioClip("Tutorial_Page85.ogg");
			click_sound = false;
			break;
		case 191:
			go = m_maingame.m_panelMain.m_BtnArena;
			m_maingame.stopAudioClip("Tutorial_Page91.ogg");
			click_sound = false;
			break;
		case 194:
			go = m_step8Next;
			break;
		case 195:
			go = m_maingame.m_panelMain.GetPanelVS().m_BtnTeam;
			click_sound = false;
			break;
		case 196:
			go = m_step8Next;
			break;
		case 197:
			go = GameObject.Find("CustomDragContent000000");
			click_sound = false;
			break;
		case 198:
			go = m_maingame.m_panelMain.GetPanelCharacterInfo().m_BtnVSTeamEnter;
			break;
		case 199:
			go = GameObject.Find("CharEmpty1");
			break;
		case 200:
			go = m_step8Next;
			break;
		case 207:
			go = m_maingame.m_panelMain.GetPanelTeam().m_BtnTabs[2].gameObject;
			click_sound = false;
			break;
		case 208:
			go = m_maingame.m_panelMain.GetPanelCharacterSkill().m_BtnHelp;
			click_sound = false;
			break;
		case 216:
			go = m_maingame.m_panelMain.GetPanelTeam().m_BtnTabs[4].gameObject;
			click_sound = false;
			break;
		case 217:
			go = m_maingame.m_panelMain.GetPanelCharacterMix().m_BtnHelp;
			click_sound = false;
			break;
		case 225:
			go = m_maingame.m_panelMain.GetPanelTeam().m_BtnTabs[5].gameObject;
			click_sound = false;
			break;
		case 226:
			go = m_maingame.m_panelMain.GetPanelCharacterOverEnchant().m_BtnHelp;
			click_sound = false;
			break;
		default:
			// A page with no tap rule closes the tutorial, as in ProcessTutorial.
			this.gameObject.SetActive(false);
			break;
		}
		if (go != null)
		{
			// Hit-tests the touch against the target through the 2D UI camera.
			if (forcedClick || Define.Instance.IntersectButtonWithTouch(m_maingame.m_uicamera2d, go))
			{
				if (click_sound)
				{
					m_maingame.playAudioClip("UI_Button.ogg", false);
				}
				// Passing cpage stores it as the finished page and builds cpage plus one.
				StartCoroutine(ProcessTutorial(cpage));
			}
		}
		m_isInProcessNext = false;
	}
	
	/// <summary>
	/// Sets the progress handler again on each call, replacing any earlier one, and sends the page
	/// number as the tutorial id. It runs beside the page coroutine, and the page does not wait for
	/// the reply.
	/// </summary>
	IEnumerator ProgressTutorialPacket(int cpage)
	{
		WebClient.Instance.EventDelegate.OnProgressTutorial = new MuhanServer_NotifyHandler.EventHandler_ProgressTutorial(ProgressTutorialCallback);
		CProgressTutorialRequest pRequest = new CProgressTutorialRequest();
		pRequest.i32TutorialID = cpage;
		WebClient.Instance.Command.ProgressTutorial(pRequest);
		yield return null;
	}
	
	/// <summary>
	/// Replies to the progress request are accepted and otherwise ignored.
	/// </summary>
	void ProgressTutorialCallback(NoneNotify notify)
	{
	}
	#endregion
}
