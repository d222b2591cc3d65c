/*
 * Drives the act selection popup, which lists story acts or special acts in one of two scroll
 * views. EnterPanel picks the view from the static _SelectMode and fills the list. After a short
 * delay, ResetScrollBar scrolls toward the selected act through the ScrollExecption coroutine. The
 * scroll views call cellForRowAtIndexPath to fill each cell, and cell clicks are passed on to the
 * cell itself. A separate enter button, rechecked every two seconds, reflects the remaining
 * revenge battle counts.
 */
using UnityEngine;
using System.Collections;
using MuhanDefine;
using SytaLin;

public class UIPanelMainAct : UIPopupPanel {
	/// <summary>
	/// This value persists across openings, so the panel reopens on the last chosen tab.
	/// </summary>
	public static EGAME_TYPE			_SelectMode = EGAME_TYPE.eGameType_StoryMode;

	public UICustomScrollView[] m_scrollView ;
	
	public GameObject m_BtnClose;
	public GameObject m_BtnDropItemInfo;
	
	private GameMain m_maingame;
	
	public UITogglebox m_BtnSpecialStory;
	public UITogglebox m_BtnBasicStory;
	
	public UIScrollBar m_scrollBar;
	public GameObject	m_BtnNewStressTapaEnter;
	public UILabel		m_strNewStressTapaCount;
	public UILabel 		m_strRemainSpecialCount;
	
	private int m_specialMainAct = 0;		// 10대륙
	private int m_difficult	= 0;
	private float		m_timerNewTapa = 0f;

	// Use this for initialization
	void Awake () {
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		
		Define.Instance.AddClickEventListener(m_BtnSpecialStory.gameObject, onClickSpecialStory);
		Define.Instance.AddClickEventListener(m_BtnBasicStory.gameObject, onClickBasicStory);
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose );
		Define.Instance.AddClickEventListener(m_BtnDropItemInfo, onClickDropItemInfo );
		Define.Instance.AddClickEventListener(m_BtnNewStressTapaEnter, onClickNewStressTapaEnter );
		
		// Two scroll views are expected: index 0 for story acts and index 1 for special acts.
		for (int scrollView = 0; scrollView < 2 ; ++scrollView) {
			this.m_scrollView[scrollView].getProfileImage += this.getProfileImageURL;
			this.m_scrollView[scrollView].cellForRowAtIndexPath += this.cellForRowAtIndexPath;
			this.m_scrollView[scrollView].removeCellContents += this.remove_contents;
			this.m_scrollView[scrollView].requestNextInformation += this.requestNextInformation;
			this.m_scrollView[scrollView].requestPrevInformation += this.requestPrevInformation;
			this.m_scrollView[scrollView].onDragFinished += this.OnDragFinished;
			this.m_scrollView[scrollView].SetShowMargin(220);
		}
		
		// The interstitial is created only when IsNotVIP and IsCPM_Full both hold and the game
		// type is story or special.
		if (iLogin.Inst.IsNotVIP && iLogin.Inst.IsCPM_Full)
		{
			if (StartGameInfo.GameType == EGAME_TYPE.eGameType_SpecialMode || StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode)
			{
				AdManager.Instance.ADMOB.CreateInstitial();
			}
		}
		
