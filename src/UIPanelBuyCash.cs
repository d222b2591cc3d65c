/*
 * A popup that offers two ways to get more of one currency: a button that goes to the shop through
 * the top panel, or a video-ad button. OnEnable shows one of two layouts depending on
 * Define.isReviewServer. Closing always runs through onClickClose, which sends a trigger event to
 * the close button. Choosing the ad sets a flag and closes the panel, and OnDisable turns that
 * flag into a start of the "100UnityAds" scene.
 */
using UnityEngine;
using MuhanDefine;

public class UIPanelBuyCash : UIPopupPanel {
	
	public GameObject m_btnClose;
	public GameObject[] m_type;	
	public GameObject m_BtnGoVideoAds;
	public GameObject[] m_BtnGoStore;
	
	private GameMain m_maingame;
	private bool m_isShowAds;
	
	// Use this for initialization
	void Awake () {
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
	}
	
	void Start () {
		Define.Instance.AddClickEventListener(m_btnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnGoVideoAds, onClickGoVideoAds);
		Define.Instance.AddClickEventListener(m_BtnGoStore[0], onClickGoStore);
		
		Define.Instance.AddClickEventListener(m_BtnGoStore[1], onClickGoStore);
	}
	
	void OnEnable() {
		m_type[0].SetActive(Define.isReviewServer);
		// m_type[1] is set from the state m_type[0] was just given, so exactly one of the two
		// layouts is active.
		m_type[1].SetActive(!m_type[0].activeSelf);
	}
	
	void OnDisable() {
		// The ad scene starts here, when the panel is disabled, not in the click handler. The flag
		// is cleared first, so a later disable after a plain close starts nothing.
		if(m_isShowAds){
			m_isShowAds = false;
			UIPanelAnimScene animScene = m_maingame.find_UIPanelAnimScene("100UnityAds");
			animScene.onBeginEvent();	
		}
	}
	
	void Update() {
		if(GameMain.isEscapeKey()) {
			// Escape runs the same close path as the button, with m_btnClose as the sender.
			onClickClose(m_btnClose);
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
	
	void onClickClose(GameObject go) {
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		go.SendMessage ("onAnimActivityTriggerEvent");
	}
	
	void onClickGoStore(GameObject go) {
		m_maingame.m_panelTop.GoShopToCash();
	}
	
	void onClickGoVideoAds(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		m_isShowAds = true;
		// m_btnClose is passed instead of the ad button, so the trigger event reaches the close
		// button's handler.
		onClickClose(m_btnClose);	
	}
}
