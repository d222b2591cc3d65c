/*
 * Tournament room popup that wires its buttons to click handlers when it wakes. Of these handlers,
 * only close and game start do any work. The close handler plays a cancel sound and tells the
 * clicked object to start its exit animation. The static _select_type holds the tournament mode,
 * and UIPanelTournamentSelect writes it before this room is used.
 */
using UnityEngine;


public class UIPanelTournamentRoom : UIPopupPanel
{
	/// <summary>
	/// Static, so the chosen mode stays the same across instances of this panel; it starts as
	/// NORMAL until the select panel changes it.
	/// </summary>
	public static int _select_type = (int)ConstValue.TOURNAMENT_TYPE.NORMAL ;

	public  UICheckbox	 m_BtnShowTotalRank;
	public  UICheckbox	 m_BtnShowKakaoRank;
	public	GameObject	 m_BtnClose;
	public 	GameObject	 m_BtnMyRank;
	public 	GameObject	 m_BtnShowReward;
	
	public 	GameObject	 m_BtnGameStart;
	
	public 	UILabel		 m_strHead;
	
	public 	UILabel		 m_strMyRank;
	public 	UILabel		 m_strMyRankPercent;
	public 	UILabel		 m_strMyScore;
	public 	UILabel	 	 m_strMyState;
	
	public 	UILabel	 	 m_strWeeklyWinCount;
	
	public 	UILabel	 	 m_strPlayCount;
	public 	UILabel	 	 m_strRemainPlayCount;
	
	private GameMain		m_maingame;
	
	/// <summary>
	/// OnAwake runs first for the base popup setup, and the GameMain reference is cached before any
	/// click can reach a handler that uses it.
	/// </summary>
	private void Awake()
	{
		OnAwake();
		
		m_maingame  = GameMain.GetGameMain();
		
		MuhanDefine.Define.Instance.AddClickEventListener( m_BtnShowTotalRank.gameObject, onClickShowTotalRank );
		MuhanDefine.Define.Instance.AddClickEventListener( m_BtnShowKakaoRank.gameObject, onClickShowKakaoRank );
		MuhanDefine.Define.Instance.AddClickEventListener( m_BtnClose, 		   onClickClose);
		MuhanDefine.Define.Instance.AddClickEventListener( m_BtnMyRank,        onClickMyRank );
		MuhanDefine.Define.Instance.AddClickEventListener( m_BtnShowReward,    onClickShowReward );
		MuhanDefine.Define.Instance.AddClickEventListener( m_BtnGameStart,     onClickGameStart );
	}
	
	private void Start ()
	{}
	void onClickShowTotalRank( GameObject go )
	{
	}
	
	
	void onClickShowKakaoRank( GameObject go )
	{
	}
	
	/// <summary>
	/// SendMessage requires a receiver by default, so the close button object must have a method
	/// named onAnimActivityTriggerEvent or Unity logs an error.
	/// </summary>
	void onClickClose( GameObject go )
	{
		m_maingame.playAudioClip ("UI_Cancel.ogg", false);
		go.SendMessage( "onAnimActivityTriggerEvent" );
	}

	void onClickMyRank( GameObject go )
	{
	}
	
	void onClickShowReward( GameObject go )
	{
	}
	
	/// <summary>
	/// At present only plays the button sound.
	/// </summary>
	void onClickGameStart( GameObject go )
	{
		m_maingame.playAudioClip ("UI_Button.ogg", false);
	}
}
