using System.Collections.Generic;
using UnityEngine;
using MuhanDefine;
using SytaLin;
using GarmeLia.Client;
using GarmeLia.Common;

// 장비 분해 창
public class UIPanelInventoryPopupDevide : UIPopupPanel {

		// 분해 버튼
		public GameObject m_BtnDevide;
		// 닫기 버튼
		public GameObject m_BtnClose;
		// 선택한 아이템
	    public static iEquip _Equip;
		// 아이템 스탯창
		public UIEquipSlot m_EquipItemInfo;
        // S등급 추가지급용
        public GameObject m_SGradeMsg;

		private GameMain m_maingame;

		// 창닫기 버튼 클릭 여부( 외부에서 결과 창을 부르기 위해)
		public bool bIsClickClose;

		private bool m_bIsClickDevide;
	
		// Use this for initialization
		void Awake ()
		{
				OnAwake();
				m_maingame = GameMain.GetGameMain();
				m_panel_msgbox = m_maingame.m_panel_msgbox;
				m_panel_loading = m_maingame.m_panel_loading;

		        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnDevide, onClickDevide);
		        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		}

		void OnEnable ()
		{
		}
		
		void OnDisable ()
		{	
		}
		

		// Update is called once per frame
		void Update () {
				if(m_isEntered) {
						SetEnter();
				}

				// android뒤로가기 버튼
				if(GameMain.isEscapeKey()) onClickClose(m_BtnClose);
		}
		
		void SetEnter()
		{
				// The notice for the extra S-grade reward is shown for grade S and above.
				m_SGradeMsg.SetActive(_Equip.EquipGrade >= (int)ItemGradeNumber.Legendary);
				m_EquipItemInfo.initialize(ref _Equip);
				m_isEntered = false;
				bIsClickClose = false;
		
				// The dismantle guard is reset each time the panel is entered, so one click is
				// allowed per opening.
				m_bIsClickDevide = false;
				
		}
		
		// 분해창 입장하기
		public override void EnterPanel() {
				m_isEntered = true;
				m_popuppanelEntered = true;
		}
		
		// 분해창 나가기
		public override void ExitPanel() {
				m_popuppanelEntered = false;
		}
		
		// 탭 이벤트
		// 장비분해 통신
		public void onClickDevide(GameObject go)
		{
				// This blocks double clicks, so only one dismantle request is sent for each
				// opening.
				if(m_bIsClickDevide) return;
				m_bIsClickDevide = true;
				
				m_maingame.playAudioClip("UI_Button.ogg", false);
				m_maingame.playAudioClip("UI_Equip_Shatter.ogg", false);
				
				UIPanelInventoryMain.Instance().HideItemDevide();
				StartNetworkLoading();

                //장비 분해 콜백 등록
                WebClient.Instance.EventDelegate.OnDismantleEquipItem = DismantleEquipItemCallback;

                CDismantleEquipItemRequest _requestDevide = new CDismantleEquipItemRequest();
				_requestDevide.bIs2thAgree = true;
				// The slot number is cast to a 16-bit value before the request is sent, so the slot
				// must fit in 16 bits.
				_requestDevide.i16EquipSlot = (short)_Equip.Slot;
				WebClient.Instance.Command.DismantleEquipItem(_requestDevide);

				bIsClickClose = false;
		}

		// 닫기 버튼
		public void onClickClose(GameObject go)
		{
				m_maingame.playAudioClip("UI_Cancel.ogg", false);
		    // Marking the close as user-initiated stops DidEndedExitAnim from opening the result
		    // popup.
		    bIsClickClose = true;
			
				go.SendMessage("onAnimActivityTriggerEvent");
		}

		// 보석 이름 찾기
		void GetRuneInfo(int nRuneID, ref iRuneInfo RuneInfo) {
				List<iRuneInfo> arrRune = StaticData.Instance.GetRuneInfo;
				int count = arrRune.Count;

				for (int i=0; i < count; ++i) {
						// The loop does not stop at the first match, so if several entries share
						// an ID, the last one is used. With no match, RuneInfo is left as passed
						// in.
						if (arrRune[i].RuneID == nRuneID) {
								RuneInfo = arrRune[i];
						}
				}
		}
		
		// 장비 분해
		private void DismantleEquipItemCallback(CDismantleEquipItemNotify notify) {
				bool result = notify.Result;
				int errorcode = notify.ErrorCode;

				if (result) {
						int iSlot = notify.i16EquipSlot;	// 분해된 장비 슬롯
						int iMatCnt = notify.i32IncEquipMaterialCnt; // 증가된 재료 개수
						
						UIPanelInventoryMain.Instance().GetInvenItemDevide().ResultMatCnt(iMatCnt);

						// A value of -1 or lower means the reply carries no count, and the local
						// count is kept.
						if(notify.i32RemainEquipMaterialCnt > -1) { // 장비 재료 보유 개수
								// 장비 재료 숫자 갱신
								iLogin.Inst.EquipMaterialCnt = notify.i32RemainEquipMaterialCnt;
						}

						// 장비리스트 갱신
						for (int i=0; i < iLogin.Inst.ArrEquip.Count; ++i) {
								// Only the first entry with the dismantled slot is removed.
								if (iLogin.Inst.ArrEquip[i].Slot == iSlot) {
										iLogin.Inst.ArrEquip.RemoveAt(i);
										break;
								}
						}

						// 보석이 나왔을 경우 처리
						if ( notify.cRuneInfo != null) {
								int nSlot = notify.cRuneInfo.i16Slot;
								int nRuneID = notify.cRuneInfo.i32RuneID;

								iRuneInfo _temp = new iRuneInfo();
								GetRuneInfo(nRuneID, ref _temp);
								_temp.Slot = nSlot;
								_temp.RuneID = nRuneID;

								// 보석리스트에 추가
								iLogin.Inst.add_rune(_temp);

								// 결과 창에 보석 정보 집어넣기
								UIPanelInventoryPopupResult._ResultRuneInfo = _temp;
						} else {
								// A slot of -1 tells the result popup that no gem was found.
								UIPanelInventoryPopupResult._ResultRuneInfo.Slot = -1;
						}

						// 결과 창에 보낼 변수 처리(어디서 창이 열렸는지, 결과는 어떤지, 어떤결과인지)
						UIPanelInventoryPopupResult._CurOpenInventoryPopupType = InventoryPopupType.ItemDevide;
						UIPanelInventoryPopupResult._ResultMatNum = iMatCnt;
						UIPanelInventoryPopupResult._ResultState = ResultState.DevideSuccess;

						// 리스트 바꿈 적용
						UIPanelInventoryMain.Instance().GetInvenItemList().ComplateEquipSortting(false);

				} else {
						m_maingame.OpenMessageBox(GetErrorMsg(errorcode), UIPanelMessageBox.MsgType.MB_OK, 0, null);

				}
				
				this.StopNetworkLoading();
        // The close animation runs after both success and failure. bIsClickClose is false at this
        // point, so the result popup opens when the animation ends.
        m_BtnClose.SendMessage("onAnimActivityTriggerEvent");

		}
		
		// 분해창 닫힌 다음에 호출할 함수(메인으로 결과창을 띄우기 위해서)
		public override void DidEndedExitAnim() {
		    if(!bIsClickClose) {
		        UIPanelInventoryMain.Instance().ShowResultPopUP();
		    }
		}
}
