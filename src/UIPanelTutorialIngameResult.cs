/*
 * Drives the in-game tutorial shown on the stage result screen. The static isRunning decides after
 * a story stage whether a tutorial sequence applies, and ResetPosition rewinds the shared
 * UIPanelTutorial page to just before that sequence's first page. Trigger act/stage pairs are read
 * lazily from Define.Instance.ExternValue into static fields. Once entered, ProcessTutorial shows
 * the page after the stored one. While no message box is open, Update passes each press to
 * ProcessTutorialNext, which advances only when the touch lands on that page's target button.
 */
using UnityEngine;
using System.Collections;
using MuhanDefine;
using SytaLin;

public class UIPanelTutorialIngameResult : UIPopupPanel 
{
	GameRuns m_maingame = null;
	GameObject m_panelTutorialStance = null;
	
	public UIPanelAnimActivity	m_animActivity		= null;
	public GameObject			m_backBlack			= null;
	
	public UILabel				m_step1TalkLabel	= null;
	public UISprite				m_step1TalkTex		= null;
	public GameObject			m_step2Next			= null;
	public GameObject[]			m_step				= null;

	/// <summary>
	/// Act/stage pairs that trigger each sequence; all stay 0 until SetTutorialStageValue loads
	/// them.
	/// </summary>
	private static int			m_3vs3Act			= 0;
	private static int			m_3vs3Stage			= 0;
	
	private static int			m_deathMatchAct		= 0;
	private static int			m_deathMatchStage	= 0;
	
	private static int			m_5vs5Act			= 0;
	private static int			m_5vs5Stage			= 0;
	
	private static int			m_skillUpAct		= 0;
	private static int			m_skillUpStage		= 0;

	private static int			m_promotionAct		= 0;
	private static int			m_promotionStage	= 0;
	
	private static int			m_awakenAct			= 0;
	private static int			m_awakenStage		= 0;
	
	private static int			m_stanceAct			= 0;
	private static int			m_stanceStage		= 0;
	
