/*
 * Shows a nine-slot fixed gacha coupon board. Other code fills the static coupon and header fields
 * first. OnEnable then resets all nine slots to face-down buttons and draws the header, and
 * EnterPanel asks the server which slots this user has already opened. The reply callback turns
 * those slots face-up and sets the price of the next pick from the number of entries returned.
 * Clicking a slot checks that the coupon is still listed and that diamonds cover the price, stores
 * the slot in both process panels' statics and asks for confirmation; ReponseMessageBox then plays
 * the character or equipment draw scene.
 */
using System.Collections.Generic;
using UnityEngine;

using SytaLin;
using MuhanDefine;

public class UIPanelGacha9 : UIPopupPanel {
    /// <summary>
    /// Set by the opener before the panel is enabled. OnEnable, the load callback and the click
    /// handler all read it, and its FixedGachaType picks character (0), equipment (1) or gem (2)
    /// handling.
    /// </summary>
    static public iFixedGachaCoupon _SelectedCoupon;
    static public string _HeadTitle;
    static public string _HeadComment1;
    static public string _HeadComment2;
    /// <summary>
    /// Besides the listed values, 5 is also handled: it shows the gem header object at index 4 with
    /// a fixed shard icon instead of rune data.
    /// </summary>
    static public int _HeadType; // 0 : 캐릭터, 1 : 돈, 2 : 장비, 3 : 골드, 4 : 보석

    // 버튼클릭
    public GameObject m_BtnClose;
    
    public UILabel m_strCost;
    /// <summary>
    /// These slot arrays are used in parallel at indexes 0 to 8. Awake and OnEnable loop over nine
    /// entries, so each array needs at least nine elements, and array slot i matches server index i
    /// + 1.
    /// </summary>
    public GameObject[] m_BtnGachaItem;
    public UISprite[] m_sprGachaItem;

    public UIPanelTeamCharacterListContent[] m_arrCharList;
    public UIEquipSlot[] m_arrEquipList;
    public UIGemSlot[] m_arrGemList;

	// 0 : 캐릭터가챠, 1 : 장비가챠, 2 : 보석가챠
	public GameObject[] m_objType;

	// 0 : 캐릭터, 1 : 돈, 2 : 장비, 3 : 골드, 4 : 보석
	public GameObject[] m_objHeadType;

    public UILabel m_strHeadTitle;
    public UILabel m_strHeadComment1;
    public UILabel m_strHeadComment2;
    public UILabel m_strCurrentCash;
    
    private GameMain m_maingame;
    /// <summary>
    /// Price of the next pick, read from the coupon's Cost table in the load callback and used both
    /// for the diamond check and for the confirmation text.
    /// </summary>
    private int m_cost;
    /// <summary>
    /// Zero-based slot chosen in onClickGachaItem, read later by ReponseMessageBox to find the
    /// button that plays the draw animation.
    /// </summary>
    private int m_selectedItem;



