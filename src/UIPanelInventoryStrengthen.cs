/*
 * Runs the equipment reinforcement popup. SetItemInfo or SetEquipContents fill the panel with an
 * item's current and next-level stats. onClickStrengthen checks gold and sends a reinforce
 * request, and ReinforceEquipItemCallback writes the new level back into the player's data. The
 * callback only raises m_isReceivePacket; Update consumes it on the next frame and plays the
 * success or fail animation chosen by UIPanelInventoryPopupResult._ResultState. Animation events
 * then reach onEventAnimation, which at value 100 opens the result popup. Steps 1 to 3 switch
 * between an empty slot, a reinforceable item and an item at level 10 or higher.
 */
using UnityEngine;
using SytaLin;
using MuhanDefine;
using GarmeLia.Common;

public class UIPanelInventoryStrengthen: UIPopupPanel
{
    public UILabel m_strItemName;
    public UILabel m_strSlotStrengthen;
    public UILabel m_strStrengthen;
    public UILabel m_strStat1;
    public UILabel m_strNumStat1;
    public UILabel m_strNextStrengthen;
    public UILabel m_strNextNumStat1;
    public GameObject   m_NextMax;

    public UISprite m_ImageGrade;

    public UISprite     m_ImageGem;
    public UILabel      m_strPrice;

    public UITexture    m_ImagePortrait;
    public GameObject[] m_attType;

    public GameObject m_BtnStrengthen;
    public GameObject m_BtnClose;
    public GameObject m_EquipContents;
    public GameObject m_EmptyMsgObj;

    public GameObject m_Step1;
    public GameObject m_Step2;
    public GameObject m_Step3;
    public GameObject m_BlockObject;
    public GameObject m_ParticleObj;
    public Animation m_AniStrengthen;

    private GameMain m_maingame;
    /// <summary>
    /// Copy of the item being shown. Its ItemDBID is what the reinforce request sends, and its
    /// level and grade set the price.
    /// </summary>
    private iEquip m_Equip;
    /// <summary>
    /// Cost computed by SetActiveBtn and compared against GameMoney before a request is sent.
    /// </summary>
    private int m_nPrice;
    /// <summary>
    /// True when the selected character wears the item. It decides whether the callback updates
    /// that character's equipment or the stored equipment list.
    /// </summary>
    private bool m_bIsEquipedItem = false;
    /// <summary>
    /// Set by the network callback and cleared by Update, so the result animation starts from
    /// Update rather than inside the callback.
    /// </summary>
    private bool m_isReceivePacket=false;

    public UIPanelInventoryStrengthen()
    {
    }


    void Awake()
    {
        m_maingame = GameMain.GetGameMain();

        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        // Tapping m_EquipContents goes to onClickPortrait, which clears the shown item.
        Define.Instance.AddClickEventListener(m_BtnClose, new UIEventListener.VoidDelegate(onClickClose));
        Define.Instance.AddClickEventListener(m_BtnStrengthen, new UIEventListener.VoidDelegate(onClickStrengthen));
        Define.Instance.AddClickEventListener(m_EquipContents.gameObject, new UIEventListener.VoidDelegate(onClickPortrait));


    }

        // Update is called once per frame
        void Update()
    {

        if (m_isEntered) {
            SetEnter();
        }

        // The flag is read and cleared in the same frame, so the animation starts once per
        // response and onEventAnimation later sees it false.
        if (m_isReceivePacket)
        {
            m_isReceivePacket = false;
            m_AniStrengthen.gameObject.SetActive(true);
            
            if( UIPanelInventoryPopupResult._ResultState == 1 )
            {
                // Stopping first restarts the clip from its beginning even if it is still playing
                // from an earlier attempt.
                m_AniStrengthen.Stop("EquipEnchant_Success");
                m_AniStrengthen.Play("EquipEnchant_Success");
                m_ParticleObj.gameObject.SetActive(true);

                var particle = m_ParticleObj.GetComponent<ParticleSystem>();
                if (null != particle)
                {
                    // Clears particles left from an earlier play so the effect restarts.
                    particle.Clear();
                }
            }
            else // 실패 했을 때
            {
                m_AniStrengthen.Stop("EquipEnchant_Fail");
                m_AniStrengthen.Play("EquipEnchant_Fail");
            }
        }
    }

