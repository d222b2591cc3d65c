/*
 * Ranking popup that fills its labels from the shared login data and its own rank fields, and
 * routes its seven buttons and the scroll view's callbacks to handlers in this class. Awake
 * registers all of them once. Entry is deferred: when the inherited m_isEntered flag is set, the
 * next Update clears it and calls SetEntered. SetEntered refreshes the rank, point, round and
 * battle-count labels, sets the prize and charge buttons, and selects the best-ranking view.
 * Update also counts m_HourlyUpdateRemainSec down to zero, and the buttons that leave the popup
 * hand off by sending onAnimActivityTriggerEvent to the clicked object.
 */
using UnityEngine;
using System.Collections;
using MuhanDefine;
using SytaLin;

public class UIPanelRankMuhan : UIPopupPanel 
{
	public GameObject m_BtnClose;
	public GameObject m_BtnShowMyRanking;
	public GameObject m_BtnShowBestRanking;
	public GameObject m_BtnChargeCount;
	public GameObject m_BtnEnterVSRank;
	public GameObject m_BtnShowPrize;
	public GameObject m_BtnGetPrize;
	
	public UILabel m_strRankPersent;
	public UILabel m_strPoint;
	public UILabel m_strBestRound;
	public UILabel m_strSaveRound;
	public UILabel m_strSavePoint;
	public UILabel m_strRemainBattleCount;	// 남은 전투 횟수표시
	public UILabel m_strRemainBattleCountTime;	// 남은 전투 횟수가 생기는데 남은 시간	
	
	public UILabel m_strInitTime;

	// 랭킹 스크롤 뷰
	public UICustomScrollView m_scrollView = null;
	public GameObject m_objRankNone;
	
	GameMain m_maingame = null;
	/// <summary>
	/// Seconds left, lowered by Time.deltaTime in Update; once it reaches or passes zero it is
	/// clamped to 0 and the countdown stops.
	/// </summary>
	float m_HourlyUpdateRemainSec = 0;
	/// <summary>
	/// Rank values read by SetEntered: m_Ranking and m_Percent build the rank label, and
	/// m_WeeklyRank with m_WeeklyIsReward decide whether the prize button is enabled.
	/// </summary>
	int m_RankingPoint = 0;
	int m_Ranking = 0;
	float m_Percent = 0.0f;
	int m_WeeklyRank = 0;
	bool m_WeeklyIsReward = false;
	
	/// <summary>
	/// Reset to -1 by SetEntered just before the best-ranking view is selected.
	/// </summary>
	int m_viewType		= -1;
	
	private void Awake()
	{
		// OnAwake runs first so the base panel is set up before the message box and loading panels
		// are taken from GameMain; OpenMessageBox in onClickChargeCount depends on them.
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnShowMyRanking, onClickShowMyRank );
		Define.Instance.AddClickEventListener(m_BtnShowBestRanking, onClickShowBestRank );
		Define.Instance.AddClickEventListener(m_BtnChargeCount, onClickChargeCount );
		Define.Instance.AddClickEventListener(m_BtnEnterVSRank, onClickEnterVSRank );
		Define.Instance.AddClickEventListener(m_BtnShowPrize, onClickShowPrize );
		Define.Instance.AddClickEventListener(m_BtnGetPrize, onClickGetPrize );