		if (iLogin.Inst.IsCPM_StageEnd)
		{
			AdManager.Instance.ADMOB.ChangeBannerAttrib(Admob.BannerType.iPhoneiPad_320x50, Admob.BannerPosition.TopRight);
		}
	}
	
	void OnEnable () {
		CheckNewStressTapaEnable();
	}

	void CheckNewStressTapaEnable()
	{
		System.TimeSpan timespan = System.DateTime.Now.Subtract(iLogin.Inst.RemainBattleforRevengeStartup);
		bool isOpenLevel = true;

		m_BtnNewStressTapaEnter.SetActive(isOpenLevel);
		if (m_BtnNewStressTapaEnter.activeSelf)
		{
			const int BATTLEFORREVENGE_MAXCNT = 5;
			m_strNewStressTapaCount.text = iLogin.Inst.u8BattleforRevengeCnt.ToString();
			// The button stays pressable while either the free count or the paid count is above
			// zero, but the label shows only the free count.
			Define.Instance.SetButtonEnable(m_BtnNewStressTapaEnter, (iLogin.Inst.u8BattleforRevengeCnt > 0 || iLogin.Inst.u8BattleforRevengeCntForCash > 0));
		}
	}
	
	void CreateNormalActPanel()
	{
		m_scrollView[0].initialize(StaticData.Instance.GetActs[m_difficult].Count + 1, true);
		Invoke ("ResetScrollBar", 0.1f);
	}
	
	void CreateSpecialActPanel()
	{
		m_scrollView[1].initialize(StaticData.Instance.GetSpecialAct.Count, true);
		Invoke ("ResetScrollBar", 0.1f);
	}
	
	void ResetScrollBar()
	{
		float dest = 0.005f;
		int iCount = 0;
		if (_SelectMode == EGAME_TYPE.eGameType_StoryMode)		iCount = StaticData.Instance.GetActs[m_difficult].Count + 1;	// +1은 10대륙 던전을 추가해주기 때문.
		else										iCount = StaticData.Instance.GetSpecialAct.Count;
		if (iCount > 0)
		{
			int count = iCount;
			// Lists of three or fewer stay at the start. Otherwise the selected act number is
			// reduced to its place within a group of ten, with multiples of ten kept as they are:
			// act index 4 gives roundId 5, and index 12 gives roundId 3.
			if (count <= 3)		dest = 0.005f;
			else
			{
				int id = GameMain.m_selectAct + 1;		//idx + 1
				int roundId = (id % 10 == 0) ? id : (id % 10);
				float position = 0.005f;
				// Early places snap to the start and places past count-2 snap to the end.
				if (roundId < 3)			position = 0f;
				else if (roundId > (count-2))		position = 1f;
				else
				{
					// This branch is reached only when count is at least 5, so count is at least 1
					// after subtracting 4. For example, with 10 rows and roundId 5, count becomes
					// 6 and roundId 2, one = 6/7/6 ≈ 0.1429, and position ≈ 0.4286.
					count = count - 4;
					roundId = roundId - 3;
					
					if (0 <= count)
					{
						float one = (((float)count)/(count+1));
						one = one / count;
						position = one + roundId * one;
					}
				}

				dest = position;
			}
		}
		else	dest = 0.005f;
		StartCoroutine ( ScrollExecption(m_scrollBar, dest) );
	}

	public override void EnterPanel(){
		// One tab toggle and one scroll view are active, both following _SelectMode; the drop item
		// button shows only in special mode.
		m_BtnSpecialStory.isChecked = _SelectMode == EGAME_TYPE.eGameType_SpecialMode;
		m_BtnBasicStory.isChecked = !m_BtnSpecialStory.isChecked;
		m_BtnDropItemInfo.SetActive(_SelectMode == EGAME_TYPE.eGameType_SpecialMode );
		
		m_strRemainSpecialCount.text = iLogin.Inst.DailySpecialStagePlayCount.ToString();
		m_scrollView[0].gameObject.SetActive(_SelectMode == EGAME_TYPE.eGameType_StoryMode);
		m_scrollView[1].gameObject.SetActive(!m_scrollView[0].gameObject.activeSelf);
		if (m_scrollView[0].gameObject.activeSelf)
		{
			CreateNormalActPanel();
		}
		else
		{
			CreateSpecialActPanel();
		}

		m_popuppanelEntered = true;
	}
	
	public override void DidEndedAppearAnim (){
	}

	public override void ExitPanel() {
		m_popuppanelEntered = false;
	}

	void Start () {
	}
	
	void Update () {
		m_timerNewTapa += Time.deltaTime;
		// The timer restarts at zero, so the check runs roughly every two seconds.
		if (m_timerNewTapa >= 2f)
		{
			m_timerNewTapa = 0f;
			CheckNewStressTapaEnable();
		}
	}
	
	string getProfileImageURL(UICustomScrollView scrollView, int indexPath) {
		return string.Empty;
	}

	void cellForRowAtIndexPath( UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath )  {
		if( content.m_cell == null ) return;
		
		if (scrollView == this.m_scrollView[0]) {
			if (indexPath < StaticData.Instance.GetActs[m_difficult].Count + 1) {
				UIPanelMainActContents cell = (UIPanelMainActContents)content.m_cell;
				// Story row 0 shows the act in m_specialMainAct with type 1, and later rows shift
				// back by one, so row 3 shows act 2.
				if (indexPath == 0) {
					cell.initialize(m_specialMainAct, 1, m_difficult);
				}
				else {
					cell.initialize(indexPath - 1, 0, m_difficult);
				}
				
				// The flag stops the click listener from being added more than once to the same
				// content object.
				if (content.GetContentsFlag() == 0) {
					content.SetContentsFlag(1);
					Define.Instance.AddClickEventListener(content.gameObject, onClickActContents);
				}
			}
		}
		else {
			if (indexPath < StaticData.Instance.GetSpecialAct.Count) {
				UIPanelMainActContents cell = (UIPanelMainActContents)content.m_cell;
				cell.initialize(indexPath, 1, m_difficult);

				if (content.GetContentsFlag() == 0) {
					content.SetContentsFlag(1);
					Define.Instance.AddClickEventListener(content.gameObject, onClickActContents);
				}
			}
		}
	}
	
	void remove_contents(UICustomScrollView scrollView , int indexPath ) {
		
	}
	
	void requestNextInformation( UICustomScrollView scrollView ) {
		
	}
	
	void requestPrevInformation( UICustomScrollView scrollView ) {
		
	}
	
	void OnDragFinished() {
		
	}
		
	IEnumerator ScrollExecption(UIScrollBar scrollBar, float fDestValue)
	{
		float fVelocity = 0f;
		// Starts from 0.9 when the target is the end and from 1 otherwise, eases toward the target
		// each frame with SmoothDamp over 0.1 s, and snaps once within 0.001.
		scrollBar.scrollValue = (fDestValue >= 1f) ? 0.9f : 1f;
		for (;;)
		{
			scrollBar.scrollValue = Mathf.SmoothDamp(scrollBar.scrollValue, fDestValue, ref fVelocity, 0.1f);
			yield return null;
			if (0.001f >= Mathf.Abs(scrollBar.scrollValue - fDestValue)) {
				scrollBar.scrollValue = fDestValue;
				break;
			}
		}
	}

	public override void ReponseMessageBox (int clickType){
		// This confirms the paid revenge entry from the box tagged 125: depending on the diamond
		// check, it either triggers the enter button or opens the cash purchase scene.
		if (clickType == 1 && UIPanelMessageBox.m_attribute == 125)
		{
			if (iLogin.Inst.Diamond >= -10)
			{
				m_BtnNewStressTapaEnter.SendMessage("onAnimActivityTriggerEvent");
			}
			else
			{
				m_maingame.find_UIPanelAnimScene("100BuyCash").onBeginEvent();
			}
		}
	}
	
	void onClickBasicStory (GameObject go) {
		// Clicking the tab that is already active does nothing, so the list is not rebuilt.
		if (_SelectMode == EGAME_TYPE.eGameType_StoryMode) return;
		
		m_maingame.playAudioClip("UI_Button.ogg", false);
		_SelectMode = EGAME_TYPE.eGameType_StoryMode;
		EnterPanel();
	}
	
	void onClickSpecialStory (GameObject go) {
		if (_SelectMode == EGAME_TYPE.eGameType_SpecialMode) return;
		
		m_maingame.playAudioClip("UI_Button.ogg", false);
		_SelectMode = EGAME_TYPE.eGameType_SpecialMode;
		EnterPanel();
	}

	void onClickClose (GameObject go) {
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void onClickDropItemInfo (GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
    public void onClickActContents (GameObject go) {
		UICustomDragPanelContents contents = go.GetComponent<UICustomDragPanelContents>();
		if (contents != null) {
			UIPanelMainActContents sendCell = (UIPanelMainActContents)contents.m_cell;
			if (sendCell != null)
			{
				// The click is passed to the cell's onClickActGoSelectStage along with the content
				// object.
				sendCell.SendMessage("onClickActGoSelectStage", contents.gameObject);
			}
		}
    }
	
	void onClickNewStressTapaEnter( GameObject go )
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		// The free count is used first. With only paid entries left, a confirmation box tagged 125
		// opens; with none, the click only plays the sound.
		if (iLogin.Inst.u8BattleforRevengeCnt > 0)
		{
			go.SendMessage("onAnimActivityTriggerEvent");
		}
		else if (iLogin.Inst.u8BattleforRevengeCntForCash > 0)
		{
			OpenMessageBox( UIPopupPanel.GetErrorMsg(188), UIPanelMessageBox.MsgType.MB_OKCancel, 125, this.gameObject);
		}
	}
}