    void OnEnable()
    {
        // Enabling and disabling both hide the input blocker, animation and particles, so a
        // reopened panel starts without leftovers from a previous attempt.
        m_BlockObject.SetActive(false);
        m_AniStrengthen.gameObject.SetActive(false);
        m_ParticleObj.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        m_BlockObject.SetActive(false);
        m_AniStrengthen.gameObject.SetActive(false);
        m_ParticleObj.gameObject.SetActive(false);
    }
   

    void SetEnter()
    {  
        m_isEntered = false;
    }

    public override void EnterPanel()
    {
        m_isEntered = true;
        m_popuppanelEntered = true;
        // Drops any response flag left from a previous visit.
        m_isReceivePacket = false;
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    public void onClickClose( GameObject go )
    {
        m_maingame.playAudioClip("UI_Cancel.ogg");
        UIPanelInventoryMain.Instance().HideItemStrengthen(false);
    }

    public void onClickStrengthen(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");

        // With too little gold, a message box tagged 220 is opened with this panel's object;
        // ReponseMessageBox checks that tag.
        if (iLogin.Inst.GameMoney < m_nPrice)
        {
            //-- 골드부족 >> 결제유도
            m_maingame.OpenMessageBox(Localization.instance.Get("NotEnoughStrenthenGold"), UIPanelMessageBox.MsgType.MB_OKCancel, 220, base.gameObject);

            return;
        }
        else 
        {
            // The input blocker and disabled button hold off another request while this one is
            // pending; the blocker is lowered by the error branch of the callback or by
            // ResetNextStep.
            m_BlockObject.SetActive(true);
            SetActiveBtn(false);
            StartNetworkLoading();

            // The callback is assigned, not added, so the reply goes to whichever panel last set
            // it.
            WebClient.Instance.EventDelegate.OnReinforceEquipItem = this.ReinforceEquipItemCallback;

            var request = new CReinforceEquipItemRequest();
            request.i64ItemDBID = m_Equip.ItemDBID;
            WebClient.Instance.Command.ReinforceEquipItem(request);
        }
    }

    /// <summary>
    /// Receives integer events from the reinforcement animation clips: 50 plays the firework sound,
    /// 100 ends the animation and shows the result popup.
    /// </summary>
    public void onEventAnimation(int intValue)
    {
        if (intValue == 100)
        {
            // Skipped while a newer response is still waiting for Update, so the popup is not
            // shown over an animation that is about to restart.
            if (!m_isReceivePacket)
            {
                m_AniStrengthen.Stop("EquipEnchant_Success");
                m_AniStrengthen.Stop("EquipEnchant_Fail");

                //-- 장비슬롯 정렬 패치 
                UIPanelInventoryMain.Instance().GetInvenItemList().ComplateEquipSortting(false);

                UIPanelInventoryMain.Instance().ShowResultPopUP();
                m_AniStrengthen.gameObject.SetActive(false);
                m_ParticleObj.gameObject.SetActive(false);
            }
        }
        else if (intValue == 50)
        {
            m_maingame.playAudioClip("UI_Equip_ItemUpgradeFirework.ogg");
        }
    }

    /// <summary>
    /// At level 10 or higher it shows step 1 with no item. Otherwise it reloads the result item
    /// from UIPanelInventoryPopupResult._ResultEquip1 and keeps the equipped flag from the last
    /// SetItemInfo.
    /// </summary>
    public void ResetNextStep()
    {
        m_BlockObject.SetActive(false);

        if (UIPanelInventoryPopupResult._ResultEquip1.ReinforceLvl >= 10)
        {
            SetStep(1);
            SetActiveContentSlot(false);
            SetActiveBtn(false);
        }
        else
        {
            SetItemInfo(ref UIPanelInventoryPopupResult._ResultEquip1, this.m_bIsEquipedItem);
        }
    }

    /// <summary>
    /// notify.Result tells whether the request was processed; notify.bIsSuccess, read further down,
    /// tells whether the reinforcement itself succeeded. A failed reinforcement still takes this
    /// success branch and ends in the fail animation.
    /// </summary>
    private void ReinforceEquipItemCallback(CReinforceEquipItemNotify notify)
    {
        bool bIsSuccess = notify.Result;
        int nErrCode = notify.ErrorCode;

        if (bIsSuccess == true)
        {
            long itemDBID = notify.i64ItemDBID;
            int reinforceLvl = notify.u8ReinforceLvl;

            //-- Money Update
            iLogin.Inst.GameMoney = notify.i32RemainGold;
            m_maingame.update_panelMainTopPanel();

            //-- 현재 장착아이템 강화 (강화 씬이 해제되면서 캐릭터정보 재계산)
            if (this.m_bIsEquipedItem == true)
            {
                var curChar = UIPanelInventoryMain.Instance().GetInvenChar().GetSelectedCharInfo();
                // The worn item is changed only when its DB id matches the reply. The changed
                // entry becomes the result equip shown by the result popup.
                if (curChar.arrAttachEquipInfo[m_Equip.EquipType].ItemDBID == itemDBID)
                {
                    curChar.arrAttachEquipInfo[m_Equip.EquipType].ReinforceLvl = reinforceLvl;
                    curChar.arrAttachEquipInfo[m_Equip.EquipType].ItemDBID = itemDBID;
                    UIPanelInventoryPopupResult._ResultEquip1 = curChar.arrAttachEquipInfo[m_Equip.EquipType];
                }

                iCharacterInfo attr = curChar;

                // Character stats are recalculated from the changed equipment and pushed into both
                // the character list and the joined character list for that slot.
                Define.Instance.GetCharFormular(ref curChar, out attr);

                iLogin.Inst.change_character_value(curChar.Slot, attr);
                iLogin.Inst.change_joincharacter_value(curChar.Slot, attr);
                UIPanelInventoryMain.Instance().GetInvenChar().UpdateSelectedCharEquipInfo(m_Equip.EquipType, true);
            }
            else //-- 보관장비 강화
            {
                // Stored items are matched by DB id. The entry is read into a local, changed and
                // written back into ArrEquip, and the first match ends the search.
                for (int i = 0; i < iLogin.Inst.ArrEquip.Count; i++)
                {
                    if (iLogin.Inst.ArrEquip[i].ItemDBID == itemDBID)
                    {
                        m_Equip.ReinforceLvl = reinforceLvl;
                        m_Equip.ItemDBID = itemDBID;
                        
                        iEquip curEquip = iLogin.Inst.ArrEquip[i];
                        curEquip.ReinforceLvl = reinforceLvl;
                        curEquip.ItemDBID = itemDBID;
                        iLogin.Inst.ArrEquip[i] = curEquip;
                        UIPanelInventoryPopupResult._ResultEquip1 = m_Equip;


                        break;
                    }
                }
            }

            UIPanelInventoryPopupResult._CurOpenInventoryPopupType = InventoryPopupType.ItemStrenthen;            

            bool bIsSuccess2 = notify.bIsSuccess;

            // _ResultState 1 makes Update play the success animation and particles; 0 makes it
            // play the fail animation.
            if (bIsSuccess2)
            {
                UIPanelInventoryPopupResult._ResultState = 1;
            }
            else
            {
                UIPanelInventoryPopupResult._ResultState = 0;
            }

            m_isReceivePacket = true;
            m_maingame.playAudioClip("UI_Equip_Upgrade.ogg");
        }
        else
        {
            m_BlockObject.SetActive(false);
            m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(nErrCode), UIPanelMessageBox.MsgType.MB_OK);
        }

        // Loading stops on both the success and the error branch.
        StopNetworkLoading();
    }