		// Handlers are added with +=, so registering again would make the scroll view call each
		// handler twice; Awake runs once per object, which keeps one registration.
		m_scrollView.getProfileImage += getProfileImageURL;
		m_scrollView.cellForRowAtIndexPath += cellForRowAtIndexPath;
		m_scrollView.removeCellContents += remove_contents;
		m_scrollView.requestNextInformation += requestNextInformation;
		m_scrollView.requestPrevInformation += requestPrevInformation;
	}
	
	private void OnEnable()
	{		
		// Written on every enable, so it replaces whatever value the shared static held before
		// this panel opened.
		UIPanelCharacterInfo._EnterTeamMode = 2;
	}
	
	private void OnDisable()
	{
	}

	private void Update()
	{
		// Clearing the flag before SetEntered makes the refresh happen once per entry rather than
		// every frame.
		if( m_isEntered == true )
		{
			m_isEntered = false;
			SetEntered();
		}
		
		if( m_HourlyUpdateRemainSec > 0.0f ) 
		{
			m_HourlyUpdateRemainSec -= Time.deltaTime;
			
			if( m_HourlyUpdateRemainSec <= 0.0f )
			{
				m_HourlyUpdateRemainSec = 0.0f;				
			}	
		}
	}
	
	public override void ReponseMessageBox( int clickType )
	{
		if( clickType != 1 ) // OK
		{
			return;
		}		
	}
	
	private void SetEntered()
	{
		// 충전까지 남은시간 갱신		
		SetPlayCountLable( iLogin.Inst.RemainChargeInfinityPvEBattleCntSec );
		
		// Enabled only for a positive weekly rank whose reward is not yet taken; a rank of 0 or a
		// taken reward disables it.
		Define.Instance.SetButtonEnable(m_BtnGetPrize, m_WeeklyRank > 0 && !m_WeeklyIsReward);		
		
		string tmpRanking = KeyTextReader.Instance.Get("VSRankMark", m_Ranking);
		// F1 keeps one decimal, so a percent of 12.345 shows as the ranking text followed by
		// "(12.3%)".
		m_strRankPersent.text = tmpRanking + "(" + m_Percent.ToString("F1") + "%)";
		m_strPoint.text = m_RankingPoint.ToString();
		m_strBestRound.text = iLogin.Inst.InfinityPvEBestRound.ToString();
		m_strSaveRound.text = iLogin.Inst.InfinityPvEBestRoundContinued.ToString();
		m_strSavePoint.text = iLogin.Inst.InfinityPvEPointContinued.ToString();
		
		// 베스트랭킹 보이기
		m_viewType = -1;
		// Calling the click handler directly also plays its select sound on every entry.
		onClickShowBestRank( m_BtnShowBestRanking );

		// Five battles is the cap: below it charging is offered, at or above it the button is
		// disabled, matching the guard in onClickChargeCount.
		if(iLogin.Inst.InfinityPvEBattleCnt < 5)
		{
			Define.Instance.SetButtonEnable(m_BtnChargeCount, true);
		}
		else
		{
			Define.Instance.SetButtonEnable(m_BtnChargeCount, false);
		}
	}
	
	public override void EnterPanel()
	{
		m_popuppanelEntered = true;
	}
	
	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}
	
	public override void DidEndedAppearAnim()
	{
	}
	
	public override void DidEndedExitAnim()
	{
	}
	
	private void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
	{
		if (content.m_cell == null)
			return;
	} // func : cellForRowAtIndexPath
	
	private string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
	{
		return "";
	} // func : getProfileImageURL
	
	public void remove_contents(UICustomScrollView scrollView, int indexPath)
	{
	} // func : remove_contents
	
	private void requestNextInformation(UICustomScrollView scrollView)
	{
	} // func : requestNextInformation
	
	private void requestPrevInformation(UICustomScrollView scrollView)
	{
	} // func : requestPrevInformation
		
	/// <summary>
	/// Shows the battle count and the seconds until the next charge as MM:SS.
	/// </summary>
	public void SetPlayCountLable( int remainTime = 0 )
	{
		// 남은 전투 횟수 갱신
		this.m_strRemainBattleCount.text = iLogin.Inst.InfinityPvEBattleCnt.ToString();
		
		// Only the Minutes and Seconds parts are printed, so whole hours drop out: 3725 seconds is
		// 1h 2m 5s and shows as "02:05".
		System.TimeSpan ts = System.TimeSpan.FromSeconds(remainTime);

		m_strRemainBattleCountTime.text = ts.Minutes.ToString("D2") + ":" + ts.Seconds.ToString("D2");
	}
	
	/// <summary>
	/// Coroutine that eases the scrollbar toward fDestValue with SmoothDamp (0.1 s smoothing), one
	/// step per frame; targets of 1 or more are clamped to 1, lower ones are used as given.
	/// </summary>
	IEnumerator ScrollDamp(float fDestValue)
	{
		float fVelocity = 0.0f;
		
		if(fDestValue >= 1.0f)
		{
			fDestValue = 1.0f;
		}
		
		while(true)
		{
			m_scrollView.m_scrollbar.scrollValue = Mathf.SmoothDamp(m_scrollView.m_scrollbar.scrollValue, fDestValue, ref fVelocity, 0.1f);
			yield return null;
			
			// Checked after the yield, so at least one frame passes; within 0.001 the value snaps
			// exactly to the target and the loop ends.
			if( 0.001f >= Mathf.Abs(m_scrollView.m_scrollbar.scrollValue - fDestValue) )
			{
				m_scrollView.m_scrollbar.scrollValue = fDestValue;
				break;
			}
		}
	}
	
	private void onClickClose(GameObject go) //닫기
	{
		m_maingame.playAudioClip("UI_Cancel.ogg");
		// SendMessage without options requires a receiver, so Unity logs an error if nothing on
		// the button handles the message.
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickShowMyRank(GameObject go) //내랭킹
	{
		GameMain.GetGameMain().playAudioClip("UI_Select.ogg");
	}
	
	private void onClickShowBestRank(GameObject go) //베스트랭킹
	{
		GameMain.GetGameMain().playAudioClip("UI_Select.ogg");
	}
	
	private void onClickChargeCount(GameObject go) //충전하기
	{
		if(iLogin.Inst.InfinityPvEBattleCnt >= 5) return;
		
		m_maingame.playAudioClip("UI_Button.ogg");
		// The charge costs 30 diamonds; with fewer, a message box naming the cost is shown and the
		// handler returns.
		int intValue = Mathf.Abs(-30); // 30다이아 충전하기
		
		if (iLogin.Inst.Diamond < intValue)
		{
			OpenMessageBox(KeyTextReader.Instance.Get("NotEnoughBuildingPlayChargeCash", intValue), UIPanelMessageBox.MsgType.MB_OK);
			return;
		}
	}
	
	private void onClickEnterVSRank(GameObject go) //랭킹생성
	{		
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickShowPrize(GameObject go) //보상내용
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickGetPrize(GameObject go) //보상받기
	{
	} // func : onClickGetPrize
}
