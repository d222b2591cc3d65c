/*
 * Shows the detail popup for one equipment item and sends the server requests that act on it. The
 * inventory main panel calls SetItemInfo with the item and whether it is worn. That call stores
 * both in fields, fills the labels and sprites, and enables or shows the buttons. A button click
 * either opens another inventory sub-panel, or opens a message box whose YES returns through
 * ReponseMessageBox keyed by an attribute number, or starts network loading, sets a callback on
 * WebClient's event delegate and sends a request. Each success callback updates the cached login
 * data, refreshes the inventory views, hides this popup and stops loading.
 */
using UnityEngine;
using System.Collections.Generic;
using MuhanDefine;
using SytaLin;

public class UIPanelInventoryItemMain : UIPopupPanel {

	/// <summary>
	/// 아이템 공통 정보
	/// </summary>
	public UILabel m_strItemName;
	public UILabel m_strStrengthen;
	public UILabel m_strStat1;
	public UILabel m_strGemStat;
	public UISprite	m_ImageGemStat;
	public UILabel m_strNumStat1;
	public UILabel m_strGemNumStat;
	public UISprite	m_ImageGrade;
	public UISprite m_ImageGem;
	public UILabel m_strGemAbility;
	public UITexture m_ImagePortrait;

	public GameObject m_EquipObj;
	public UILabel	  m_strEquipTypeObj;
	public UISprite   m_EquipTypeImage;

	/// <summary>
	/// 버튼객체
	/// </summary>
	public GameObject m_BtnEquip;
	public GameObject m_BtnUnEquip;
	public GameObject m_BtnGemEquip;
	public GameObject m_BtnGemUnEquip;
	public GameObject m_BtnDevide;
	public GameObject m_BtnStrengthen;
	public GameObject m_BtnSell;
	public GameObject m_StrengthenObj;
	public GameObject m_GemEquipGroup;
	public GameObject m_GemUnEquipGroup;
	public GameObject m_BtnClose;

	/// <summary>
	/// Fetched in Awake and used by every handler; onClickEquip fetches it again before use.
	/// </summary>
	GameMain	m_maingame;

	/// <summary>
	/// The item shown. SetItemInfo sets it, and every click handler and network callback reads it,
	/// so SetItemInfo must run before any button is used.
	/// </summary>
	iEquip	m_Equip;

	/// <summary>
	/// True when the item is attached to the selected character. It blocks selling and dividing,
	/// and it chooses whether the rune-detach callback updates the character data or the unworn
	/// list ArrEquip.
	/// </summary>
	bool			m_bIsEquip;
	/// <summary>
	/// Not read or written by any method here.
	/// </summary>
	bool			m_bIsGem;

	/// <summary>
	/// Click listeners are registered once per component lifetime. The message box and loading
	/// panel fields are inherited and are taken from GameMain.
	/// </summary>
	void Awake() {
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		

		Define.Instance.AddClickEventListener(m_BtnEquip, onClickEquip);
		Define.Instance.AddClickEventListener(m_BtnUnEquip, onClickUnEquip);
		Define.Instance.AddClickEventListener(m_BtnGemEquip, onClickGemEquip);
		Define.Instance.AddClickEventListener(m_BtnGemUnEquip, onClickGemUnEquip);
		Define.Instance.AddClickEventListener(m_BtnDevide, onClickDevide);
		Define.Instance.AddClickEventListener(m_BtnStrengthen, onClickStrengthen);
		Define.Instance.AddClickEventListener(m_BtnSell, onClickSell);
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
	}

	void onClickClose(GameObject go) {
        m_maingame.playAudioClip("UI_Cancel.ogg");
		UIPanelInventoryMain.Instance().HideItemMain(false);
	}

	void  OnEnable () {
	}
	
	/// <summary>
	/// Makes the buttons active again on hide, so the next display starts with them visible.
	/// SetItemInfo then sets Equip and UnEquip to match the worn state.
	/// </summary>
	void OnDisable() {
		m_BtnSell.gameObject.SetActive(true);
		m_BtnUnEquip.gameObject.SetActive(true);
		m_BtnGemEquip.gameObject.SetActive(true);
		m_BtnGemUnEquip.gameObject.SetActive(true);
		m_BtnDevide.gameObject.SetActive(true);
		m_BtnStrengthen.gameObject.SetActive(true);
		m_BtnSell.gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		// EnterPanel sets m_isEntered, so SetEnter runs on the next frame only, because SetEnter
		// clears the flag.
		if( m_isEntered ) {
			SetEnter();		
		}
	}
	