    public override void ReponseMessageBox(int clickType)
    {
        if (clickType == 1) // >> OK
        {
            // Tag 220 marks the not-enough-gold box from onClickStrengthen. OK forwards to the top
            // panel's gold handler along with its gold button.
            if (UIPanelMessageBox.m_attribute == 220)
            {
                m_maingame.m_panelTop.SendMessage("onClickGameMoney", m_maingame.m_panelTop.m_BtnGameMoney);
            }
        }
    }

    /// <summary>
    /// A Slot of -1 or lower means there is no item: step 1, the empty message and a disabled
    /// button. Otherwise it shows step 2 with the button enabled, or step 3 with the button
    /// disabled once ReinforceLvl reaches 10.
    /// </summary>
    public void SetItemInfo(ref iEquip EquipData, bool bIsEquipedItem )
    {
        if (EquipData.Slot > -1)
        {
            m_bIsEquipedItem = bIsEquipedItem;

            m_Equip = EquipData;
            SetEquipContents(ref m_Equip);

            SetActiveContentSlot(true);

            bool bIsBtnActive = true;
            if (m_Equip.ReinforceLvl >= 10)
            {                
                //-- Step Update
                SetStep(3);
                bIsBtnActive = false;
            }
            else 
            {
                SetStep(2);
            }

            SetActiveBtn(bIsBtnActive);
        }
        else 
        {
            SetStep(1);
            SetActiveContentSlot(false);
            SetActiveBtn(false);
        }
    }

