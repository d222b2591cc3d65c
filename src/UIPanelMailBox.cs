/*
 * Shows the player's mail box as a popup with tabs that each filter mails by payment type. On
 * entering, it asks the server for mailbox data unless the static _DonotPacket flag is set. The
 * reply handler recounts the per-tab badges and filters the shared iLogin.Inst.ArrMailBox into
 * m_currentViewingList for the open tab. It then sizes the scroll view, which calls
 * cellForRowAtIndexPath to fill each row from that list. Receiving one mail or all mails goes
 * through the same ReceiveMail handler, which removes the received mails, rebuilds the tab list,
 * and applies the rewards to the player's inventories. It then opens result popups or message
 * boxes.
 */
using UnityEngine;
using System.Collections.Generic;

//***********************************************
//하는일 : 메일 보기에 대한 팝업 UI입니다.
//***********************************************

public class UIPanelMailBox : UIPopupPanel
{
	public GameObject m_contents;
	public GameObject m_BtnClose;
	public GameObject m_BtnGetAll;
        
    public UICustomScrollView m_scrollView;
    public UIScrollBar m_scrollBar;
    public UIDraggablePanel m_draggablepanel;
	/// <summary>
	/// When a character or equipment is received, these objects are sent
	/// "onAnimActivityTriggerEvent" to open the matching result popup.
	/// </summary>
	public GameObject m_LinkCharResult;
	public GameObject m_LinkEquipResult;
	
	/// <summary>
	/// The tab, badge and label arrays share one index per tab: 0 Char, 1 EquipItem, 2 Stamina, 3
	/// Gold, 4 Coupon, 5 Diamond, and 6 the catch-all tab that changeList(0) fills.
	/// </summary>
	public GameObject[] m_BtnTab;				// 탭 버튼들
	public GameObject[] m_MailCountNoti;		// Mail 갯수 노티
	public GameObject[] m_LabelMailCount;		// 메일 갯수 표시 레이블
	public GameObject m_BtnSort;
    private GameMain m_maingame;

    /// <summary>
    /// Flipped by onClickSort and set back to descending on every tab change.
    /// </summary>
    private ESortingMethod m_eSortMethod;		// 오름차순 내림차순
    /// <summary>
    /// The value 0 stands for the catch-all tab at index 6, both in onClickTab and changeList.
    /// </summary>
    private SytaLin.EPAYMENT_TYPE m_eCurrentViewingContentList;			// 보고 있는 탭 열거형

    /// <summary>
    /// Row indexes coming from the scroll view point into this list, not into ArrMailBox, so it
    /// must be rebuilt before the scroll view is re-initialized with its Count.
    /// </summary>
    List<MuhanDefine.iMailBoxInfo> m_currentViewingList = new List<MuhanDefine.iMailBoxInfo>();		// 현재 보고 있는 탭에 맞는 리스트