	void SetEnter() {
	
		m_isEntered = false;

	}
	
	public override void EnterPanel() {
		m_isEntered = true;
		m_popuppanelEntered = true;
	}
	
	/// <summary>
	/// Clears only the popup flag; m_isEntered is reset by SetEnter.
	/// </summary>
	public override void ExitPanel() {
		m_popuppanelEntered = false;
	}

	/// <summary>
	/// Sets the button states before filling the display. Worn items cannot be sold or divided. The
	/// Equip button is shown only for unworn items, and UnEquip only for worn ones.
	/// </summary>
	public void SetItemInfo(ref iEquip EquipData, bool bIsEquip = false)
	{
		m_bIsEquip = bIsEquip;
		m_Equip = EquipData;
		Define.Instance.SetButtonEnable(m_BtnSell, !m_bIsEquip);
		Define.Instance.SetButtonEnable(m_BtnDevide, !m_bIsEquip);

		// EquipType 4 is the one type that gets no strengthen button and no "+level" label.
		bool isStrengthen = true;

		// 업그레이드 불가능한 아이템은 틀림
		if (m_Equip.EquipType == 4)
		{
			isStrengthen = false;
		}

		Define.Instance.SetButtonEnable(m_BtnStrengthen, isStrengthen);


		if( null != m_EquipObj )
		{
			m_EquipObj.SetActive(bIsEquip);
      	}
		
		m_BtnEquip.SetActive(!bIsEquip);
		m_BtnUnEquip.SetActive(bIsEquip);

		m_strItemName.text = Localization.instance.Get(EquipData.CodeName);
		
		//< 강화 표시
		if( null != m_strStrengthen )
		{
			if( EquipData.EquipType != 4 )
            {
			    m_StrengthenObj.SetActive(true);
			    m_strStrengthen.gameObject.SetActive(true);

			    // A ReinforceLvl of 7, for example, is shown as "+7".
			    m_strStrengthen.text = "+" + EquipData.ReinforceLvl.ToString();
            }
            else
            {
                m_StrengthenObj.SetActive(false);
			    m_strStrengthen.gameObject.SetActive(false);
            }
		}

		if( null != m_strStat1 )
		{
			UIPanelInventoryMain.GetAttrValue(ref EquipData, ref m_strStat1, ref m_strNumStat1);
		}

		
		if( null != m_ImageGrade )
		{
			// The grade string is appended to the prefix, so the sprite must exist for every grade
			// that GetGradeString returns.
			m_ImageGrade.spriteName = "IconGrade" + EquipData.GetGradeString();
		}
	
		if( null != m_ImagePortrait )
		{
			// The portrait file name is the item ID padded to four digits. For example, ID 37
			// loads "0037.png" from the bundle "equipmentData.ab".
			m_ImagePortrait.mainTexture = Define.Instance.LoadTextureFromAssetBundle(EquipData.ID.ToString("D4") + ".png", "equipmentData.ab");
		}

		// Set true only when the first rune slot holds a gem with positive RuneData. It chooses
		// between the gem-equip group and the gem-unequip group below.
		bool bIsSocket = false;

		if( null != m_ImageGem )
		{
			if( EquipData.RuneCnt > 0 )
			{
				// Only rune slot 0 is inspected. For AssetID 12 the sprite is "gem0012_small". For
				// AddEquipAttrType 3 the stat key becomes "Stat2", and the same index with
				// RuneData formats the value text.
				if( null != EquipData.arrRuneInfo && EquipData.arrRuneInfo.Length > 0 && EquipData.arrRuneInfo[0].RuneData > 0 )
				{
					bIsSocket = true;
					m_ImageGem.gameObject.SetActive(true);
					m_ImageGemStat.gameObject.SetActive(true);
					m_ImageGem.spriteName = "gem" + EquipData.arrRuneInfo[0].AssetID.ToString("D4") + "_small";
					m_ImageGemStat.spriteName = m_ImageGem.spriteName;
	
					m_strGemStat.gameObject.SetActive(true);
					m_strGemNumStat.gameObject.SetActive(true);

					m_strGemStat.text = Localization.instance.Get("Stat" + (EquipData.arrRuneInfo[0].AddEquipAttrType -1));
					m_strGemNumStat.text = UIPanelEquipContents.getPointString(EquipData.arrRuneInfo[0].AddEquipAttrType -1, EquipData.arrRuneInfo[0].RuneData);		
				}
				else
				{
					// The socket exists but is empty, so a type-specific empty-slot sprite is
					// shown, e.g. "GemSlot2" for EquipType 2, and the gem stat texts are hidden.
					bIsSocket = false;
					m_ImageGem.gameObject.SetActive(true);
					m_ImageGemStat.gameObject.SetActive(true);
					m_ImageGem.spriteName = "GemSlot" + EquipData.EquipType;
					m_ImageGemStat.spriteName = "GemSlot" + EquipData.EquipType;
	
					m_strGemStat.gameObject.SetActive(false);
					m_strGemNumStat.gameObject.SetActive(false);		
				}
				m_ImageGem.MakePixelPerfect();
			}
			else
			{
				// The item has no sockets, so every gem visual is hidden and bIsSocket stays
				// false.
				m_strGemStat.gameObject.SetActive(false);
				m_strGemNumStat.gameObject.SetActive(false);
				m_ImageGemStat.gameObject.SetActive(false);
				m_ImageGem.gameObject.SetActive(false);
			}
		}

		// When m_ImageGem is null, bIsSocket stays false, and the gem-equip group shows.
		m_GemEquipGroup.SetActive(!bIsSocket);
		m_GemUnEquipGroup.SetActive(bIsSocket);

		// Gem equipping is enabled only for EquipGrade 4 and above.
		Define.Instance.SetButtonEnable(m_BtnGemEquip, m_Equip.EquipGrade >= 4);

		if( null != m_strEquipTypeObj )
		{
			m_strEquipTypeObj.text = Localization.instance.Get("EquipType" + EquipData.EquipType);
		}
        if (null != m_EquipTypeImage)
        {
            UIPanelInventoryMain.SetEquipTypeColor(ref m_EquipTypeImage, EquipData.EquipType);
        }
    }