    void SetActiveContentSlot( bool bIsActive )
    {
        m_EquipContents.gameObject.SetActive(bIsActive);
        m_EmptyMsgObj.gameObject.SetActive(!bIsActive);
    }

    void SetActiveBtn( bool bIsActive )
    {
        Define.Instance.SetButtonEnable(m_BtnStrengthen, bIsActive);

        // The price label stays visible in both states; only its text changes.
        m_strPrice.gameObject.SetActive(true);
        if (bIsActive)
        {
            // The cost comes from the config by current level and grade, both cast to byte, and
            // Abs keeps it non-negative. For example, a cost of 1500 shows as 1,500.
            m_nPrice = Mathf.Abs(CGameConfig.GetReinforceEquipItemCost((byte)(m_Equip.ReinforceLvl), (byte)(m_Equip.EquipGrade)));

            m_strPrice.text = m_nPrice.ToString("#,###");
        }
        else 
        {
            m_strPrice.text = "0";
        }
    }

    void SetStep(int nStep)
    {
        // Hides all three step objects and shows only the requested one; a value outside 1 to 3
        // leaves all of them hidden.
        m_Step1.SetActive(false);
        m_Step2.SetActive(false);
        m_Step3.SetActive(false);

        if (nStep == 1)
        {
            m_Step1.SetActive(true);
        }
        else if (nStep == 2)
        {
            m_Step2.SetActive(true);
        }
        else if (nStep == 3)
        {
            m_Step3.SetActive(true);
        }
    }
    
    public void SetEquipContents(ref iEquip EquipData)
    {
        m_Equip = EquipData;

        m_strItemName.text = Localization.instance.Get(EquipData.CodeName);
        

        // Both calls fill the same stat title label; only the value label differs between them.
        UIPanelInventoryMain.GetAttrValue(ref EquipData, ref m_strStat1, ref m_strNumStat1);

        // A copy with ReinforceLvl one higher gives the next-level value without changing m_Equip.
        // For example, level 4 shows +4 now and +5 next.
        iEquip NextStageEquip = EquipData;
        NextStageEquip.ReinforceLvl++;
        UIPanelInventoryMain.GetAttrValue(ref NextStageEquip, ref m_strStat1, ref m_strNextNumStat1); //-- 이부분은 text contents 넘김유도

        m_strSlotStrengthen.text = "+" + m_Equip.ReinforceLvl;
        m_strStrengthen.text = "+" + m_Equip.ReinforceLvl;
        m_strNextStrengthen.text = "+" + ( m_Equip.ReinforceLvl + 1 );

        // Level 9 gives next level 10, so the max marker is shown.
        m_NextMax.SetActive(m_Equip.ReinforceLvl + 1 >= 10);

        if (m_ImageGrade != null) {
            m_ImageGrade.spriteName = "IconGrade" + EquipData.GetGradeString();
        }

        if (m_ImagePortrait != null) {
            // The ID is padded to four digits, so 37 becomes 0037.png, and the texture is loaded
            // from equipmentData.ab.
            m_ImagePortrait.mainTexture = Define.Instance.LoadTextureFromAssetBundle(EquipData.ID.ToString("D4") + ".png", "equipmentData.ab");
        }

        if (m_ImageGem != null)
        {
            if (EquipData.RuneCnt > 0)
            {
                m_ImageGem.gameObject.SetActive(true);

                // A first rune with RuneData above 0 shows its gem icon by AssetID; otherwise an
                // empty gem slot sprite for the equipment type is used.
                if (EquipData.arrRuneInfo != null && EquipData.arrRuneInfo.Length > 0 && EquipData.arrRuneInfo[0].RuneData > 0)
                {
                    m_ImageGem.spriteName = "gem" + EquipData.arrRuneInfo[0].AssetID.ToString("D4") + "_small";
                }
                else
                {
                    m_ImageGem.spriteName = "GemSlot" + EquipData.EquipType;
                }
                m_ImageGem.MakePixelPerfect();
            }
            else
            {
                m_ImageGem.gameObject.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// Tapping the item clears the top selection in the item list and returns the panel to the
    /// empty step 1.
    /// </summary>
    private void onClickPortrait(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");

        UIPanelInventoryMain.Instance().GetInvenItemList().UnselectSlot(0, false); //-- 상단 

        SetActiveContentSlot(false);
        SetActiveBtn(false);
        SetStep(1);
    }
}