	/// <summary>
	/// Only story mode qualifies. Any page below 64 runs; otherwise the first matching stage wins,
	/// and each stage sequence also needs its PlayerPrefs flag still at 0. Branch order decides
	/// ties when two pairs share an act and stage.
	/// </summary>
	public static bool isRunning()
	{
		SetTutorialStageValue();
		
		int curPage = UIPanelTutorial.GetCurrentPage();
		bool isRun = false;
		if (StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode)
		{
			int stageAct	= GameMain._ClearLastActNo;
			int stageNo		= GameMain._ClearLastStageNo;
			
			if( curPage < 64 )
			{
				isRun = true;
			}
			else if (stageAct == 1010 && stageNo == 5 && iLogin.Inst.isClearStage(1010, 5) == 1 )
			{
				isRun = true;
			}
			else if (stageAct == 1010 && stageNo == 9 && iLogin.Inst.isClearStage(1010, 9) == 1 )
			{
				isRun = true;
			}
			else if (stageAct == m_3vs3Act && stageNo == m_3vs3Stage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpened3vs3Mode"), 0) == 0)
			{
				isRun = true;
			}			
			else if (stageAct == m_stanceAct && stageNo == m_stanceStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenStanceTutorial"), 0) == 0)
			{
				isRun = true;
			}
			else if (stageAct == m_deathMatchAct && stageNo == m_deathMatchStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenMuhanBuilding"), 0) == 0)
			{
				isRun = true;
			}
			else if (stageAct == m_5vs5Act && stageNo == m_5vs5Stage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpened5vs5Mode"), 0) == 0)
			{
				isRun = true;
			}
			else if (stageAct == m_skillUpAct && stageNo == m_skillUpStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenSkillUpTutorial"), 0) == 0)
			{
				isRun = true;
			}
			else if (stageAct == m_promotionAct && stageNo == m_promotionStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenPromotionTutorial"), 0) == 0)
			{
				isRun = true;
			}
			else if (stageAct == m_awakenAct && stageNo == m_awakenStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenAwakenTutorial"), 0) == 0)
			{
				isRun = true;
			}
		}
		
		return isRun;
	}
	
	private static void SetTutorialStageValue()
	{
		// Loading is keyed on m_3vs3Act alone, so if that entry yields 0, all seven lookups repeat
		// on every call.
		if (m_3vs3Act == 0)
		{
			Define.Instance.GetActStageNoFromString(Define.Instance.ExternValue, "Opened3vs3Mode", ref m_3vs3Act, ref m_3vs3Stage );
			Define.Instance.GetActStageNoFromString(Define.Instance.ExternValue, "OpenDeathMatch", ref m_deathMatchAct, ref m_deathMatchStage );
			Define.Instance.GetActStageNoFromString(Define.Instance.ExternValue, "Opened5vs5Mode", ref m_5vs5Act, ref m_5vs5Stage );
			Define.Instance.GetActStageNoFromString(Define.Instance.ExternValue, "OpenSkillUpTutorial", ref m_skillUpAct, ref m_skillUpStage );
			Define.Instance.GetActStageNoFromString(Define.Instance.ExternValue, "OpenPromotionTutorial", ref m_promotionAct, ref m_promotionStage );
			Define.Instance.GetActStageNoFromString(Define.Instance.ExternValue, "OpenAwakenTutorial", ref m_awakenAct, ref m_awakenStage );
			Define.Instance.GetActStageNoFromString(Define.Instance.ExternValue, "OpenStanceTutorial", ref m_stanceAct, ref m_stanceStage );
		}
	}
	
	/// <summary>
	/// Does not load the trigger pairs itself; call isRunning first or the stage checks compare
	/// against zeros. The stored page is one before the first page shown, since ProcessTutorial
	/// adds 1: page 30 becomes 39, so page 40 is shown next; page 50 becomes 61, showing 62. With
	/// no match the page is written back unchanged.
	/// </summary>
	public static void ResetPosition()
	{
		int curPage = UIPanelTutorial.GetCurrentPage();
		int stageAct	= GameMain._ClearLastActNo;
		int stageNo		= GameMain._ClearLastStageNo;
		
		if ( curPage < 40 )
		{
			curPage = 39;
		}
		else if( curPage < 63 )
		{
			curPage = 61;
		}
		else if (stageAct == 1010 && stageNo == 5 && iLogin.Inst.isClearStage(1010, 5) == 1 )
		{
			curPage = 99;
		}
		else if (stageAct == 1010 && stageNo == 9 && iLogin.Inst.isClearStage(1010, 9) == 1 )
		{
			curPage = 101;
		}
		else if(stageAct == m_3vs3Act && stageNo == m_3vs3Stage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpened3vs3Mode"), 0) == 0)
		{
			curPage = 176;
		}
		else if(stageAct == m_stanceAct && stageNo == m_stanceStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenStanceTutorial"), 0) == 0)
		{
			curPage = 117;
		}
		else if(stageAct == m_deathMatchAct && stageNo == m_deathMatchStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenMuhanBuilding"), 0) == 0)
		{
			curPage = 182;
		}
		else if(stageAct == m_5vs5Act && stageNo == m_5vs5Stage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpened5vs5Mode"), 0) == 0)
		{
			curPage = 188;
		}
		else if(stageAct == m_skillUpAct && stageNo == m_skillUpStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenSkillUpTutorial"), 0) == 0)
		{
			curPage = 203;
		}
		else if(stageAct == m_promotionAct && stageNo == m_promotionStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenPromotionTutorial"), 0) == 0)
		{
			curPage = 212;
		}
		else if(stageAct == m_awakenAct && stageNo == m_awakenStage && PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isOpenAwakenTutorial"), 0) == 0)
		{
			curPage = 221;
		}
		
		UIPanelTutorial.SetCurrentPage(curPage);
	}
	
	void Awake()
	{
		OnAwake();
		m_panel_msgbox = GameRuns.GetGameRuns().m_panel_msgbox;
		m_panel_loading = GameRuns.GetGameRuns().m_panel_loading;
		
		gameObject.collider.enabled = true;
	}
	
	void Start()
	{
	}
	
	void OnEnable()
	{
	}

	void OnDisable()
	{
	}
	
	void Update()
	{
		// m_maingame is assigned inside ProcessTutorial, which EnterPanel starts; it runs up to
		// its first yield at once, so the field is set once EnterPanel has run.
		if(!m_maingame.m_panel_msgbox.gameObject.activeSelf)
		{
			UIEventListener._OnClickEnabledTime = 0.2f;
			
			if(InputHelper.IsPressed)
			{
				ProcessTutorialNext();
			}
		}
		else
		{
			UIEventListener._OnClickEnabledTime = 0.0f;
		}
	}
	
	public override void ReponseMessageBox(int clickType)
	{
	}
	
	public override void EnterPanel()
	{
		m_popuppanelEntered = true;
		StartCoroutine(ProcessTutorial());
	}
	
	private GameObject CreateUIPanelPrefabs(string filename, string assetBundle, Vector3 pos)
	{
		GameObject prefab = Instantiate(Define.Instance.LoadPrefabFromAssetBundle(filename, assetBundle)) as GameObject;
		prefab.transform.parent = GameRuns.GetGameRuns().m_parentAnchor.transform;
		prefab.transform.localPosition = pos;
		prefab.transform.localScale = new Vector3(1f,1f,1f);
		prefab.SetActive(true);
		return prefab;
	}
	
	/// <summary>
	/// m_step[0] is the talk box and m_step[1] the next-button layer; ProcessTutorial also uses
	/// m_step[2], so the array needs at least three entries.
	/// </summary>
	private void SetTalkEvent(string guy, string msg, bool isNextBtn)
	{
		m_step1TalkLabel.text = msg;
		m_step1TalkTex.gameObject.SetActive(true);
		m_step1TalkTex.spriteName = guy;
		m_step1TalkTex.MakePixelPerfect();
		m_step[0].SetActive(true);
		m_step[1].SetActive(isNextBtn);
	}
	
	private void SetExplainEvent(string msg, bool isNextBtn)
	{
		m_step1TalkLabel.text = msg;
		m_step1TalkTex.gameObject.SetActive(false);
		m_step[0].SetActive(true);
		m_step[1].SetActive(isNextBtn);		
	}
	
	/// <summary>
	/// Passing a page stores it first, so a press on page 40 calls this with 40 and page 41 is
	/// shown. From 39 the flow runs: 40 is a talk page that sends progress; a press shows 41, which
	/// after 0.5 s reveals m_step[2]; a press on go-main shows 42, which presses the result panel's
	/// go-main button.
	/// </summary>
	private IEnumerator ProcessTutorial(int isNextPage = 0)
	{
		if (isNextPage > 0)
		{
			UIPanelTutorial.SetCurrentPage(isNextPage);
		}
		
		m_maingame = GameRuns.GetGameRuns();
		
		// Every step object is hidden first, so each page starts from a clean overlay.
		foreach(GameObject go in m_step)
		{
			if(go != null && go.activeSelf == true)
			{
				go.SetActive(false);
			}
		}
		
		int cpage = UIPanelTutorial.GetCurrentPage() + 1;
		
		switch(cpage)
		{
		// Spawns the scout popup in front of the anchor at z -500 and deactivates this panel.
		case 101:
			GameObject PanelTutorScout = (GameObject)Instantiate( Resources.Load("TestResources/Prefab/Popup/PanelTutorScout"));
			PanelTutorScout.transform.parent = m_maingame.m_parentAnchor.transform;
			PanelTutorScout.transform.localPosition = new Vector3(0f, 0f, -500f);
			PanelTutorScout.transform.localScale = Vector3.one;
			PanelTutorScout.SetActive(true);
			gameObject.SetActive(false);
			break;
		
		case 123:
			if (cpage == 123)
			{
				PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("isOpenStanceTutorial"), 1);
			}
			gameObject.SetActive(false);
			break;

		case 178:
		case 184:
		case 190:
		case 205:
		case 214:
		case 103:
		case 41:
		case 63:
		case 81:
		case 223:
			float waitTime = 0.5f;
			yield return new WaitForSeconds(waitTime);
			m_step[2].SetActive(true);
			break;
		
		case 179:
		case 185:
		case 191:
		case 206:
		case 215:
		case 104:
		case 42:
		case 64:
		case 82:
		case 224:
			// If no result panel exists, nothing happens on this page.
			UIPanelGameResultStage gameStageResult = FindObjectOfType(typeof(UIPanelGameResultStage)) as UIPanelGameResultStage;
			if (gameStageResult != null)
			{
				gameStageResult.OnClickGoMain(gameStageResult.m_btnGoMain);
			}
			break;
		
		case 177:
		case 183:
		case 189:
		case 204:
		case 213:
		case 118:
		case 122:
		case 100:
		case 102:
		case 40:
		case 62:
		case 80:
		case 222:
			// Page 122 reports no progress; every other talk page sends its number to the server.
			if (cpage != 122)
			{
				ProgressTutorialPacket(cpage);
			}
			
			// Talk pages hide the stance overlay created on page 119.
			if (m_panelTutorialStance != null)
			{
				m_panelTutorialStance.SetActive(false);
			}
			
			if (cpage == 102)
			{
				PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("is10672Reward"), 1);
			}
			
			// play tutorial sound
			string soundName = "Tutorial_Page" + cpage.ToString("D2") + ".ogg";
			m_maingame.playAudioClip(soundName);
			
			SetTalkEvent("TutorialGirl", Localization.instance.Get("Page" + cpage), false);
			m_step[1].SetActive(true);
			m_backBlack.SetActive(false);
			break;
		
		case 119:
		case 120:
		case 121:
			if (cpage == 119)
			{
				// The stance overlay is built once on page 119; pages 120 and 121 show their text
				// over it.
				m_panelTutorialStance = CreateUIPanelPrefabs("TutorialStance.prefab", "tutorialData.ab", new Vector3(0f, 0f, -300f));
			}
			
			SetExplainEvent(Localization.instance.Get("Page" + cpage), false);
			m_step[1].SetActive(true);
			m_backBlack.SetActive(false);
			break;
		}
		
		yield return null;
	}
	
	private void ProcessTutorialNext()
	{
		// Uses the same page groups as ProcessTutorial: talk and explain pages wait for
		// m_step2Next, highlight pages wait for the result screen's go-main button. Other pages,
		// such as 101 or 123, leave nextObject null and nothing advances.
		int cpage = UIPanelTutorial.GetCurrentPage() + 1;
		
		GameObject nextObject = null;
		
		switch(cpage)
		{
		case 177:
		case 183:
		case 189:
		case 204:
		case 213:
		case 222:
		case 118:
		case 119:
		case 120:
		case 121:
		case 122:
		case 100:
		case 102:
		case 40:
		case 62:
		case 80:
			// stop tutorial sound
			string soundName = "Tutorial_Page" + cpage.ToString("D2") + ".ogg";
			m_maingame.stopAudioClip(soundName);
			nextObject = m_step2Next;
			break;
		
		case 103:
		case 41:
		case 63:
		case 81:
		case 178:
		case 184:
		case 190:
		case 205:
		case 214:
		case 223:
			UIPanelGameResultStage gameStageResult = FindObjectOfType(typeof(UIPanelGameResultStage)) as UIPanelGameResultStage;
			if (gameStageResult != null)
			{
				nextObject = gameStageResult.m_btnGoMain;
			}
			break;
		}
		
		// A press counts only when it intersects the target under the UI camera; then the current
		// page is stored and the next one shown.
		if (nextObject != null && Define.Instance.IntersectButtonWithTouch(GameRuns.GetGameRuns().m_uicamera, nextObject))
		{
			m_maingame.playAudioClip("UI_Button.ogg");
			StartCoroutine(ProcessTutorial(cpage));
		}
	}
	
	private void ProgressTutorialPacket(int cpage)
	{
		// The callback is set before the request is sent, replacing any earlier one, so the reply
		// reaches ProgressTutorialCallback, which ignores it.
		WebClient.Instance.EventDelegate.OnProgressTutorial = ProgressTutorialCallback;
		
		CProgressTutorialRequest request = new CProgressTutorialRequest();
		request.i32TutorialID = cpage;
		WebClient.Instance.Command.ProgressTutorial(request);
	}

	private void ProgressTutorialCallback(NoneNotify notify)
	{
		return;
	}
}