    void Awake()
    {
        OnAwake();		// 이하 함수들 대부분은 UIPopupPanel에 있음. 
						// Popup 열고 닫을 때, 첫 로딩할 때 호출되며, 내용물을 보여주고 필드 이름 등을 초기화 해줌

        m_maingame = GameMain.GetGameMain();
        // The panel reuses GameMain's message box and loading panels rather than owning its own.
        m_panel_msgbox =  m_maingame.m_panel_msgbox;
		m_panel_loading =  m_maingame.m_panel_loading;
		
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnGetAll, onClickGetAll);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnSort, onClickSort);
		
		// Every tab button shares onClickTab, which tells them apart by comparing the clicked
		// object with each m_BtnTab entry.
		foreach(GameObject obj in m_BtnTab)
			MuhanDefine.Define.Instance.AddClickEventListener(obj, onClickTab);

        // The scroll view pulls row content through these delegates; rows have no profile image,
        // so getProfileImageURL returns an empty string.
        m_scrollView.getProfileImage += getProfileImageURL;
        m_scrollView.cellForRowAtIndexPath += cellForRowAtIndexPath;
        m_scrollView.removeCellContents += remove_contents;
		
		// The paging requests go to empty methods, because the whole filtered list is handed to
		// the scroll view at once.
		m_scrollView.requestNextInformation += requestNextInformation;
		m_scrollView.requestPrevInformation += requestPrevInformation;

        // Char is the starting tab; onClickClose sets it again so a reopened box starts there too.
        m_eCurrentViewingContentList = SytaLin.EPAYMENT_TYPE.ePaymentType_Char;
    }
    // Use this for initialization
    void Start()
    {
		// These counts come from whatever ArrMailBox already holds and are redone when the server
		// reply arrives.
		CheckAndDisplayMailCount();
		
		// << 메일박스 : 메일박스 패널 드로잉 완료 시 >>
		MuhanDefine.Define.Instance.SendGoogleAnalyticsEvent(new GAEvent ("GAME_ACTION", "MailBox"));
		MuhanDefine.Define.Instance.SendGoogleAnalyticsScreen("MailBox");
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// When true at EnterPanel, the server request is skipped and the current list is only redrawn;
    /// EnterPanel clears it again, so it affects one entry only.
    /// </summary>
    public static bool _DonotPacket = false;
	
	public override void ReponseMessageBox( int clickType )
	{}

    void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
    {
        // A content slot without a cell is left as it is.
        if (content.m_cell == null)         // 메일쓰레드취약점
        {
            return;
        }

        // Indexes past the end of the filtered list, such as after rows were removed, are ignored;
        // content.m_cell must be a UIMailContents or the cast throws.
        if (indexPath < m_currentViewingList.Count)
        {
            UIMailContents tmp = (UIMailContents)content.m_cell;
            tmp.initialize(m_currentViewingList[indexPath]);
        }
    }
    string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
    {
        return string.Empty;
    }
	//받은 우편 삭제
	public void remove_contents(UICustomScrollView scrollView, int indexPath)
	{
        // Row indexes from the scroll view refer to the filtered tab list, so the mail is looked
        // up there and removed from the full ArrMailBox by its MailID.
        if (indexPath < m_currentViewingList.Count)
        {
            int findindex = GetMailIndex(m_currentViewingList[indexPath].MailID);
            if (findindex > -1)
                MuhanDefine.iLogin.Inst.ArrMailBox.RemoveAt(findindex);
            // The row is dropped from the filtered list even when its MailID is not found in
            // ArrMailBox, so the view's row count falls by one either way.
            m_currentViewingList.RemoveAt(indexPath);
        }
	}
    void requestNextInformation(UICustomScrollView scrollView)
    {

    }
    void requestPrevInformation(UICustomScrollView scrollView)
    {

    }

    public override void EnterPanel()
	{
		// The contents object is hidden at the start of every entry.
		m_contents.SetActive(false);
		
        if (!_DonotPacket)
        {
			m_maingame.playAudioClip("IN_018.ogg", false);
        	StartNetworkLoading();
        	SytaLin.NoneRequest info = new SytaLin.NoneRequest();

        	// The handler is assigned, not added, so it replaces any earlier OnViewMailBoxInfo
        	// handler.
        	WebClient.Instance.EventDelegate.OnViewMailBoxInfo = onViewMailBoxInfoEventHandler;
        	WebClient.Instance.Command.ViewMailBoxInfo(info);
        }
        else
        {
            UpdateDisplay();
        }

		// The toggle for the remembered tab is checked right away, before any server reply.
		EnableTab(m_eCurrentViewingContentList);
		
        _DonotPacket = false;
        m_popuppanelEntered = true;
    }
	/// <summary>
	/// Maps a payment type to its tab index in the same layout as the tab arrays; Rune, SkillStone,
	/// RankingArenaPoint, CouponCode and any value not listed, including 0, check tab 6.
	/// </summary>
	private void EnableTab( SytaLin.EPAYMENT_TYPE type )
	{
		switch(type)
		{
			case SytaLin.EPAYMENT_TYPE.ePaymentType_Char:
			{
				m_BtnTab[0].GetComponent<UITogglebox>().isChecked = true;
			}
			break;
			case SytaLin.EPAYMENT_TYPE.ePaymentType_Stamina:
			{
				m_BtnTab[2].GetComponent<UITogglebox>().isChecked = true;
			}
			break;
			case SytaLin.EPAYMENT_TYPE.ePaymentType_EquipItem:
			{
				m_BtnTab[1].GetComponent<UITogglebox>().isChecked = true;
			}
			break;
			case SytaLin.EPAYMENT_TYPE.ePaymentType_Gold:
			{
				m_BtnTab[3].GetComponent<UITogglebox>().isChecked = true;
			}
			break;
			case SytaLin.EPAYMENT_TYPE.ePaymentType_Rune:
			case SytaLin.EPAYMENT_TYPE.ePaymentType_SkillStone:
			case SytaLin.EPAYMENT_TYPE.ePaymentType_RankingArenaPoint:
			case SytaLin.EPAYMENT_TYPE.ePaymentType_CouponCode:
			{
				m_BtnTab[6].GetComponent<UITogglebox>().isChecked = true;
			}
			break;
			case SytaLin.EPAYMENT_TYPE.ePaymentType_Diamond:
			{
				m_BtnTab[5].GetComponent<UITogglebox>().isChecked = true;
			}
			break;
			case SytaLin.EPAYMENT_TYPE.ePaymentType_Coupon:
			{
				m_BtnTab[4].GetComponent<UITogglebox>().isChecked = true;
			}
			break;
			default:
			{
				// OPTION 버튼 선택
				m_BtnTab[6].GetComponent<UITogglebox>().isChecked = true;
			}
			break;
		}
	}

    /// <summary>
    /// Only the entered flag is cleared; the filtered list and the scroll view keep their state.
    /// </summary>
    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }
    /// <summary>
    /// Requests a single mail by its MailID and reuses the same reply handler as Get All.
    /// </summary>
    void SendReceiveMail(MuhanDefine.iMailBoxInfo info)
    {
        StartNetworkLoading();
        SytaLin.CReceiveMailRequest request = new SytaLin.CReceiveMailRequest();
        request.i64MailID = info.MailID;

        WebClient.Instance.EventDelegate.OnReceiveMail = onReceiveMailEventHandler;
        WebClient.Instance.Command.ReceiveMail(request);
    }
    /// <summary>
    /// Redraws from the current scroll bar value without rebuilding the filtered list.
    /// </summary>
    void UpdateDisplay()
    {
		m_scrollView.OnScrollBarChange( m_scrollBar );
    }
    /// <summary>
    /// Linear search of ArrMailBox that returns the first index with a matching MailID, or -1; for
    /// example, if the mail IDs are [11, 42, 57], then 42 gives 1 and 99 gives -1.
    /// </summary>
    int GetMailIndex(long mailID)
    {
        for (int i = 0; i < MuhanDefine.iLogin.Inst.ArrMailBox.Count; i++)
        {
            if (MuhanDefine.iLogin.Inst.ArrMailBox[i].MailID == mailID)
            {
                return i;
            }
        }
        return -1;
    }
	
	
	// < 2014-07-29 메일 갯수 카운트 및 표시 메서드 > 
	private void CheckAndDisplayMailCount()
	{
		// The catch-all tab's label and badge show the sum of these five types.
		int count = 	CountMailContentsByType(SytaLin.EPAYMENT_TYPE.ePaymentType_Rune)
						+ CountMailContentsByType(SytaLin.EPAYMENT_TYPE.ePaymentType_SkillStone)
						+ CountMailContentsByType(SytaLin.EPAYMENT_TYPE.ePaymentType_Elemental)
						+ CountMailContentsByType(SytaLin.EPAYMENT_TYPE.ePaymentType_RankingArenaPoint)
						+ CountMailContentsByType(SytaLin.EPAYMENT_TYPE.ePaymentType_CouponCode);
						
		// Each call rescans the whole ArrMailBox, so one refresh makes seventeen full scans.
		m_LabelMailCount[0].GetComponent<UILabel>().text = CountMailContentsByType( SytaLin.EPAYMENT_TYPE.ePaymentType_Char ) .ToString() ;
		m_LabelMailCount[2].GetComponent<UILabel>().text = CountMailContentsByType( SytaLin.EPAYMENT_TYPE.ePaymentType_Stamina ) .ToString() ;
		m_LabelMailCount[1].GetComponent<UILabel>().text = CountMailContentsByType( SytaLin.EPAYMENT_TYPE.ePaymentType_EquipItem ) .ToString() ;
		m_LabelMailCount[3].GetComponent<UILabel>().text = CountMailContentsByType( SytaLin.EPAYMENT_TYPE.ePaymentType_Gold ) .ToString() ;
		m_LabelMailCount[6].GetComponent<UILabel>().text = count.ToString() ;
		m_LabelMailCount[5].GetComponent<UILabel>().text = CountMailContentsByType( SytaLin.EPAYMENT_TYPE.ePaymentType_Diamond ) .ToString() ;
		m_LabelMailCount[4].GetComponent<UILabel>().text = CountMailContentsByType( SytaLin.EPAYMENT_TYPE.ePaymentType_Coupon ) .ToString() ;

		m_MailCountNoti[0].SetActive( CountMailContentsByType( SytaLin.EPAYMENT_TYPE.ePaymentType_Char ) > 0 ) ;
		m_MailCountNoti[2].SetActive( CountMailContentsByType( SytaLin.EPAYMENT_TYPE.ePaymentType_Stamina ) > 0 ) ;
		m_MailCountNoti[1].SetActive( CountMailContentsByType( SytaLin.EPAYMENT_TYPE.ePaymentType_EquipItem ) > 0 ) ;
		m_MailCountNoti[3].SetActive( CountMailContentsByType( SytaLin.EPAYMENT_TYPE.ePaymentType_Gold ) > 0 ) ;
		m_MailCountNoti[6].SetActive( count > 0 ) ;
		m_MailCountNoti[5].SetActive( CountMailContentsByType( SytaLin.EPAYMENT_TYPE.ePaymentType_Diamond ) > 0 ) ;
		m_MailCountNoti[4].SetActive( CountMailContentsByType( SytaLin.EPAYMENT_TYPE.ePaymentType_Coupon ) > 0 ) ;
	}
	// 탭에 따른 갯수 카운트 - CheckAndDisplayMailCount()에 사용
	private int CountMailContentsByType( SytaLin.EPAYMENT_TYPE eType )
	{
		int iCount = 0;

		foreach(MuhanDefine.iMailBoxInfo info in MuhanDefine.iLogin.Inst.ArrMailBox)
		{
			if( info.PaymentType == (int)eType )
			{
				++iCount;
			}
			if( info.PaymentType == 7 )
			{
				if( StaticData.Instance.GetCoupon(info.ItemID).PaymentType == (int)eType)
				{
					++iCount;
				}
			}
		}
		return iCount;
	}
	
	// < 2014-07-29 네트워크 메서드 > 메일박스 정보 열기
	void onViewMailBoxInfoEventHandler (SytaLin.CViewMailBoxInfoNotify notify)
    {
		// Loading is stopped first, so the spinner clears on both success and error.
		StopNetworkLoading();
		
		// << 콜백 함수 >> 
        if (notify.Result)
        {
			// The received list goes to GameMain.add_maildata, and MailCnt is then copied from the
			// size of ArrMailBox.
			GameMain.add_maildata(ref notify.listMailBoxInfo);
            if (MuhanDefine.iLogin.Inst.ArrMailBox.Count > -1)
                MuhanDefine.iLogin.Inst.MailCnt = MuhanDefine.iLogin.Inst.ArrMailBox.Count;
			
			// The order matters: changeList must fill m_currentViewingList before the scroll view
			// is sized with its Count, since the row callbacks index into it.
			CheckAndDisplayMailCount();
			changeList(m_eCurrentViewingContentList);
			
			m_scrollView.initialize(m_currentViewingList.Count, true);
			m_scrollView.set_isRemoveAllWhenDisable(false);
        }
        else
        {
			// The server error code is turned into a localized message through
			// UIPopupPanel.GetErrorMsg.
			base.OpenMessageBox(Localization.instance.Get( UIPopupPanel.GetErrorMsg(notify.ErrorCode) ), UIPanelMessageBox.MsgType.MB_OK);
        }
    }
	
	// < 2014-07-29 네트워크 메서드 > 메일 보상 받기
	void onReceiveMailEventHandler (SytaLin.CReceiveMailNotify notify)
    {
		StopNetworkLoading();
		if (notify.Result)
		{
			GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);
			// 리스트에 메일 정보가 뽑아져 있으면 목록에서 지워줌
			if (notify.cRecvMailInfo.listRecvMailInfo.Count >= 0)
			{
			    // Only IDs still present in ArrMailBox are removed through remove_mail. After each
			    // removal the tab list is rebuilt and the scroll view is reset to the top.
			    // Receiving three mails therefore rebuilds the list three times.
			    foreach (long mailid in notify.cRecvMailInfo.listRecvMailInfo)
			    {
			        long mailID = mailid;
			        int findindex = GetMailIndex(mailID);
			        if (findindex > -1)
			        {
			            MuhanDefine.iLogin.Inst.remove_mail(mailID);

			            // 지운 목록을 가지고 list 애들을 바꿔줌 !!!!!!!!! 안해주면 리스트에서 지운쪽만 빠짐
			            changeList(m_eCurrentViewingContentList);

			            m_scrollView.initialize(m_currentViewingList.Count, true);
			            m_scrollView.resetPosClipRange(0f);
			            m_scrollView.resetScrollbarValue(0f);
			            m_scrollView.set_isRemoveAllWhenDisable(false);
			        }
			    }
			}

			// 이하 요것들은 획득했을 경우 각 팝업들을 띄워주는 연결된 모든 부분들!
			List<SytaLin.CRecvPaymentInfo> infos = new List<SytaLin.CRecvPaymentInfo>();
			// Non-null payment entries are collected and passed on together to
			// GameMain.add_arrPaymentInfo with -1.
			foreach (KeyValuePair<long, SytaLin.CRecvPaymentInfo> kp in notify.cRecvMailInfo.DicPaymentInfo)
			{
				if (kp.Value != null)
				{
					SytaLin.CRecvPaymentInfo info = new SytaLin.CRecvPaymentInfo();
					info = kp.Value;
					infos.Add(info);
				}
			}
			GameMain.add_arrPaymentInfo(ref infos, -1);			// 영구 보상
			// The stamina recharge timer is taken from this reply.
			MuhanDefine.iLogin.Inst.setRemainChargeStaminaTime(notify.cRecvMailInfo.i16RemainChargeStaminaSec);

            if (notify.cRecvMailInfo.DicRecvCharInfo.Count > 0)
            {
                // The loop stops at the first character that StaticData.CreateCharacter accepts,
                // so at most one character popup opens. The popup opens only while ArrChars is
                // below MaxCharacterCount.
                foreach (KeyValuePair<long, SytaLin.CRecvCharInfo> kp in notify.cRecvMailInfo.DicRecvCharInfo)
                {
                    if (kp.Value != null)
                    {
                        int slot = kp.Value.i16Slot;
                        int charID = kp.Value.i32CharID;
                        MuhanDefine.iCharacterInfo result;
                        if (StaticData.Instance.CreateCharacter(charID, out result, kp.Value.u8CurGrade))
                        {
                            result.Slot = slot;
                            result.Lev = kp.Value.u8CharLvl;
							result.ReinforceLvl = kp.Value.u8ReinforceLvl;
							result.bIsAwakening = kp.Value.bIsAwakening;
                            if (MuhanDefine.iLogin.Inst.ArrChars.Count < MuhanDefine.Define.Instance.MaxCharacterCount)
                            {
                                // The result reaches the popup through its static _cinfo, which
                                // must be set before the trigger message is sent.
                                UIPanelCharacterMixResult._cinfo = result;
                                m_LinkCharResult.SendMessage("onAnimActivityTriggerEvent");			// 대부분 직접 Link 링크해서 띄움 						
                            }
                            break;
                        }
                    }
                }
            }
            if (notify.cRecvMailInfo.DicRecvEquipItemInfo.Count > 0)
            {
                // Unlike the character loop, this one stops only after a popup has opened; entries
                // met while ArrEquip is at MaxEquipmentCount are passed over.
                foreach (KeyValuePair<long, SytaLin.CRecvEquipItemInfo> kp in notify.cRecvMailInfo.DicRecvEquipItemInfo)
                {
                    if (kp.Value != null)
                    {
                        int slot = kp.Value.i16Slot;
                        int equipID = kp.Value.i32EquipID;
                        long dbID = kp.Value.i64ItemDBID;
                        MuhanDefine.iEquip result;
                        if (StaticData.Instance.GetEquipments.TryGetValue(equipID, out result))
                        {
                            result.Slot = slot;
                            result.ItemDBID = dbID;
                            if (MuhanDefine.iLogin.Inst.ArrEquip.Count < MuhanDefine.Define.Instance.MaxEquipmentCount)
                            {
                                UIPanelShopEquipmentResult._cinfo = result;
								// Tells the equipment result popup that the item came from the
								// mail box.
								UIPanelShopEquipmentResult._isMailboxReceive = 1;
                                m_LinkEquipResult.SendMessage("onAnimActivityTriggerEvent");		// 대부분 직접 Link 링크해서 띄움
                                break;
                            }
                        }
                    }
                }
            }
			
			// << 스킬 북 >> 보상 아이템 (메세지로 처리)
            if ( notify.cRecvMailInfo.DicRecvSkillStoneItemInfo.Count > 0 )
            {
				// Each skill book found in StaticData is added to ArrSkillStoneInfo under its
				// slot. Its localized name goes into a comma-separated list, and names already in
				// the list are skipped.
				string strSkillBooks = string.Empty;
				
				foreach ( KeyValuePair<long, SytaLin.CRecvSkillStoneItemInfo> kp in notify.cRecvMailInfo.DicRecvSkillStoneItemInfo )
				{
					SytaLin.CRecvSkillStoneItemInfo tmpInfo = kp.Value;
					
					if ( tmpInfo != null )
					{
						int slot = tmpInfo.i16Slot;
	                    int skillBookID = tmpInfo.i32SkillStoneID;
	                    MuhanDefine.iSkillStoneItem result;
						if( StaticData.Instance.GetSkillStoneItem.TryGetValue(skillBookID, out result))
						{
							MuhanDefine.SkillStoneInfo skillStoneInfo = new MuhanDefine.SkillStoneInfo();
							skillStoneInfo.m_Slot = (short)slot;
							skillStoneInfo.m_item = result;
							MuhanDefine.iLogin.Inst.ArrSkillStoneInfo.Add(skillStoneInfo.m_Slot,skillStoneInfo.m_item.SkillStoneID);
							
							int element = result.ElementalType;
							int level = result.SkillLvl;
							// The key is built from the element and the level; for example,
							// element 2 and level 3 give "SkillBookCodename_123".
							string strSkillBookCodename = Localization.instance.Get("SkillBookCodename_1" + element.ToString() + level.ToString());
							
							// The duplicate check is a substring test on the text gathered so far.
							if ( !strSkillBooks.Contains(strSkillBookCodename) )
							{
								if ( 0 < strSkillBooks.Length )
								{
									strSkillBooks += ", ";
									strSkillBooks += strSkillBookCodename;
								}
								else
								{
									strSkillBooks = strSkillBookCodename;
								}
							}
						}
					}
				}
				
				// One message box lists every skill book name from this reply.
				OpenMessageBox( Localization.instance.Get("Mail_Obtained_Misc", strSkillBooks), UIPanelMessageBox.MsgType.MB_OK );
            }
			
			// << 룬 >> 보상 아이템 (메세지로 처리)
			if ( notify.cRecvMailInfo.DicRecvRuneItemInfo.Count > 0 )
            {
				// A rune is added only when CreateRuneData returns a RuneID above 0.
				foreach ( KeyValuePair<long, SytaLin.CRecvRuneItemInfo> kp in notify.cRecvMailInfo.DicRecvRuneItemInfo )
                {
					if ( kp.Value != null )
					{
						int slot = kp.Value.i16Slot;
						int runeIndex = kp.Value.i32RuneID;
						MuhanDefine.iRuneInfo result = StaticData.Instance.CreateRuneData(runeIndex);
		                
						if ( 0 < result.RuneID )
						{
							result.Slot = slot;
							MuhanDefine.iLogin.Inst.add_rune(result);
						}
					}
				}
			}
			
			if ( notify.cRecvMailInfo.DicRecvAwakenMaterialInfo.Count > 0 )
			{
				// All awaken materials are passed to GameMain.add_arrRewardAwakeMaterialInfo, but
				// the message names only the first one.
				List<SytaLin.CAwakenMaterialInfo> list = new List<SytaLin.CAwakenMaterialInfo>();

				foreach ( KeyValuePair<long, SytaLin.CAwakenMaterialInfo> kp in notify.cRecvMailInfo.DicRecvAwakenMaterialInfo )
                {
					list.Add(kp.Value);
				}
				GameMain.add_arrRewardAwakeMaterialInfo(ref list, false);
				// The key joins the first entry's element and grade; for example, element 1 and
				// grade 4 give "WakeElementName14". The skill book and awaken material blocks each
				// open their own message box.
				string strAwakenMaterialName = Localization.instance.Get(string.Format("WakeElementName{0}{1}", (int)list[0].eElementalType, list[0].u8Grade));
				OpenMessageBox( Localization.instance.Get("Mail_Obtained_Misc", strAwakenMaterialName), UIPanelMessageBox.MsgType.MB_OK );
			}
			
		   	// MailCnt follows the size of ArrMailBox after the removals above.
		   	if (MuhanDefine.iLogin.Inst.ArrMailBox.Count > -1)
		   		MuhanDefine.iLogin.Inst.MailCnt = MuhanDefine.iLogin.Inst.ArrMailBox.Count;
			
            // The main top panel is refreshed, and the scroll bar goes back to the start.
            m_maingame.update_panelMainTopPanel();
            m_scrollBar.scrollValue = 0;
			CheckAndDisplayMailCount();		// 한번 메일 받을 때마다 갯수 다시 세어서 표시함
		}
		else
		{
			base.OpenMessageBox(Localization.instance.Get( UIPopupPanel.GetErrorMsg( notify.ErrorCode ) ), UIPanelMessageBox.MsgType.MB_OK );
		}
    }

	//UI
	void onClickClose( GameObject go )
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		// The tab is reset before closing, so the next open starts on Char; the close animation is
		// triggered on the clicked button itself.
		m_eCurrentViewingContentList = SytaLin.EPAYMENT_TYPE.ePaymentType_Char;
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	void onClickGetAll( GameObject go )
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		// In test mode, or with an empty mail box, the method returns before any request, and no
		// loading spinner is started.
		if(MuhanDefine.Define.Instance.isTestMode)
			return;
		if (MuhanDefine.iLogin.Inst.ArrMailBox.Count == 0)
			return;
		
        StartNetworkLoading();
        SytaLin.CReceiveMailRequest request = new SytaLin.CReceiveMailRequest();
		request.i64MailID = -1;		// 모든 메일을 수신하려면 -1
		
        WebClient.Instance.EventDelegate.OnReceiveMail = onReceiveMailEventHandler;
        WebClient.Instance.Command.ReceiveMail(request);
	}

	/// <summary>
	/// The list is rebuilt from ArrMailBox before sorting, and each click toggles the order; for
	/// example, from ascending, a click sets descending and runs the descending sort. The scroll
	/// view is then rebuilt and reset to the top.
	/// </summary>
	void onClickSort( GameObject go )
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		m_scrollView.RemoveAllObject();
		changeList( m_eCurrentViewingContentList );
		
		if ( m_eSortMethod == ESortingMethod.eAscending )
		{
			m_eSortMethod = ESortingMethod.eDescending;
			SortArrMailContentsDescending();
		}
		else
		{
			m_eSortMethod = ESortingMethod.eAscending;
			SortArrMailContentsAscending();
		}
		
		m_scrollView.initialize(m_currentViewingList.Count, true);
		m_scrollView.resetPosClipRange(0f);
		m_scrollView.resetScrollbarValue(0f);
		m_scrollView.set_isRemoveAllWhenDisable(false);
	}

	/// <summary>
	/// No request goes to the server here: the spinner started below is stopped again in the same
	/// call. Clicking the tab already shown returns early. Get All is enabled only on the Stamina,
	/// Gold, Coupon and Diamond tabs, and only when they hold at least one mail.
	/// </summary>
	void onClickTab( GameObject go )
	{
		m_maingame.playAudioClip("UI_Select.ogg", false);
        StartNetworkLoading();
		// The sort state is set without sorting the list, so the next sort click switches to
		// ascending.
		m_eSortMethod = ESortingMethod.eDescending;
		
		if( go == m_BtnTab[ (int)0 ].gameObject )
		{
			if( m_eCurrentViewingContentList == SytaLin.EPAYMENT_TYPE.ePaymentType_Char )
			{
                StopNetworkLoading();
				return;
			}
			m_eCurrentViewingContentList = SytaLin.EPAYMENT_TYPE.ePaymentType_Char;
            // For these tabs Get All is disabled whatever the count, so this can run before
            // changeList.
            MuhanDefine.Define.Instance.SetButtonEnable(m_BtnGetAll, false);
        	changeList( SytaLin.EPAYMENT_TYPE.ePaymentType_Char );
		}
		else if( go == m_BtnTab[ (int)1 ].gameObject )
		{
			if( m_eCurrentViewingContentList == SytaLin.EPAYMENT_TYPE.ePaymentType_EquipItem )
			{
                StopNetworkLoading();
				return;
			}
			m_eCurrentViewingContentList = SytaLin.EPAYMENT_TYPE.ePaymentType_EquipItem;
            MuhanDefine.Define.Instance.SetButtonEnable(m_BtnGetAll, false);
        	changeList( SytaLin.EPAYMENT_TYPE.ePaymentType_EquipItem );
		}
		else if( go == m_BtnTab[ (int)2 ].gameObject )
		{
			if( m_eCurrentViewingContentList == SytaLin.EPAYMENT_TYPE.ePaymentType_Stamina )
			{
                StopNetworkLoading();
				return;
			}
			m_eCurrentViewingContentList = SytaLin.EPAYMENT_TYPE.ePaymentType_Stamina;
        	changeList( SytaLin.EPAYMENT_TYPE.ePaymentType_Stamina );
            // This check must follow changeList so the count belongs to the new tab.
            MuhanDefine.Define.Instance.SetButtonEnable(m_BtnGetAll, m_currentViewingList.Count > 0);
		}
		else if( go == m_BtnTab[ (int)3 ].gameObject )
		{
			if( m_eCurrentViewingContentList == SytaLin.EPAYMENT_TYPE.ePaymentType_Gold )
			{
                StopNetworkLoading();
				return;
			}			
			m_eCurrentViewingContentList = SytaLin.EPAYMENT_TYPE.ePaymentType_Gold;
        	changeList( SytaLin.EPAYMENT_TYPE.ePaymentType_Gold );
            MuhanDefine.Define.Instance.SetButtonEnable(m_BtnGetAll, m_currentViewingList.Count > 0);
		}
		else if( go == m_BtnTab[ (int)4 ].gameObject )
		{
			if( m_eCurrentViewingContentList == SytaLin.EPAYMENT_TYPE.ePaymentType_Coupon )
			{
                StopNetworkLoading();
				return;
			}
			m_eCurrentViewingContentList = SytaLin.EPAYMENT_TYPE.ePaymentType_Coupon;
        	changeList( SytaLin.EPAYMENT_TYPE.ePaymentType_Coupon );
            MuhanDefine.Define.Instance.SetButtonEnable(m_BtnGetAll, m_currentViewingList.Count > 0);
		}
		else if( go == m_BtnTab[ (int)5 ].gameObject )
		{
			if( m_eCurrentViewingContentList == SytaLin.EPAYMENT_TYPE.ePaymentType_Diamond )
			{
                StopNetworkLoading();
				return;
			}
			m_eCurrentViewingContentList = SytaLin.EPAYMENT_TYPE.ePaymentType_Diamond;
        	changeList( SytaLin.EPAYMENT_TYPE.ePaymentType_Diamond );
            MuhanDefine.Define.Instance.SetButtonEnable(m_BtnGetAll, m_currentViewingList.Count > 0);
		}
		else if( go == m_BtnTab[ (int)6 ].gameObject )
		{
			// 0 selects the catch-all tab, which changeList fills from PaymentType values 8
			// through 12.
			if( m_eCurrentViewingContentList == 0 )
			{
                StopNetworkLoading();
				return;
			}
			m_eCurrentViewingContentList = 0;
        	changeList( 0 );
            MuhanDefine.Define.Instance.SetButtonEnable(m_BtnGetAll, false);
		}
		
		// Old rows are removed before the scroll view is re-initialized with the new tab's count.
		m_scrollView.RemoveAllObject();
		m_scrollView.initialize(m_currentViewingList.Count, true);
		m_scrollView.set_isRemoveAllWhenDisable(false);
        StopNetworkLoading();
	}

	//UI 하부 함수들
    void changeList(SytaLin.EPAYMENT_TYPE type)
	{
		m_currentViewingList.Clear();
        
        foreach (MuhanDefine.iMailBoxInfo ArrIter in MuhanDefine.iLogin.Inst.ArrMailBox)
		{
            if (type == 0)
            {
                if (ArrIter.PaymentType == 9 || ArrIter.PaymentType == 11 || ArrIter.PaymentType == 8 || ArrIter.PaymentType == 10 || ArrIter.PaymentType == 12)
                {
                    m_currentViewingList.Add(ArrIter);
                }
            }
            if ((int)type == ArrIter.PaymentType && type != 0)
                m_currentViewingList.Add(ArrIter);

            if (ArrIter.PaymentType == 7)
            {
                MuhanDefine.iCoupon coupon = StaticData.Instance.GetCoupon(ArrIter.ItemID);
                if (coupon.PaymentType == (int)type)
                    m_currentViewingList.Add(ArrIter);
                if (coupon.PaymentType == 9 || coupon.PaymentType == 11 || coupon.PaymentType == 8 || coupon.PaymentType == 10 || coupon.PaymentType == 12)
                {
                    if (type == 0)
                    {
                        m_currentViewingList.Add(ArrIter);
                    }

                }
            }
		}        
    }
    /// <summary>
    /// Larger RemainExpireSec comes first; on a tie, the larger MailID comes first. For example,
    /// (100s, id 5), (50s, id 1), (100s, id 9) sort to id 9, id 5, id 1.
    /// </summary>
    public void SortArrMailContentsDescending()
    {
        m_currentViewingList.Sort(delegate(MuhanDefine.iMailBoxInfo x, MuhanDefine.iMailBoxInfo y)
        {
            if (x.RemainExpireSec > y.RemainExpireSec)
            {
                return -1;
            }
            else if (x.RemainExpireSec < y.RemainExpireSec)
            {
                return 1;
            }
            else
            {
                if (x.MailID < y.MailID)
                {
                    return 1;
                }
                else if (x.MailID > y.MailID)
                {
                    return -1;
                }
            }
            return 0;
        });
    }
    /// <summary>
    /// Smaller RemainExpireSec comes first, while ties still put the larger MailID first. For
    /// example, (100s, id 5), (50s, id 1), (100s, id 9) sort to id 1, id 9, id 5.
    /// </summary>
    public void SortArrMailContentsAscending()
    {
        m_currentViewingList.Sort(delegate(MuhanDefine.iMailBoxInfo x, MuhanDefine.iMailBoxInfo y)
        {
            if (x.RemainExpireSec < y.RemainExpireSec)
            {
                return -1;
            }
            else if (x.RemainExpireSec > y.RemainExpireSec)
            {
                return 1;
            }
            else
            {
                if (x.MailID < y.MailID)
                {
                    return 1;
                }
                else if (x.MailID > y.MailID)
                {
                    return -1;
                }
            }
            return 0;
        });
    }
}
