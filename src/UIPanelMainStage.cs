/*
 * Shows the stage list for the act in GameMain.m_selectAct, either as a story act with a
 * Normal/Hard/Hell choice or as a special act, depending on the static _EnterMode. Awake wires the
 * buttons and the scroll view callbacks, and it seeds a difficulty for the act type when none is
 * stored. EnterPanel resolves the difficulty and target stage through FindLastHardMode, fills the
 * header and initializes the scroll view. It then scrolls toward the selected stage 0.1 s later.
 * The scroll view calls cellForRowAtIndexPath for each row, which fills a UIPanelMainStageContents
 * cell. A difficulty click goes through SetDifficulty, which rewrites the act id and saves the
 * choice, and then reruns EnterPanel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using SytaLin;
using MuhanDefine;

public class UIPanelMainStage : UIPopupPanel
{
	/// <summary>
	/// Must be set before EnterPanel runs. Only story mode and special mode fill the panel; any
	/// other value hides both header parts, leaves the scroll view uninitialized and lets
	/// ResetScrollBar scroll to 0.
	/// </summary>
	public static EGAME_TYPE _EnterMode;
	
	
	public UICustomScrollView m_scrollView;
	public Transform m_childAnimContents;
	
	//! 일반, 하드, 특수 스테이지의 스토리 부분.
	public GameObject	m_storyObject;
	public UILabel		m_storyActNo;
	public UILabel		m_storyTitle;
	public UISprite     m_storyDifficultColor;
	
	
	//! 특수 스테이지의 스페셜 부분.
	public GameObject	m_specialObject;
	public UILabel		m_specialTitle;
	public UILabel      m_specialTimeInfo;
	public UISprite     m_specialTimeInfoBack;
	public GameObject	m_specialNew;
	
	

	// if wish button close panel. tutorial.
	public GameObject m_BtnClose;
	public GameObject m_BtnDropDown;

	public UITogglebox m_BtnNormal;
	public UITogglebox m_BtnHard;
	public UITogglebox m_BtnHell;
	public GameObject m_PopupDropDown;
	public UILabel m_GameLevelLabel;
	public GameObject m_BtnCloseDropDown;

	public GameObject m_BtnDropItemInfo;
	public UILabel m_strRemainCount;
	public GameObject m_colliderBack;

	/// GameObject's Member Variables
	private GameMain m_maingame = null;
	/// <summary>
	/// Set by the difficulty buttons and by EnterPanel, and reset to -1 by FindLastHardMode. The
	/// difficulty actually shown is read from GameMain.m_selectDifficulty.
	/// </summary>
	private int m_selectedDifficult = -1;
	
	/// <summary>
	/// Scroll position to restore while the tutorial is running. ResetScrollBar uses it once in
	/// place of the computed position and then clears it to 0.
	/// </summary>
	public static float _RevervedScrollValue = 0;
	#region GameObject Methods 
	void Awake()
	{
		OnAwake();
		
		
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		/********************************************************************/	
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnDropDown, onClickDropDown);
		Define.Instance.AddClickEventListener(m_BtnNormal.gameObject, onClickNormal);
		Define.Instance.AddClickEventListener(m_BtnHard.gameObject, onClickHard);
		Define.Instance.AddClickEventListener(m_BtnHell.gameObject, onClickHell);
		Define.Instance.AddClickEventListener(m_BtnCloseDropDown, onClickCloseDropDown);

		Define.Instance.AddClickEventListener(m_BtnDropItemInfo, onClickDropItemInfo);

		/********************************************************************/
		m_scrollView.getProfileImage += this.getProfileImageURL;
		m_scrollView.cellForRowAtIndexPath += this.cellForRowAtIndexPath;
		m_scrollView.removeCellContents += this.remove_contents;
		m_scrollView.requestNextInformation += this.requestNextInformation;
		m_scrollView.requestPrevInformation += this.requestPrevInformation;
		m_scrollView.onDragFinished += this.OnDragFinished;
		
		m_scrollView.SetShowMargin( 150 ); // 완전이 보여지는 마진 값 지정 
		
		
		/************************************************************************/
		// 일반이나 하드일때는 현재상태로 난이도 유지한다.
		int actType = Define.Instance.GetGameAct(GameMain.m_selectAct);
		// A difficulty is seeded only when this act type has none yet (-1). The base act is
		// m_selectAct / 10 * 10. For example, with act 32, clearing the last stage of act 30 gives
		// 1, and clearing it in act 31 gives 2, so the later check wins.
		if( GameMain.m_selectDifficulty[actType] == -1 )
		{
			int difficult = 0;
			int stageID = StaticData.Instance.getLastStageID(GameMain.m_selectAct);
			int actID = (GameMain.m_selectAct / 10) * 10 + 0;
			if( iLogin.Inst.isClearStage(actID, stageID) > 0)
				difficult = 1;

			actID = (GameMain.m_selectAct / 10) * 10 + 1;
			if( iLogin.Inst.isClearStage(actID, stageID) > 0)
				difficult = 2;

			GameMain.m_selectDifficulty[actType] = difficult;
		}

		// A running tutorial always starts on Normal, overriding any stored or seeded choice.
		if(m_maingame.m_panelTutorial != null && UIPanelTutorial.isRunning() == true)
		{
			GameMain.m_selectDifficulty[actType] = 0;
		}
	}

	void OnEnable()
	{
		m_maingame.m_panelTop.EnableNickName( false );
		m_maingame.playAudioClip("IN_006.ogg");
	}
	
	void OnDisable()
	{
	}

	void Update()
	{
	}

	
	/// <summary>
	/// With -1, takes the first of the three act variants (base + 0, 1, 2) whose last stage is not
	/// cleared, or 2 if all are cleared; otherwise uses selectDiff as given. It then points
	/// m_selectAct at that variant and m_selectstage at its first uncleared stage counting up from
	/// 1. If every stage is cleared, m_selectstage falls back to the last stage.
	/// </summary>
	void FindLastHardMode( int selectDiff = -1 )
	{
		int lastStageIndex = StaticData.Instance.getLastStageID( GameMain.m_selectAct );
		int difficult = 2;
		
		if( selectDiff == -1 )
		{
			for( int i=0; i<3; i++)
			{
				int actIndex_ = (GameMain.m_selectAct / 10) * 10 + i;
				
				if( iLogin.Inst.isClearStage(actIndex_, lastStageIndex ) == 0)
				{
					difficult = i;
					break;
				}
			}
		}
		else
		{
			difficult = selectDiff;
		}

		int actType = Define.Instance.GetGameAct(GameMain.m_selectAct);
		GameMain.m_selectDifficulty[actType] = difficult;

		GameMain.m_selectAct = (GameMain.m_selectAct / 10)*10 + difficult;
		GameMain.m_selectstage 	= lastStageIndex;
		for( int i= 1; i <= lastStageIndex; i++ )
		{
			if( iLogin.Inst.isClearStage(GameMain.m_selectAct, i) == 0 )
			{
				GameMain.m_selectstage = i;
				break;
			}
		}

		m_selectedDifficult = -1;
	}
	#endregion

	#region Panel state override methods
	public override void EnterPanel()			
	{		
		m_strRemainCount.text = iLogin.Inst.DailySpecialStagePlayCount.ToString();
		
		m_storyObject.SetActive(		_EnterMode == EGAME_TYPE.eGameType_StoryMode			);
		m_specialObject.SetActive(		_EnterMode == EGAME_TYPE.eGameType_SpecialMode	);
		
		
		
		if( _EnterMode == EGAME_TYPE.eGameType_StoryMode )
		{
			// The stored difficulty is passed on, so FindLastHardMode scans clear states only when
			// none is stored yet (-1).
			m_selectedDifficult = GameMain.m_selectDifficulty[Define.Instance.GetGameAct(GameMain.m_selectAct)];
			FindLastHardMode( m_selectedDifficult );

			int actType = Define.Instance.GetGameAct(GameMain.m_selectAct);
			int stageDifficult = GameMain.m_selectDifficulty[actType];
			
#region Toggleboxing
			UITogglebox tbox;

			//normai
			tbox = m_BtnNormal.GetComponent<UITogglebox>();
			if( stageDifficult == 0)
				tbox.isChecked = true ;
			else
				tbox.isChecked = false ;
			
			//hard
			tbox = m_BtnHard.GetComponent<UITogglebox>();
			if( stageDifficult == 1)
				tbox.isChecked = true ;
			else
				tbox.isChecked = false ;

			//hell
			tbox = m_BtnHell.GetComponent<UITogglebox>();
			if( stageDifficult == 2)
				tbox.isChecked = true ;
			else
				tbox.isChecked = false ;
#endregion
			
#region drop down
			// Keeps m_selectAct, the saved preference and the dropdown label in step with the
			// toggles. It also closes the dropdown.
			SetDifficulty( stageDifficult );
#endregion


			iActData actinfo 	= StaticData.Instance.get_actinfo(GameMain.m_selectAct, stageDifficult);	
			
			int actNo = Define.Instance.GetGameAct( GameMain.m_selectAct );
			m_storyActNo.text	= Localization.instance.Get("ActNo", actNo);
			m_storyTitle.text	= Localization.instance.Get(actinfo.CodeName);
			
			// Indexed by difficulty 0 to 2 (Normal, Hard, Hell), so stageDifficult must stay in
			// that range.
			Color[] _highlightColor = new Color[] {
				new Color(0.49803922f, 0.8156863f, 0.19215687f, 1f),
				new Color(0.015686275f, 0.5019608f, 0.7294118f, 1f),
				new Color(0.8745098f, 0.19607843f, 0.11764706f)
			};
			m_storyDifficultColor.color = _highlightColor[stageDifficult];
	
			m_scrollView.initialize(StaticData.Instance.get_stageCount(GameMain.m_selectAct), true);
		}
		else if( _EnterMode == EGAME_TYPE.eGameType_SpecialMode ) 
		{
			// Special acts use their own act info, time label and stage count, with no difficulty
			// handling.
			iActData actinfo	= StaticData.Instance.get_specialactinfo(GameMain.m_selectAct);
			GameMain.SetSpecialActTimeInfo(GameMain.m_selectAct, m_specialTimeInfo,m_specialTimeInfoBack );
			m_specialTitle.text = Localization.instance.Get(actinfo.CodeName);
			m_specialNew.SetActive(true);
			m_scrollView.initialize(StaticData.Instance.get_specialStageCount(GameMain.m_selectAct), true);
		}
		
		Invoke("ResetScrollBar",0.1f);
	}

	public override void ExitPanel()			
	{
		m_popuppanelEntered = false;
	}
	public override void DidEndedAppearAnim()	
	{	
		// The panel counts as entered only after its appear animation ends; ExitPanel clears the
		// flag again.
		m_popuppanelEntered = true;
		m_maingame.ShowLobbyWindowProcess();
	}
	public override void DidEndedExitAnim()		
	{
	}
	#endregion

	#region Panel local methods
	/// <summary>
	/// 스테이지 초기 선택. 기본 값처리 코드.
	/// </summary>
	void ResetScrollBar()
	{
		float dest = 0.005f;
		int count = 0;
		if( _EnterMode == EGAME_TYPE.eGameType_StoryMode )
		{
			count = StaticData.Instance.get_stageCount(GameMain.m_selectAct);
		}
		else if( _EnterMode == EGAME_TYPE.eGameType_SpecialMode )
		{
			count = StaticData.Instance.get_specialStageCount(GameMain.m_selectAct);
		}


		// With three stages or fewer, the list is left at the start (0).
		if( count <= 3 )
		{
			dest = 0.0f;
		}
		else
		{
			int stageno = (int)GameMain.m_selectstage;
			float value = 0.0f; 
			// Stages 1 and 2 keep the start, and stages beyond count - 2 go to the end (0.995).
			// The ones between are spaced evenly.
			if( stageno < 3 )
			{
				value = 0.0f;
			}
			else if( stageno > count - 3 + 1  )
			{
				value = 0.995f;
			}
			else
			{
				// After the edge rows are removed, each step is 1 / (count + 1), since count_per /
				// count reduces to that. Example: 10 stages and stage 5 give count 6 and stageno
				// 2. The step is then 1/7, so value is 1/7 + 2/7 = 3/7, about 0.43.
				count -= 4;
				stageno  -= 3;
				if( 0 <= count ) 
				{
					float count_per = (float)count / (count + 1);
					float onepos_width = count_per / count;
					value = (onepos_width) + stageno * onepos_width ;
				}
				
			}
			
			dest = value;
			
			// The tutorial override applies only when there are more than three stages.
			if( m_maingame.m_panelTutorial != null && UIPanelTutorial.isRunning() == true)
			{
				dest = _RevervedScrollValue;
				_RevervedScrollValue = 0.0f;
			}
		}

		
		StartCoroutine(ScrollExecption(m_scrollView.m_scrollbar, dest));
	}
	
	/// <summary>
	/// Runs as a coroutine, one SmoothDamp step per frame with a 0.1 s smoothing time. It stops by
	/// snapping to the exact target once within 0.001.
	/// </summary>
	IEnumerator ScrollExecption(UIScrollBar scrollBar, float fDestValue)
	{
		float velocity = 0.0f;
		// Starts from the far end (1.0), or from 0.9 when the target is 1.0 or more, so the bar
		// visibly slides to the target.
		scrollBar.scrollValue = (fDestValue >= 1.0f) ? 0.9f : 1.0f;
		while(true)
		{	
			scrollBar.scrollValue = Mathf.SmoothDamp(scrollBar.scrollValue, fDestValue, ref velocity, 0.1f);
			yield return null;
			
			if( Mathf.Abs(scrollBar.scrollValue - fDestValue) <= 0.001f )
			{
				scrollBar.scrollValue = fDestValue;
				break;
			}
		}
	}

	//UICustomScrollView CallbackHandler
	string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
	{//기본으로 돌려줄 기본적인 이미지 이름
		return string.Empty ;
	}
	void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
	{

		if( content.m_cell == null ) return ;

		if( _EnterMode == EGAME_TYPE.eGameType_StoryMode )
		{
			int stageIndex = indexPath+1;
			// Stage data is keyed by act id in the high 16 bits and the 1-based stage number in
			// the low bits. For example, act 12 at row 0 gives 12 * 65536 + 1 = 786433.
			int stageKey = (GameMain.m_selectAct<<16)+stageIndex;
			iStageData stageData;
			if( StaticData.Instance.GetStageData.TryGetValue(stageKey, out stageData ) == true )
			{
				UIPanelMainStageContents cell 	= (UIPanelMainStageContents) content.m_cell ;
				cell.initializeContents(indexPath);
				
				//event 등록
				if( content.GetContentsFlag() == 0 )
				{
					content.SetContentsFlag(1);
					Define.Instance.AddClickEventListener(content.gameObject, onClickSelectStage);
				} 
			}//end if( StaticData.Instance.GetStageData.TryGetValue(stageKey, out stageData ) 
		} // end if(_EnterMode == EGAME_TYPE.eGameType_StoryMode)
		else if(_EnterMode == EGAME_TYPE.eGameType_SpecialMode)
		{
			// Special rows map directly to positions in the special stage list. Rows past its end
			// are left as they are.
			if(indexPath < StaticData.Instance.GetSpecialStage.Count)
			{
				iStageData stageData = StaticData.Instance.GetSpecialStage[indexPath];			
				UIPanelMainStageContents cell 	= (UIPanelMainStageContents) content.m_cell ;
				cell.initializeContentsSpecial(stageData.StageID, indexPath + 1);

				if( content.GetContentsFlag() == 0 )
				{
					content.SetContentsFlag(1);
					Define.Instance.AddClickEventListener(content.gameObject, onClickSelectStage);
				}
			}
		} // end if(_EnterMode == EGAME_TYPE.eGameType_SpecialMode)
	} // end cellForRowAtIndexPath
	
	void remove_contents(UICustomScrollView scrollView, int indexPath)
	{
	}
	
	void requestNextInformation(UICustomScrollView scrollView)
	{
		
	}

	void requestPrevInformation(UICustomScrollView scrollView)
	{
		
	}
	void OnDragFinished()
	{
		
	}

	
	#region Button p/r Action
	void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg");
		// Without DontRequireReceiver, Unity logs an error if nothing on the button handles this
		// message.
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	void onClickDropDown(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg");
		m_PopupDropDown.SetActive(!m_PopupDropDown.activeSelf);
		// Button enable states are refreshed only when this toggle has just opened the dropdown.
		SetDropDownBtn();
	}
	
	void onClickNormal(GameObject go)
	{
		m_maingame.playAudioClip("UI_Select.ogg");
		// Each difficulty button saves the choice and then reruns EnterPanel, which rebuilds the
		// header, toggles and list for the new act variant.
		SetDifficulty(0);
		m_selectedDifficult = 0;
		EnterPanel();
	}
	
	void onClickHard(GameObject go)
	{
		m_maingame.playAudioClip("UI_Select.ogg");
		SetDifficulty(1);
		m_selectedDifficult = 1;
		EnterPanel();
	}
	void onClickHell(GameObject go)
	{
		m_maingame.playAudioClip("UI_Select.ogg");
		SetDifficulty(2);
		m_selectedDifficult = 2;
		EnterPanel();
	}

	void onClickCloseDropDown(GameObject go)
	{
		m_PopupDropDown.SetActive(false);
	}

	void onClickDropItemInfo(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	/// <summary>
	/// Hard unlocks when the last stage of the base act (m_selectAct minus its difficulty) is
	/// cleared, and Hell when the last stage of base + 1 is cleared. Labels of locked buttons turn
	/// gray. This follows the same rule as the seeding in Awake.
	/// </summary>
	void SetDropDownBtn()
	{
		if(m_PopupDropDown.activeSelf == true)
		{
			Define.Instance.SetButtonEnable( m_BtnNormal.gameObject, true );
			

			int difficult = Define.Instance.GetGameDifficulty(GameMain.m_selectAct);
			int actId = GameMain.m_selectAct - difficult;
			int actType = actId;
			int stageIndex = StaticData.Instance.getLastStageID(actType);

			int clearState = iLogin.Inst.isClearStage(actType, stageIndex);
			Define.Instance.SetButtonEnable( m_BtnHard.gameObject, clearState > 0 );			
			UILabel[] uilabel = m_BtnHard.GetComponentsInChildren<UILabel>();
			foreach(UILabel ul in uilabel)
			{
				ul.color = (clearState > 0)? Color.black : Color.gray;
			}

			actType = actId + 1;
			stageIndex = StaticData.Instance.getLastStageID(actType);
			clearState = iLogin.Inst.isClearStage(actType, stageIndex);
			Define.Instance.SetButtonEnable( m_BtnHell.gameObject, clearState > 0 );
			UILabel[] uilabelhell = m_BtnHell.GetComponentsInChildren<UILabel>();
			foreach( UILabel ul in uilabelhell )
			{
				ul.color = (clearState > 0) ? Color.black : Color.gray;
			}
		}
	}
	/// <summary>
	/// Replaces the difficulty part of m_selectAct. For example, if GetGameDifficulty gives 1 for
	/// act 31, choosing 2 yields 32. The choice is stored per act type in GameMain and in
	/// PlayerPrefs. Values other than 0 to 2 leave the label text unchanged.
	/// </summary>
	void SetDifficulty(int nNewDifficulty)
	{
		int difficulty = Define.Instance.GetGameDifficulty(GameMain.m_selectAct);
		GameMain.m_selectAct = GameMain.m_selectAct - difficulty + nNewDifficulty;

		int actType = Define.Instance.GetGameAct(GameMain.m_selectAct);
		GameMain.m_selectDifficulty[actType] = nNewDifficulty;
		PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("ActDifficulty") + actType, nNewDifficulty);
		switch(nNewDifficulty)
		{
		case 0:
			m_GameLevelLabel.text = Localization.instance.Get("Normal");
			break;
		case 1:
			m_GameLevelLabel.text = Localization.instance.Get("Hard");
			break;
		case 2:
			m_GameLevelLabel.text = Localization.instance.Get("Hell");
			break;
		}
		
		m_PopupDropDown.SetActive(false);
	}

	/// <summary>
	/// Lets a tap anywhere on a row act like that cell's entry button, by forwarding to
	/// onClickSelectStageEntry with the entry button as argument.
	/// </summary>
	public void onClickSelectStage(GameObject go)
	{
		UICustomDragPanelContents draggedPanel = go.GetComponent<UICustomDragPanelContents>();
		if(draggedPanel != null)
		{
			UIPanelMainStageContents cell = (UIPanelMainStageContents)draggedPanel.m_cell;
			if( cell != null )
			{
				cell.SendMessage( "onClickSelectStageEntry", cell.m_butEntry );//통합 버튼 호출을 한다.
			}
		}
	}
	#endregion
	#endregion
}
