/*
 * A confirmation popup for building a legend character from a recipe. Other code fills the static
 * recipe, slot, character-ID and recipe-slot fields before EnterPanel, and Init shows the result
 * character's name, portrait and cost. OK checks that all three slots are chosen and that none is
 * in use in any team list. It then sends a MakeLegendChar request with three sub-entries. The
 * reply handler removes the used characters, hands the new one to UIPanelCharacterMixResult,
 * stores the new money balance and closes the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using SytaLin;
using MuhanDefine;

public class UIPanelLegendCharacterConfirm : UIPopupPanel {

	public UILabel m_labelCharName;
	public UITexture m_textureCharPortrait;
	public UILabel m_labelCost;
	public GameObject m_btnOK;
	public GameObject m_btnClose;
	
	private UIPanelLegendCharacter m_panelParent;
	private GameMain m_maingame;

	
	/// <summary>
	/// These are static so the caller can set them before the panel exists. _cinfo must be set by
	/// the time EnterPanel runs, because Init reads it.
	/// </summary>
	public static iLegendCharacterRecipe _cinfo;
	/// <summary>
	/// A slot of -1 means "not chosen". onClickClose resets all three to -1, and MakeLegendCharReq
	/// does nothing while any slot is negative.
	/// </summary>
	public static int _slot1;
	public static int _slot2;
	public static int _slot3;
	public static int _charID1;
	public static int _charID2;
	public static int _charID3;
	public static int _recipeSlot1;
	public static int _recipeSlot2;
	public static int _recipeSlot3;

	
	// Use this for initialization
	void Awake () {
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		// 버튼 이벤트 등록
		Define.Instance.AddClickEventListener(m_btnOK, onClickOK);
		Define.Instance.AddClickEventListener(m_btnClose, onClickClose);
	}
	
	void Start () {
	}

	void SetEntered () {
	}

	void Init () {
		StaticData.iMuhan_BT_Char findMuhanBaseChar;
		// If the result character is not in the table, the labels keep their earlier text, but OK
		// is still re-enabled below.
		if (StaticData.Instance.GetMuhanCharacters.TryGetValue(_cinfo.ResultCharacterID, out findMuhanBaseChar)) {
			m_labelCharName.text = findMuhanBaseChar.CharName;
			m_textureCharPortrait.mainTexture = Define.Instance.GetPortrait(findMuhanBaseChar.strID);
			// "#,###" groups thousands, so 12500 shows as "12,500"; a cost of 0 shows as an empty
			// string.
			m_labelCost.text = _cinfo.CostValue.ToString("#,###");
		}

		// OK is re-enabled on every entry because onClickOK disables it, and only Init turns it
		// back on.
		Define.Instance.SetButtonEnable(m_btnOK, true);
	}

	void Update () {
		// This reads Input directly, so either Escape or Q closes the panel.
		if(Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Q)) {
			onClickClose(m_btnClose);
		}
	}

	public override void EnterPanel ()
	{
		m_isEntered = true;
		Init ();
	}

	void onClickOK(GameObject go) {
		// The button is disabled before the request is built. If MakeLegendCharReq returns early,
		// it stays off until Init runs on the next EnterPanel.
		Define.Instance.SetButtonEnable(go, false);
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		MakeLegendCharReq();
	}

	void onClickClose(GameObject go) {
		_slot1 = -1;
		_slot2 = -1;
		_slot3 = -1;
		
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		// "100LegendCharacter" is registered as the trigger scene for this button before the event
		// is sent; the success path registers "12CharacterMixResult" on m_btnOK instead.
		UIPanelAnimActivity.InsertActivityTriggerScene (go, "100LegendCharacter");
		go.SendMessage ("onAnimActivityTriggerEvent");
	}

	/// <summary>
	/// A slot counts as in use only if an entry in one of the five lists has that slot and a
	/// nonzero CharID. For example, slot 4 listed in ArrPvPChars with CharID 0 does not count.
	/// </summary>
	bool IsJoiningCharacter(int slot) {
		foreach(iCharacterInfo cinfo in iLogin.Inst.ArrJoinChars) {
			if(cinfo.Slot == slot && cinfo.CharID != 0) return true;
		}
		foreach(iCharacterInfo cinfo in iLogin.Inst.ArrArenaDefenceChars) {
			if(cinfo.Slot == slot && cinfo.CharID != 0) return true;
		}
		foreach(iCharacterInfo cinfo in iLogin.Inst.ArrArenaOffenseChars) {
			if(cinfo.Slot == slot && cinfo.CharID != 0) return true;
		}
		foreach(iCharacterInfo cinfo in iLogin.Inst.ArrPvPChars) {
			if(cinfo.Slot == slot && cinfo.CharID != 0) return true;
		}
		foreach(iCharacterInfo cinfo in iLogin.Inst.ArrInfinityPvEChars) {
			if(cinfo.Slot == slot && cinfo.CharID != 0) return true;
		}
		return false;
	}


	public void MakeLegendCharReq() {
		if(_slot1 < 0 || _slot2 < 0 || _slot3 < 0) return;

		bool isCharException = false;
		isCharException = IsJoiningCharacter(_slot1);
		// The checks stop at the first slot found in use, so at most three scans run.
		if(!isCharException) isCharException = IsJoiningCharacter(_slot2);
		if(!isCharException) isCharException = IsJoiningCharacter(_slot3);

		if(isCharException) {
			// Nothing is sent when a material character is in use; message 36 is shown from local
			// text.
			OpenMessageBox (GetErrorMsg(36), UIPanelMessageBox.MsgType.MB_OK, 0, null);
			return;
		}
		
		// The handler is assigned before the command is sent, so the reply arrives here; this
		// replaces any earlier handler.
		WebClient.Instance.EventDelegate.OnMakeLegendChar = onMakeLegendCharEventHandler;
		CMakeLegendCharRequest req = new CMakeLegendCharRequest();
		
		req.i32RecipeID = _cinfo.RecipeID;
		
		List<CMakeCharRecipeSubInfo> list = new List<CMakeCharRecipeSubInfo>();
		
		CMakeCharRecipeSubInfo sub1 = new CMakeCharRecipeSubInfo();
		sub1.i32CharID = _charID1;
		// The byte cast keeps only the low 8 bits, so slot 260 would be sent as 4.
		sub1.u8CharSlot = (byte)_slot1;
		sub1.u8RecipeSlot = (byte)_recipeSlot1;
		
		list.Add(sub1);
		
		CMakeCharRecipeSubInfo sub2 = new CMakeCharRecipeSubInfo();
		sub2.i32CharID = _charID2;
		sub2.u8CharSlot = (byte)_slot2;
		sub2.u8RecipeSlot = (byte)_recipeSlot2;
		
		list.Add(sub2);
		
		CMakeCharRecipeSubInfo sub3 = new CMakeCharRecipeSubInfo();
		sub3.i32CharID = _charID3;
		sub3.u8CharSlot = (byte)_slot3;
		sub3.u8RecipeSlot = (byte)_recipeSlot3;
		
		list.Add(sub3);
		
		req.listMakeCharRecipeSubInfo = list;
		
		WebClient.Instance.Command.MakeLegendChar(req);
		
		// Loading starts after sending; both branches of the reply handler stop it.
		StartNetworkLoading ();
	}
	

	public void onMakeLegendCharEventHandler(CMakeLegendCharNotify notify) {
		if(notify.Result == true) {
			// Deleted slots come as untyped objects. Nulls are skipped, and the rest are converted
			// with Convert.ToInt32 before removal from the login data.
			foreach(object item in notify.listDelCharSlot) {
				if(item != null) {
					int delCharSlot = System.Convert.ToInt32(item);
					iLogin.Inst.remove_character_value(delCharSlot);
				}
			}
			
			int nChar = notify.cMakeCharInfo.i32CharID;
			iCharacterInfo cmakeInfo;
			
			// The result panel is set up only if the character can be built from static data; the
			// money update and close below run either way.
			if(StaticData.Instance.CreateCharacter(nChar, out cmakeInfo) != false) {
				cmakeInfo.Slot = notify.cMakeCharInfo.i16Slot;
				// These static fields are filled before CreatePanelCharacterMixResult is called,
				// so the new panel is created after its inputs are set.
				UIPanelCharacterMixResult._cinfo = cmakeInfo;
				UIPanelCharacterMixResult._isSuccess = UIPanelCharacterMixResult.MixResultType.Success;
				
				UIPanelCharacterMixResult._isMailboxReceive = 0;
				UIPanelCharacterMixResult._AgainGacha = 0;
				
				
				UIPanelCharacterMixResult._isLegendCharacterMake = true;
				
				m_maingame.m_panelMain.CreatePanelCharacterMixResult(); 
				UIPanelAnimActivity.InsertActivityTriggerScene (m_btnOK, "12CharacterMixResult");
			}

			EMONEY_TYPE moneyType = notify.eMoneyType;
			int nrqMoney = notify.int32MoneyAmount;
			
			// Type 0 is Diamond, 1 is GameMoney and 2 is SocialPoint; other values change nothing.
			// The amount replaces the stored balance rather than being added to it.
			switch((int)moneyType) {
			case 0:
				iLogin.Inst.Diamond = nrqMoney;
				break;
			case 1:
				iLogin.Inst.GameMoney = nrqMoney;
				break;
			case 2:
				iLogin.Inst.SocialPoint = nrqMoney;
				break;
			default:
				break;
			}
			
			m_maingame.update_panelMainTopPanel();
			m_maingame.m_panelMain.GetPanelTeam().setViewPortCameraEnable(true);

			StopNetworkLoading();

			// The close is sent through m_btnOK, which got the "12CharacterMixResult" trigger
			// scene on success.
			m_btnOK.SendMessage ("onAnimActivityTriggerEvent");

		} else {
			StopNetworkLoading();
			// On failure the popup stays open with the server's error message, and OK stays
			// disabled.
			OpenMessageBox (GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
	}
}
