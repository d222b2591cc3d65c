/*
 * Shows a popup listing what the selected act can drop, one section per coupon kind. EnterPanel
 * only raises a flag; the next Update sees it and runs SetEnter once, which scales the list and
 * starts CreateDropItemContents. That coroutine shows loading, hides old sections and reads the
 * act's coupon IDs. For each ID above zero, SetDropItemTable loads the coupon's gacha entries and
 * hands them to that section's UIPanelDropItemContents. The scroll camera stays off until building
 * ends, and Escape or the close button triggers the close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


///////////////////////////////////////////////////////////
//		UIPanelDropItemInfo
///////////////////////////////////////////////////////////
// 드랍아이템 정보 창
public class UIPanelDropItemInfo : UIPopupPanel {	
////////////////////////////////////////////////////
//		GameObject
////////////////////////////////////////////////////	
	public GameObject m_BtnClose;
	
////////////////////////////////////////////////////
//		GameObject
////////////////////////////////////////////////////
	private GameMain m_maingame;

////////////////////////////////////////////////////
//		GameObject
////////////////////////////////////////////////////
	public UITable m_listDropItemTable;
	/// <summary>
	/// Section template, cloned when the table has no section for an item type yet.
	/// </summary>
	public GameObject m_dummyObjectDropItem; 
	/// <summary>
	/// Scroll camera object: hidden while sections are rebuilt and on exit, then shown again with
	/// its y reset once building ends.
	/// </summary>
	public GameObject m_CamObj;
		
////////////////////////////////////////////////////
//		UIScrollBar
////////////////////////////////////////////////////
	public UIScrollBar m_scrollbar;
	public UIViewport m_ListViewport;
	
////////////////////////////////////////////////////
//		Camera
////////////////////////////////////////////////////
	public Camera m_orgCamera;
	
////////////////////////////////////////////////////
//		Transform
////////////////////////////////////////////////////
	public Transform	m_panelListContents;

////////////////////////////////////////////////////
//		Unity Method
////////////////////////////////////////////////////	
	// Use this for initialization
	void Awake () {
		// Base setup runs first; the camera, message box and loading panel references come from
		// the GameMain instance, which must exist by then.
		base.OnAwake();
		
		m_maingame					= GameMain.GetGameMain();			
		this.m_orgCamera			= m_maingame.m_uicamera2d;
		this.m_ListViewport.sourceCamera = this.m_orgCamera;
		
		this.m_panel_msgbox 		= m_maingame.m_panel_msgbox;
		m_panel_loading				= m_maingame.m_panel_loading;
		
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
	}
	
////////////////////////////////////////////////////
//		getProfileImageURL
////////////////////////////////////////////////////	
	private string getProfileImageURL(UICustomScrollView scrollView, int indexPath){
		string strURL = string.Empty;

		return strURL;
	}
		
////////////////////////////////////////////////////
//		remove_contents
////////////////////////////////////////////////////	
	public void remove_contents(UICustomScrollView scrollView, int indexPath){
	}
	
////////////////////////////////////////////////////
//		requestNextInformation
////////////////////////////////////////////////////	
	private void requestNextInformation(UICustomScrollView scrollView){
	
	}

////////////////////////////////////////////////////
//		requestPrevInformation
////////////////////////////////////////////////////	
	private void requestPrevInformation(UICustomScrollView scrollView){
	
	}

////////////////////////////////////////////////////
//		OnEnable
////////////////////////////////////////////////////
	void OnEnable()
    {
	}
	
////////////////////////////////////////////////////
//		OnDisable
////////////////////////////////////////////////////
    void OnDisable()
    {
      
    }
	
	
	// Update is called once per frame
	void Update () {
		// Entering is deferred to Update, so SetEnter runs on the first frame after EnterPanel and
		// only once, because it clears the flag.
		if(m_isEntered)
			SetEnter();
		
		// Escape acts like pressing the close button whenever a GameMain was found.
		if (null != m_maingame && m_maingame.isKeyUpEscapeKey())
			onClickClose(m_BtnClose);
	}

////////////////////////////////////////////////////
//		SetEnter
////////////////////////////////////////////////////
	void SetEnter(){
		m_isEntered		= false;

		// The list scale falls as the camera's orthographic size grows: size 1.0 gives scale 1,
		// size 0.8 gives 1.2, and size 2.0 gives 0.
		float fOrgCamSize	= 2.0f - m_orgCamera.orthographicSize;
		m_panelListContents.localScale = new Vector3(fOrgCamSize, fOrgCamSize, 1.0f);
		
		// StartCoroutine runs the coroutine up to its first yield right here, so loading starts
		// and the old sections are hidden before the position reset below.
		StartCoroutine(CreateDropItemContents());
		
		Vector3 vPos	= m_panelListContents.localPosition;
		vPos.y			= 0;
		m_panelListContents.localPosition = vPos;
	}

////////////////////////////////////////////////////
//		EnterPanel
////////////////////////////////////////////////////	
	public override void EnterPanel()
	{
		m_isEntered			= true;
		m_popuppanelEntered = true;
	}
	
////////////////////////////////////////////////////
//		ExitPanel
////////////////////////////////////////////////////	
	public override void ExitPanel()
	{
		m_CamObj.SetActive(false);
		m_popuppanelEntered = false;
	}
	
	public override void DidEndedAppearAnim() {
	
	}
	
////////////////////////////////////////////////////
//		OnClickClose
////////////////////////////////////////////////////	
	void onClickClose(GameObject go){
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		// The close itself is left to whatever receives this message on the button object; by
		// default SendMessage logs an error when no component there handles it.
		go.SendMessage ("onAnimActivityTriggerEvent");
	}
	
////////////////////////////////////////////////////
//		CreateDropItemContents
//////////////////////////////////////////////////// 
	IEnumerator CreateDropItemContents(){
		
		StartNetworkLoading();
		
		m_CamObj.SetActive(false);
		m_scrollbar.scrollValue	= 0;

		// table 비활성화
		for(int j=0; j<3; j++){
			// Hides sections named ListDragDummy00 to ListDragDummy02, so sections from a previous
			// open stay hidden unless rebuilt below.
			string strChildName = "ListDragDummy" + j.ToString("D2");
			Transform gridChildTrans = m_listDropItemTable.gameObject.transform.FindChild(strChildName);
			if (null != gridChildTrans)
				gridChildTrans.gameObject.SetActive(false);
		}
		
		// Waiting a frame lets the hidden sections and the loading display take effect before the
		// table is rebuilt.
		yield return new WaitForEndOfFrame();	
		
		// Difficulty is read per act number, and the act data is fetched for the selected act at
		// that difficulty.
		int actno 						= MuhanDefine.Define.Instance.GetGameAct(GameMain.m_selectAct);
		int difficult  					= GameMain.m_selectDifficulty[actno];
		MuhanDefine.iActData pActData	= StaticData.Instance.get_actinfo(GameMain.m_selectAct, difficult);
		
		int nIndex						= 0;
		
		// 캐릭터 
		if(pActData.CharCouponID > 0){
			// A coupon ID of zero or less means no section of that kind. Only character, equipment
			// and skill stone coupons are read here, built in that order one frame apart.
			SetDropItemTable(nIndex, DropItemType.Type_Character, pActData.CharCouponID);
			yield return new WaitForEndOfFrame();
			nIndex++;
		}
		
		// 장비
		if(pActData.EquipCouponID > 0){
			SetDropItemTable(nIndex, DropItemType.Type_EquipItem, pActData.EquipCouponID);
			yield return new WaitForEndOfFrame();

			nIndex++;
		}
		
		// 스킬 스톤
		if(pActData.SkillStoneCouponID > 0){
			SetDropItemTable(nIndex, DropItemType.Type_SkillStone, pActData.SkillStoneCouponID);
			yield return new WaitForEndOfFrame();

			nIndex++;
		}
			
		m_listDropItemTable.repositionNow	= true;
		
		m_CamObj.SetActive(true);
		Vector3 vNewPos			= m_CamObj.transform.localPosition;
		vNewPos.y				= 0.0f;
		m_CamObj.transform.localPosition	= vNewPos;
		
		// The loading indicator stays up for 0.33 seconds after the camera returns.
		yield return new WaitForSeconds(0.33f);
		
		StopNetworkLoading();
	}
	
////////////////////////////////////////////////////	
//		SetDropItemTable
////////////////////////////////////////////////////
	void SetDropItemTable(int nIndex, DropItemType eType, int nCouponID){
		// A coupon with no gacha entries adds no section; this check also meets
		// UIPanelDropItemContents.initialize's need for a non-empty list.
		List<MuhanDefine.iCouponGachaInfo> ListGachaInfo = new List<MuhanDefine.iCouponGachaInfo>();
		StaticData.Instance.GetCouponGachaInfoz(nCouponID, ref ListGachaInfo);
		
		if(ListGachaInfo.Count > 0)
		{
			// The section name comes from the item type's enum value, not from nIndex, so each
			// type reuses one section across opens; e.g. a type with value 1 uses ListDragDummy01.
			string strChildName = "ListDragDummy" + ((int)eType).ToString("D2");
			Transform gridChildTrans = m_listDropItemTable.gameObject.transform.FindChild(strChildName);
			GameObject gridChildObj	 = null;
			if (null != gridChildTrans)
				gridChildObj = gridChildTrans.gameObject;
			else
				gridChildObj = Instantiate(m_dummyObjectDropItem) as GameObject;
				
			gridChildObj.SetActive(true);
			gridChildObj.name 							= strChildName;
			gridChildObj.transform.parent 				= m_listDropItemTable.transform;
			gridChildObj.transform.localScale 			= Vector3.one;
			gridChildObj.transform.localPosition 		= Vector3.zero;
			
			// The contents component is searched for anywhere beneath the section, not only on its
			// root.
			UIPanelDropItemContents dropItemContents	= gridChildObj.transform.GetComponentInChildren<UIPanelDropItemContents>();
			if (null != dropItemContents){
				dropItemContents.initialize(eType, ref ListGachaInfo);			
			}
			m_listDropItemTable.repositionNow	= true;
		}
	}
}