	/// <summary>
	/// Sends a request only if the item's ID is found in ArrEquip, the list of unworn items. The
	/// request carries the selected character's slot and the item's inventory slot. It returns
	/// after the first match, so at most one request goes out per click.
	/// </summary>
	public void onClickEquip(GameObject go) {
		m_maingame = GameMain.GetGameMain();
		m_maingame.playAudioClip("UI_Equip_EquipOn.ogg");

		for( int i = 0 ; i < iLogin.Inst.ArrEquip.Count ; ++i )
		{
			if( iLogin.Inst.ArrEquip[i].ID == m_Equip.ID )			
			{
				StartNetworkLoading();
				iCharacterInfo CharData = UIPanelInventoryMain.Instance().GetInvenChar().GetSelectedCharInfo();
				
				WebClient.Instance.EventDelegate.OnAttachEquipItem = AttachEquipItemCallback ;					

				CAttachEquipItemRequest AttachEquipReq = new CAttachEquipItemRequest();
				AttachEquipReq.i16CharSlot = (short) CharData.Slot;
				AttachEquipReq.i16EquipSlot = (short) m_Equip.Slot;
				
				WebClient.Instance.Command.AttachEquipItem(AttachEquipReq);
				return;
			}
		}
		
	}
	
	void onClickUnEquip(GameObject go) {
        m_maingame.playAudioClip("UI_Equip_EquipOff.ogg");
		
		// The detached item goes back into ArrEquip, so unequipping is refused once that list has
		// reached MaxEquipmentCount.
		if( Define.Instance.MaxEquipmentCount <= iLogin.Inst.ArrEquip.Count )
		{
			m_maingame.OpenMessageBox(Localization.instance.Get("FullUnEquipMsg") , UIPanelMessageBox.MsgType.MB_OK);
            return;
		}
		
		StartNetworkLoading();
		iCharacterInfo CharData = UIPanelInventoryMain.Instance().GetInvenChar().GetSelectedCharInfo();

		WebClient.Instance.EventDelegate.OnDetachEquipItem = DetachEquipItemCallback;

		CDetachEquipItemRequest DetachEquipReq = new CDetachEquipItemRequest();
		// The server is given the equip type, not an item slot. The callback uses that type as the
		// index into the character's attached-equipment array.
		DetachEquipReq.eEquipType = (EEQUIP_TYPE)m_Equip.EquipType;	
		DetachEquipReq.i16CharSlot = (short)CharData.Slot;
		
		WebClient.Instance.Command.DetachEquipItem(DetachEquipReq);

	}
	

