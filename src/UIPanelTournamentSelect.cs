/*
 * Popup for choosing a tournament mode, which wires its three buttons when it wakes. The VS and
 * Tower buttons play a sound and store their mode in the static UIPanelTournamentRoom._select_type
 * for the room panel to read. The close button plays a cancel sound and sends the exit-animation
 * message to the clicked object.
 */
using UnityEngine;
using MuhanDefine;

public class UIPanelTournamentSelect : UIPopupPanel
{
	public GameObject m_BtnClose;
	public GameObject m_BtnEnterVS;
	public GameObject m_BtnEnterTower;
	
	private GameMain	m_maingame;
	
	private void Awake()
{
		OnAwake();
		
		m_maingame = GameMain.GetGameMain();
		Define.Instance.AddClickEventListener( m_BtnClose,		 onClickClose );
		Define.Instance.AddClickEventListener( m_BtnEnterVS,	 onClickVSMode );
		Define.Instance.AddClickEventListener( m_BtnEnterTower,	 onClickTower );
	}
	
	private void Start()
	{}
	
	void onClickClose( GameObject go )
	{
		m_maingame.playAudioClip ("UI_Cancel.ogg", false);
		go.SendMessage( "onAnimActivityTriggerEvent" );
	}
	
	void onClickVSMode( GameObject go )
	{
			m_maingame.playAudioClip ("UI_Button.ogg", false);
			UIPanelTournamentRoom._select_type = (int)ConstValue.TOURNAMENT_TYPE.NORMAL;
	}
	void onClickTower( GameObject go )
	{
		m_maingame.playAudioClip ("UI_Button.ogg", false);

		UIPanelTournamentRoom._select_type = (int)ConstValue.TOURNAMENT_TYPE.TOWER;
	}	
}
