/*
 * Confirms and runs a store purchase for one monthly shop item. EnterPanel reads the item at
 * _nIndex, keeps its product ID and shows it. The buy button either restores a pending purchase of
 * the same product or starts a new one through InAppManager. InAppManager raises
 * PurchaseCompleteEvent, and PurchaseComplete applies the server result to the login data and
 * moves on to the result panel.
 */
using UnityEngine;
using System.Collections.Generic;
using MuhanDefine;
using StaticDataDefine;
using SytaLin;
using GarmeLia.Common;

public class UIPanelShopEventConfirm : UIPopupPanel
{
    /// <summary>
    /// Index into StaticData.Instance.GetMonthlyShop, set by the caller before entering.
    /// </summary>
    public static int _nIndex;

    GameMain m_maingame;

    public UIShopEventContents m_shopContent;

    public GameObject m_BtnBuy;
    public GameObject m_BtnClose;

    public UILabel m_strVAT;

    string m_strProductID;

    void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();

        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
        Define.Instance.AddClickEventListener(m_BtnBuy, onClickBuyConfirmOK);
    }

	// Use this for initialization
	void OnEnable () 
	{
        // Subscribed only while the panel is enabled and removed in OnDisable, so completions are
        // delivered only to the visible panel.
        InAppManager.PurchaseCompleteEvent += PurchaseComplete;
	}

    void OnDisable()
    {
        InAppManager.PurchaseCompleteEvent -= PurchaseComplete;
    }

    public override void EnterPanel()
    {
        iMonthlyShopItem cinfo = StaticData.Instance.GetMonthlyShop[_nIndex];

        m_strProductID = cinfo.ProductID;

        if (m_strVAT != null)
        {
            m_strVAT.gameObject.SetActive(cinfo.GetCostForWon() > 0);
        }

        m_shopContent.initialize(ref cinfo, _nIndex);
        
        m_isEntered = true;
        m_popuppanelEntered = true;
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

    void onClickBuyConfirmOK(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");

        bool isTestMode = true;

        if (isTestMode == true)
        {
            // A product that is already in the pending purchase list is restored instead of bought
            // again; the loading indicator and a new purchase start only when none is found.
            if (CheckQueryInventoryProduct(m_strProductID) == false)
            {
                m_maingame.StartNetworkLoading();

                long shopid = 0;

                // The loading indicator started here is stopped in PurchaseComplete on both
                // success and failure.
                InAppManager.Instance.ConsumPurchase(m_strProductID, false, shopid.ToString());
            }
        }
    }

    /// <summary>
    /// Restores the first pending purchase with the same product ID and returns true; returns false
    /// when none matches.
    /// </summary>
    bool CheckQueryInventoryProduct(string product)
    {
        for (int i = 0; i < InAppManager.Instance.m_listdictPruchaseData.Count; i++)
        {
            Dictionary<string, string> productData = InAppManager.Instance.m_listdictPruchaseData[i];

            // The Dictionary indexer throws KeyNotFoundException if an entry has no "ProductID"
            // key.
            string pdata = productData["ProductID"];

            if (pdata == product)
            {
                InAppManager.Instance.RestoreConsumProduct(i);
                return true;
            }
        }

        return false;
    }

    void PurchaseComplete(CPurchaseProductFromCashShopNotify notify, string errorMsg)
    {
        if (notify.Result)
        {
            iLogin.Inst.i32MonthlyShopCnt = notify.i16MonthlyLimitCnt;

            iLogin.Inst.IsPurchased = true;

            if (notify.i16MailCnt > -1)
                iLogin.Inst.MailCnt = notify.i16MailCnt;

            // A negative VIP point value leaves the stored VIP level and points unchanged.
            if (notify.i32VIPPoint >= 0)
            {
                iLogin.Inst.vipInfo.u8VIPLvl = notify.u8VIPLvl;
                iLogin.Inst.vipInfo.i32VIPPoint = notify.i32VIPPoint;
                iLogin.Inst.IsNotVIP = false;
            }

            GameMain.add_arrPaymentInfo(ref notify.cResultInfo.listPaymentInfo);


            GameMain.UpdateVIPContents(ref notify.cVIPRewardContentsCntInfo);

            // UI갱신
            m_maingame.update_panelMainTopPanel();

            // The normal result panel reads this text when it is entered.
            UIPanelShopNormalResult._Comment = Localization.instance.Get("SuccessBuyShop");

            m_BtnBuy.SendMessage("onAnimActivityTriggerEvent");
        }
        else
        {
            m_maingame.OpenMessageBox(errorMsg,
                UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }

        m_maingame.StopNetworkLoading();
    }


}