	void onClickGemEquip(GameObject go) {
        m_maingame.playAudioClip("UI_Button.ogg");

		UIPanelInventoryMain.Instance().ShowAddGem(ref m_Equip, m_bIsEquip);
	}
	
	/// <summary>
	/// Removing a gem needs a free rune-inventory place and enough Diamond for the cost tied to the
	/// slot-0 rune's grade. If the balance is short, the "100BuyCash" scene opens instead.
	/// Otherwise a confirmation with attribute 1541 is shown, and the request is sent only after
	/// ReponseMessageBox gets YES.
	/// </summary>
	void onClickGemUnEquip(GameObject go) {
		
        m_maingame.playAudioClip("UI_Button.ogg");
		

		//주머니 체크
		if( Define.Instance.MaxRuneInvCount <= iLogin.Inst.ArrRune.Count )
		{
			m_maingame.OpenMessageBox(Localization.instance.Get("FullUnGemMsg") , UIPanelMessageBox.MsgType.MB_OK);
			return;
		}
		
		int UnGemCost = CGameConfig.GetDetachRuneItemCost( (byte)m_Equip.arrRuneInfo[0].Grade);
		
		if( iLogin.Inst.Diamond < UnGemCost )
		{
			m_maingame.find_UIPanelAnimScene("100BuyCash").onBeginEvent();
			return;			
		}

		// The cost is shown as an absolute value in the localized confirmation text.
		int nPer = UnityEngine.Mathf.Abs(CGameConfig.GetDetachRuneItemCost( (byte)m_Equip.arrRuneInfo[0].Grade));

		m_maingame.OpenMessageBox( Localization.instance.Get("UnEquipGem", nPer) , UIPanelMessageBox.MsgType.MB_OKCancel, 1541, gameObject );
	}

	/// <summary>
	/// Always detaches rune index 0 from the item, which the server identifies by its ItemDBID.
	/// </summary>
	void SendDetachRuneItem()
	{
		StartNetworkLoading();
		byte byRuneIdx = 0;
		
		WebClient.Instance.EventDelegate.OnDetachRuneItem = DetachRuneItemCallback;

		CDetachRuneItemRequest TempReq = new CDetachRuneItemRequest();
			
		TempReq.i64ItemDBID = m_Equip.ItemDBID;
		TempReq.u8RuneIdx = byRuneIdx;
		WebClient.Instance.Command.DetachRuneItem(TempReq);
		
	}

	/// <summary>
	/// Scans the static rune table for a matching RuneID. If nothing matches, RuneInfo is left as
	/// passed in. If IDs repeat, later matches overwrite earlier ones.
	/// </summary>
	void GetRuneInfo(int nRuneID, ref iRuneInfo RuneInfo)
	{
		List<iRuneInfo> runelist = StaticData.Instance.GetRuneInfo;
		int cnt = runelist.Count;
		
		for( int i = 0; i < cnt ; ++ i )
		{
			if( runelist[i].RuneID == nRuneID )
			{
				RuneInfo = runelist[ i ];
			}
			
		}
	}
	