    void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();

        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        // All nine slot buttons share one handler, which finds the clicked slot by comparing
        // GameObjects.
        Define.Instance.AddClickEventListener(m_BtnClose, new UIEventListener.VoidDelegate(onClickClose));
        for (int i = 0; i < 9; ++i)
            Define.Instance.AddClickEventListener(m_BtnGachaItem[i], new UIEventListener.VoidDelegate(onClickGachaItem));

    }

    void OnEnable()
    {
        for (int i = 0; i < 9; ++i) {
            // Every slot starts face-down; the load callback later hides the button and shows a
            // result widget for each slot already drawn.
            m_BtnGachaItem[i].SetActive(true);

            m_arrCharList[i].gameObject.SetActive(false);
			m_arrEquipList[i].gameObject.SetActive(false);
            m_arrGemList[i].gameObject.SetActive(false);

            // Type 0 uses Gacha_New01, type 1 uses Gacha_New03 and any other type uses
            // Gacha_New02.
            m_sprGachaItem[i].spriteName = _SelectedCoupon.FixedGachaType == 0 ? "Gacha_New01": (_SelectedCoupon.FixedGachaType == 1? "Gacha_New03" : "Gacha_New02" );
            m_sprGachaItem[i].MakePixelPerfect();
        }

        m_objType[0].SetActive(_SelectedCoupon.FixedGachaType == 0);
		m_objType[1].SetActive(_SelectedCoupon.FixedGachaType == 1);
		m_objType[2].SetActive(_SelectedCoupon.FixedGachaType == 2);
		

		int iHeadType = _HeadType;
		// Type 5 has no header object of its own, so it borrows the gem header at index 4.
		if( _HeadType == 5 ) 
		{
			iHeadType = 4;
		}

		// HeadType
		for(int i=0; i<5; ++i)
			m_objHeadType[i].SetActive(iHeadType == i);


		if(_HeadType == 0) // CHARACTER
        {
            iCharacterInfo aCharInfo;
            // The header preview is filled only when the coupon's SpecificResult resolves in
            // static data; otherwise the header object is shown without data.
            if (StaticData.Instance.CreateCharacter(_SelectedCoupon.SpecificResult, out aCharInfo)) 
            { 
                UICharacterInfo uiCharInfo = m_objHeadType[0].GetComponent<UICharacterInfo>();
                uiCharInfo.set_charinfo (aCharInfo);
            }
        }
        else if(_HeadType == 2) // EQUIP
        {
            iEquip equip;
            if (StaticData.Instance.GetEquipments.TryGetValue (_SelectedCoupon.SpecificResult, out equip)) 
            {
                UIEquipSlot uiEquipSlot = m_objHeadType[2].GetComponent<UIEquipSlot>();
                uiEquipSlot.initialize(ref equip);
            }
        }
        else if(_HeadType == 4) // RUNE
        {
            iRuneInfo runeInfo = new iRuneInfo();
            if (StaticData.Instance.GetRuneData (_SelectedCoupon.SpecificResult, ref runeInfo) ) 
            {
                UIGemSlot uiGemSlot = m_objHeadType[4].GetComponent<UIGemSlot>();
                uiGemSlot.initialize(ref runeInfo);
            }
        }
		else if ( _HeadType == 5 ) 
		{
			// 장비파편
			UIGemSlot uiGemSlot = m_objHeadType[4].GetComponent<UIGemSlot>();
			// Only the gem slot's texture is replaced here; no rune data is set for this header.
			uiGemSlot.m_tex.mainTexture = Define.Instance.LoadTextureFromAssetBundle("RewardIconItemJewel.png", "equipmentData.ab");
		}
        // Formats with thousands separators, so 1234567 becomes 1,234,567.
        m_strCurrentCash.text = iLogin.Inst.Diamond.ToString("#,###");

        m_strHeadTitle.text = _HeadTitle;
        m_strHeadComment1.text = _HeadComment1;
        m_strHeadComment2.text = _HeadComment2;
    }

    /// <summary>
    /// Returns true only when the selected coupon's ID is still in the static fixed-coupon list;
    /// otherwise it shows an error box and returns false, and the click is dropped.
    /// </summary>
    bool checkGachaProcessWindow()
    {

        bool isClosedCoupon = false;
        foreach (iFixedGachaCoupon coupon in StaticData.Instance.GetFixedGachaCoupon)
            if (_SelectedCoupon.ID == coupon.ID)
            {
                isClosedCoupon = true;
                break;
            }
        if (!isClosedCoupon)
        {
            OpenMessageBox(Localization.instance.Get("eErrorCode_Failed_CloseFixedGachaCoupon"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
            return false;
        }
        return true;
    }

    public override void ReponseMessageBox(int clickType)
    {
        // Reacts only to OK on the confirmation dialog that onClickGachaItem opens with the
        // BuyCSItem attribute. Other dialogs, such as error boxes, fall through.
        if (clickType == 1 && UIPanelMessageBox.m_attribute == (int)UIPanelMessageBox.iAttribute.BuyCSItem)
        {
            // m_selectedItem was set in onClickGachaItem before the dialog opened, so this is the
            // button of the clicked slot.
            UIPanelAnimActivity aa = m_BtnGachaItem[m_selectedItem].GetComponent<UIPanelAnimActivity>();

            if (aa != null)
            {
                // Character coupons (type 0) open the character draw scene. Equipment and gem
                // coupons both open the equipment draw scene, which picks its result panel from
                // _HeadType.
                string openScene = (_SelectedCoupon.FixedGachaType == 0) ? "13GachaProcess" : "13GachaEquipmentProcess";

                aa.setAnimPanelScene(openScene);
                aa.onAnimActivityTriggerEvent();
            }            
        }
    }

    public override void EnterPanel()
    {
        m_isEntered = true;
        m_popuppanelEntered = true;

        // 로딩 패킷 던짐
        StartNetworkLoading();
        // The handler is attached before the request is sent, so the reply reaches
        // LoadFixedGachaCouponInfoForUserCallback; the loading indicator stays up until that
        // callback stops it.
        WebClient.Instance.EventDelegate.OnLoadFixedGachaCouponInfoForUser = new MuhanServer_NotifyHandler.EventHandler_LoadFixedGachaCouponInfoForUser (LoadFixedGachaCouponInfoForUserCallback);

        CLoadFixedGachaCouponInfoForUserRequest request = new CLoadFixedGachaCouponInfoForUserRequest();
        request.i32FixedGachaCouponID = _SelectedCoupon.ID;
        WebClient.Instance.Command.LoadFixedGachaCouponInfoForUser( request );
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    void onClickClose(GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    /// <summary>
    /// Keys are one-based slot indexes and values are result IDs. An entry with a zero key or a
    /// zero ID is not shown, but it still counts toward the price.
    /// </summary>
    void LoadFixedGachaCouponInfoForUserCallback(CLoadFixedGachaCouponInfoForUserNotify notify)
    {
        bool isSuccess = notify.Result;
        int errorCode = notify.ErrorCode;
        if (isSuccess)
        {
            // Counts every dictionary entry, shown or not. With three entries the next price is
            // Cost[3], so Cost needs one more element than the most entries the server returns.
            int iCount = 0;
            if(notify.DicFixedGachaInfo != null)
            {
                foreach (KeyValuePair<byte, int> k in notify.DicFixedGachaInfo)
                {
                    byte idx = k.Key;
                    int resultID = k.Value;

                    if (idx > 0 && resultID > 0)
                    {
                        if (_SelectedCoupon.FixedGachaType == 0)
                        {
                            iCharacterInfo aCharInfo;
                            if (StaticData.Instance.CreateCharacter(resultID, out aCharInfo)) 
                            {
                                // Server indexes run 1 to 9, so slot 1 maps to array element 0.
                                int i = idx - 1;
                                m_BtnGachaItem[i].gameObject.SetActive(false);

                                m_arrCharList[i].gameObject.SetActive(true);

                                m_arrCharList[i].set_charinfo(aCharInfo);
                            }
                        }
                        else if (_SelectedCoupon.FixedGachaType == 1)
                        {
                            iEquip equip = new iEquip();
                            if (StaticData.Instance.GetEquipments.TryGetValue (resultID, out equip))
                            {
                                int i = idx - 1;
                                m_BtnGachaItem[i].gameObject.SetActive(false);

                                m_arrEquipList[i].gameObject.SetActive(true);
                                m_arrEquipList[i].initialize(ref equip);

                            }

                        }
                        else if (_SelectedCoupon.FixedGachaType == 2)
                        {
                            iRuneInfo runeInfo = new iRuneInfo();
                            if (StaticData.Instance.GetRuneData(resultID, ref runeInfo))
                            {
                                int i = idx - 1;
                                m_BtnGachaItem[i].gameObject.SetActive(false);

                                m_arrGemList[i].gameObject.SetActive(true);
                                m_arrGemList[i].initialize(ref runeInfo);
                            }

                        }
                    }
                    iCount++;
                }

            }

            // With no dictionary, iCount stays 0 and the first price, Cost[0], is used.
            m_cost = _SelectedCoupon.Cost[iCount];
            m_strCost.text = m_cost.ToString();

        }
        else
        {
            OpenMessageBox(GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }
            
        // Loading stops on both success and failure.
        StopNetworkLoading();

    }

    private void onClickGachaItem(GameObject go)
    {
        GameMain.GetGameMain().playAudioClip("UI_Select.ogg");

        
        if(!checkGachaProcessWindow()) 
            return;

        // Without enough diamonds, the cash purchase scene opens instead of the confirmation
        // dialog.
        if(iLogin.Inst.Diamond < m_cost)
        {
            m_maingame.find_UIPanelAnimScene("100BuyCash").onBeginEvent ();
            return;
        }

        for (int i = 0; i < 9; ++i)
        {

            if (m_BtnGachaItem[i] == go)
            {
                // Both process panels get the coupon and the one-based slot, because which of them
                // runs is decided only after confirmation, in ReponseMessageBox.
                UIPanelGachaProcess._CouponID = _SelectedCoupon.ID;
                UIPanelGachaProcess._GachaIDX = i + 1;

                UIPanelGachaEquipmentProcess._CouponID = _SelectedCoupon.ID;
                UIPanelGachaEquipmentProcess._GachaIDX = i + 1;

                m_selectedItem = i;

                UIPanelMessageBox._MsgPivot = UIWidget.Pivot.Left;
                // ReponseMessageBox checks for the BuyCSItem attribute before it starts the draw;
                // the text is filled with the current price.
                m_maingame.OpenMessageBox(Localization.instance.Get("AskGacha9", new object[]{m_cost}), UIPanelMessageBox.MsgType.MB_OKCancel, (int)UIPanelMessageBox.iAttribute.BuyCSItem, gameObject); 
                break;
            }

        }

        


    }

}