	/// <summary>
	/// For a worn item, the rune slot is rebuilt in the character's attached-equipment entry at
	/// index EquipType, its identifiers are zeroed, and the stats are recomputed. For an unworn
	/// item, the matching ArrEquip entry, found by inventory slot, is replaced by m_Equip with the
	/// slot cleared. In both cases the removed rune is added to ArrRune at the slot the server
	/// returned.
	/// </summary>
	void DetachRuneItemCallback( CDetachRuneItemNotify notify)
	{
		bool bResult = notify.Result;
		int ErrorCode = notify.ErrorCode;
	
		if(bResult)
		{
			
			long i64ItemDBID = notify.i64ItemDBID;
			short u8Slot = notify.u8RuneIdx;
			int i16RuneSlot =  notify.i16RuneSlot;
			int i32RuneID =  notify.i32RuneID;
			
			if( m_bIsEquip )
			{
				iCharacterInfo CharData = UIPanelInventoryMain.Instance().GetInvenChar().GetSelectedCharInfo();
				CharData.arrAttachEquipInfo[ m_Equip.EquipType ].ItemDBID = i64ItemDBID;

				CharData.arrAttachEquipInfo[ m_Equip.EquipType ].arrRuneInfo[ u8Slot ] = StaticData.Instance.CreateRuneData( i32RuneID );
				CharData.arrAttachEquipInfo[ m_Equip.EquipType ].arrRuneInfo[ u8Slot ].Slot = -1;
				CharData.arrAttachEquipInfo[ m_Equip.EquipType ].arrRuneInfo[ u8Slot ].RuneID = 0;
				CharData.arrAttachEquipInfo[ m_Equip.EquipType ].arrRuneInfo[ u8Slot ].RuneData = 0;

				iCharacterInfo TempCharData = CharData;
				// GetCharFormular writes the recomputed character into TempCharData. That result
				// is stored into both the character list and the join-character list so the two
				// stay in step.
				Define.Instance.GetCharFormular( ref CharData, out TempCharData);
		
				iLogin.Inst.change_character_value(CharData.Slot, TempCharData);
				iLogin.Inst.change_joincharacter_value(CharData.Slot, TempCharData);
			
			
				UIPanelInventoryMain.Instance().GetInvenChar().UpdateSelectedCharEquipInfo(m_Equip.EquipType, true);
				iRuneInfo NewRuneData = new iRuneInfo();
				GetRuneInfo( i32RuneID, ref NewRuneData  );
				NewRuneData.Slot = i16RuneSlot;
				NewRuneData.RuneID = i32RuneID;
				iLogin.Inst.ArrRune.Add( NewRuneData );
			}
			else
			{
				for( int i = 0; i < iLogin.Inst.ArrEquip.Count ; ++ i )
				{
					if( iLogin.Inst.ArrEquip[ i ].Slot == m_Equip.Slot  )
					{
						m_Equip.ItemDBID = i64ItemDBID;
						m_Equip.arrRuneInfo[ u8Slot ].Slot = -1;
						m_Equip.arrRuneInfo[ u8Slot ].RuneID = 0;
						m_Equip.arrRuneInfo[ u8Slot ].RuneData = 0;
						
						iLogin.Inst.ArrEquip[i] = m_Equip;
						
						break;
					}
				}
				
				iRuneInfo NewRuneData = new iRuneInfo();

				GetRuneInfo( i32RuneID, ref NewRuneData  );
				NewRuneData.Slot = i16RuneSlot;
				NewRuneData.RuneID = i32RuneID;
				iLogin.Inst.ArrRune.Add( NewRuneData );
			}


		// On success the item list is re-sorted and this popup is hidden. The gold balance then
		// comes from the server's reported remainder.
		UIPanelInventoryMain.Instance().GetInvenItemList().ComplateEquipSortting(false);
		UIPanelInventoryMain.Instance().HideItemMain(false);
		iLogin.Inst.GameMoney = notify.i32RemainGold;
		m_maingame.update_panelMainTopPanel();
        m_maingame.playAudioClip("UI_Equip_GemOff.ogg");
		m_maingame.OpenMessageBox( Localization.instance.Get("OkDetachRune") , UIPanelMessageBox.MsgType.MB_OK);

		}
		else
		{
			m_maingame.OpenMessageBox(GetErrorMsg( ErrorCode) , UIPanelMessageBox.MsgType.MB_OK);
		}

		// Runs on both success and failure, so the loading indicator started by SendDetachRuneItem
		// always ends.
		StopNetworkLoading();
	}


	/// <summary>
	/// The button is already disabled for worn items, and this check repeats that rule with a
	/// message. Dividing also needs a free place in the rune inventory.
	/// </summary>
	void onClickDevide(GameObject go) {
        m_maingame.playAudioClip("UI_Button.ogg");
		if( m_bIsEquip)
		{
			m_maingame.OpenMessageBox(Localization.instance.Get("NotDevide") , UIPanelMessageBox.MsgType.MB_OK);
			return;
		}
		
		if(Define.Instance.MaxRuneInvCount <= iLogin.Inst.ArrRune.Count)
		{
			m_maingame.OpenMessageBox(Localization.instance.Get("FullDevideGemMsg") , UIPanelMessageBox.MsgType.MB_OK);
			return;						
		}
		
		UIPanelInventoryMain.Instance().ShowItemDevide(ref m_Equip);
	}


	void onClickSell(GameObject go) {
        m_maingame.playAudioClip("UI_Button.ogg");
		
		// The item is handed to the sell popup through its static fields, in single-item mode. The
		// message is then sent to the clicked button's GameObject, whose components react to it.
		UIPanelInventoryPopupSellAll._Equip = m_Equip;
		UIPanelInventoryPopupSellAll.bIsSingleItem = true;
		
	go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	/// <summary>
	/// 강화...
	/// </summary>
	/// <param name="go">Go.</param>
	public void onClickStrengthen(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg");
		// At the maximum reinforce level, strengthening is replaced by an offer to combine.
		// Attribute 250 sends a YES to ShowItemCombine.
		if (m_Equip.ReinforceLvl >= CGameConfig.cu8MaxEquipReinforceLvl) {
			m_maingame.OpenMessageBox(Localization.instance.Get("AskItemCombine"), UIPanelMessageBox.MsgType.MB_OKCancel, 250, gameObject);
			return;
		}

	UIPanelInventoryMain.Instance().ShowItemStrengthen(ref m_Equip, m_bIsEquip);
	}
	
	/// <summary>
	/// Routes a YES by the shared UIPanelMessageBox.m_attribute: 250 opens combining and 1541 sends
	/// the rune detach. Other answers and attributes do nothing.
	/// </summary>
	public override void ReponseMessageBox( int clickType)
	{
		if( clickType == UIPanelMessageBox.YES)
		{	
			if( UIPanelMessageBox.m_attribute == 250)
			{
				UIPanelInventoryMain.Instance().ShowItemCombine( ref m_Equip, m_bIsEquip);
				return;	
			}
			else if( UIPanelMessageBox.m_attribute == 1541)
			{
				SendDetachRuneItem();
			}
		}
	}
	
	/// <summary>
	/// Takes the item at the inventory slot the server returned, removes it from ArrEquip, and sets
	/// its ID, DBID and type from the notify. It then stores the item in the character's attached
	/// array at index type and recomputes the character's stats.
	/// </summary>
	void AttachEquipItemCallback(CAttachEquipItemNotify notify)
	{
		bool bResult = notify.Result;
		int ErrorCode = notify.ErrorCode;

		if(bResult)
		{
			int _16EquipSlot = notify.i16EquipSlot;
			// If no ArrEquip entry has the returned slot, this default item, filled only with the
			// notify's fields, is the one attached.
			iEquip EquipedItem = new iEquip();					
			
			//착용하려하는 아이템 저장.
			for(int j = 0; j < iLogin.Inst.ArrEquip.Count; j ++)
			{
				if( iLogin.Inst.ArrEquip[ j ].Slot == _16EquipSlot)
				{
					EquipedItem = iLogin.Inst.ArrEquip[ j ];
					break;
				}
			}
			
			iLogin.Inst.remove_equipment(_16EquipSlot);	
			
			int _32EquipType = (int)notify.eEquipType;
			int _32EquipID = notify.i32EquipID;
			long _64ItemDBID = notify.i64ItemDBID;

			EquipedItem.ID = _32EquipID;
			EquipedItem.ItemDBID = _64ItemDBID;
			EquipedItem.EquipType = _32EquipType;
			
			iEquip PrevEquipedItem = new iEquip();
		
			int _16CharSlot = notify.i16CharSlot;
			iCharacterInfo CharData = iLogin.Inst.get_character_slot( _16CharSlot);
			
			// A CharID of 0 or less means no character was found in that slot, and then no
			// character data changes.
			if(CharData.CharID > 0)
			{
				PrevEquipedItem = CharData.arrAttachEquipInfo[ _32EquipType ];
				CharData.arrAttachEquipInfo[ _32EquipType ] = EquipedItem;
				
				iCharacterInfo TempCharData = CharData;
				
				Define.Instance.GetCharFormular( ref CharData, out TempCharData);
				iLogin.Inst.change_character_value(_16CharSlot, TempCharData);
				iLogin.Inst.change_joincharacter_value(_16CharSlot, TempCharData);	
			}
			
			
			// When the server reports a replaced item, the previous occupant of that type slot
			// goes back into ArrEquip with the server's slot, ID, DBID and type.
			if( null != notify.cDetachEquipItemInfo  )
			{
				PrevEquipedItem.EquipType = (int)notify.cDetachEquipItemInfo.eEquipType;
				PrevEquipedItem.Slot = notify.cDetachEquipItemInfo.i16EquipSlot;
				PrevEquipedItem.ID = notify.cDetachEquipItemInfo.i32EquipID;
				PrevEquipedItem.ItemDBID = notify.cDetachEquipItemInfo.i64ItemDBID;	
				
				iLogin.Inst.ArrEquip.Add(PrevEquipedItem); 
			}
			
			UIPanelInventoryMain.Instance().GetInvenChar().UpdateSelectedCharEquipInfo(_32EquipType, true);
			UIPanelInventoryMain.Instance().GetInvenItemList().ComplateEquipSortting(false);
			UIPanelInventoryMain.Instance().HideItemMain(false);
			
		}
		else
		{
			m_maingame.OpenMessageBox(GetErrorMsg( ErrorCode) , UIPanelMessageBox.MsgType.MB_OK);
		}

		StopNetworkLoading();
	}
	
	/// <summary>
	/// Puts the formerly attached item back into ArrEquip with the slot, DBID, ID and type the
	/// server returned. The character's type slot is marked empty and its stats are recomputed.
	/// </summary>
	void DetachEquipItemCallback(CDetachEquipItemNotify notify)
	{
		bool bResult = notify.Result;
		int ErrorCode = notify.ErrorCode;

		if(bResult)
		{
			int _16CharSlot = notify.i16CharSlot;		
			int _32EquipType = (int)notify.eEquipType;			
			int _32EquipID = notify.i32EquipID;
			long _64ItemDBID = notify.i64ItemDBID;
			int _16EquipSlot = notify.i16EquipSlot;
			
			iCharacterInfo CharData = iLogin.Inst.get_character_slot(_16CharSlot);
			
			iEquip PrevEquipedItem = new iEquip();
			if(CharData.CharID > 0){
				
				PrevEquipedItem = CharData.arrAttachEquipInfo[ _32EquipType ] ;
				// An ID of 0 marks the type slot as empty; the other fields of the entry are left
				// as they were.
				CharData.arrAttachEquipInfo[ _32EquipType ].ID = 0;
	
				
				iCharacterInfo TempCharData = CharData;
				
				Define.Instance.GetCharFormular( ref CharData, out TempCharData);
				iLogin.Inst.change_character_value(_16CharSlot, TempCharData);
				iLogin.Inst.change_joincharacter_value(_16CharSlot, TempCharData);
				
			}
			
			// If no character was found, a default item carrying only these four fields is added
			// to ArrEquip.
			PrevEquipedItem.Slot = _16EquipSlot;
			PrevEquipedItem.ItemDBID = _64ItemDBID;
			PrevEquipedItem.ID = _32EquipID;
			PrevEquipedItem.EquipType = _32EquipType;
			
			
			iLogin.Inst.ArrEquip.Add(PrevEquipedItem); 


			UIPanelInventoryMain.Instance().GetInvenChar().UpdateSelectedCharEquipInfo(_32EquipType, false);
			UIPanelInventoryMain.Instance().GetInvenItemList().ComplateEquipSortting(false);
			UIPanelInventoryMain.Instance().HideItemMain(false);
			
		}
		else
		{
			m_maingame.OpenMessageBox(GetErrorMsg( ErrorCode) , UIPanelMessageBox.MsgType.MB_OK);
		}

		StopNetworkLoading();
	}
}
