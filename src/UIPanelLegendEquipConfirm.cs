/*
 * Confirms a crafting recipe chosen in UIPanelLegendEquip, which passes in the recipe and material
 * slots through static fields. EnterPanel builds a preview of the result item and its main stat.
 * onClickOK sends the recipe ID with the three slots, and MakeEquipItemCallback removes consumed
 * items, updates materials and gold, and hands the new item to UIPanelShopEquipmentResult.
 */
using UnityEngine;
using SytaLin;
using MuhanDefine;
using GarmeLia.Common;

public class UIPanelLegendEquipConfirm : UIPopupPanel
{
    /// <summary>
    /// UIPanelLegendEquip sets these before this panel opens; they are read on entry and when OK is
    /// pressed.
    /// </summary>
    public static iMakeItemRecipe _RecipeItem;
    public static int _Recipe1Slot;
    public static int _Recipe2Slot;
    public static int _Recipe3Slot;

    private GameMain m_maingame;
    public GameObject m_BtnOK;
    public GameObject m_BtnCancle;

    public UIEquipSlot m_cinfo;
    public UILabel m_strPrice;
    public UISprite m_runeType;

    void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        Define.Instance.AddClickEventListener(m_BtnOK, new UIEventListener.VoidDelegate(onClickOK));
        Define.Instance.AddClickEventListener(m_BtnCancle, new UIEventListener.VoidDelegate(onClickCancel));
    }

    void OnEnable()
    {

    }

    void Update()
    {
        // Escape acts like the cancel button.
        if (GameMain.isEscapeKey())
        {
            onClickCancel(m_BtnCancle);
        }
    }

    public override void DidEndedAppearAnim()
    {
    }

    public override void DidEndedExitAnim()
    {
    }

    public override void ReponseMessageBox(int clickType)
    {
    }

    public override void EnterPanel()
    {
        m_popuppanelEntered = true;
        m_isEntered = true;

        iEquip item;
        // The preview is built only when static data can create the result item.
        if (StaticData.Instance.CreateEquipment(_RecipeItem.ResultEquipItemID,out item))
        {
            m_cinfo.initialize(ref item);

            m_strPrice.text = _RecipeItem.Cost.ToString("#,##0");
            m_runeType.spriteName = "gem" + item.AssetID.ToString("D4") + "_small";
            m_runeType.MakePixelPerfect();

            int AttackPower = item.AttackPower;
            int Defence = item.DefencePower;
            int HP = item.HealthPoint;
            int CreticalRate = item.CriticalRate;
            int AttackSpeed = item.AttackSpeed;
            int ReflectPower = item.CounterAttackRate;
            // The order fixes the index used in the Stat title key, from 0 for attack power to 5
            // for counter attack rate.
            int[] tmp = new int[] { AttackPower, Defence, HP, CreticalRate, AttackSpeed, ReflectPower };
            int attrType1 = 0;
            int attrType2 = -1;
            int attrValue1 = 0;
            int attrValue2 = -1;

            // attrType1 takes the first positive stat value and attrType2 its index. With only
            // defence 120, attrType1 is 120 and attrType2 is 1.
            for (int i = 0; i < 6; i++)
            {
                if (tmp[i] > 0)
                {
                    if (attrType1 == 0)
                    {
                        attrType1 = tmp[i];
                        attrType2 = i;
                    }
                    else
                    {
                        attrValue1 = tmp[i];
                        attrValue2 = i;
                        break;
                    }
                }
            }

            if (attrType2 > -1)
            {
                m_cinfo.m_strPoint1Title.text = Localization.instance.Get("Stat" + attrType2);
                m_cinfo.m_strPoint1.text = UIPanelEquipContents.getPointString(attrType2, attrType1);
            }
            else
            {
                // With no positive base stat, the title comes from EquipAttrType minus 1. Types 11
                // and 12 show as seconds (value over 1000, so 2500 gives 2.5); others show as
                // percent (value over 100, so 1250 gives 12.5%).
                m_cinfo.m_strPoint1Title.text = Localization.instance.Get("Stat" + (item.EquipAttrType - 1));
                if (item.EquipAttrType == 11 || item.EquipAttrType == 12)
                {
                    float c = (float)item.EquipAttrValue / 1000;

                    m_cinfo.m_strPoint1.text = Localization.instance.Get("Sec", c.ToString("F1"));
                }
                else
                {
                    float c = (float)item.EquipAttrValue / 100;
                    m_cinfo.m_strPoint1.text = c.ToString("F1") + "%";
                }
            }
        }
    }

    public override void ExitPanel()
    {
        
    }

    void MakeEquipItemCallback(SytaLin.CMakeEquipItemNotify notify)
    {
        // Loading stops before either branch runs.
        StopNetworkLoading();

        bool bIsSuccess = notify.Result;
        int nErrCode = notify.ErrorCode;

        if (bIsSuccess == true)
        {
            //-- 제조완료(성공, 실패) >> 삭제장비 목록으로 재료장비 제거처리          
            if (notify.listDelEquipSlot != null)
            {
                int delCount = notify.listDelEquipSlot.Count;

                for (int i = 0; i < delCount; ++i)
                {
                    int nSlot = notify.listDelEquipSlot[i];
                    iLogin.Inst.remove_equipment(nSlot);
                }
            }

            int nResultEquipID = notify.i32MakeEquipID;
            iEquip item;
            if (StaticData.Instance.CreateEquipment(nResultEquipID, out item))
            {
                // The new item takes its slot and DB id from the reply.
                item.Slot = notify.i16MakeEquipSlot;
                item.ItemDBID = notify.i64MakeItemDBID;
            }

            //-- 제조재료 부품수량 보정
            iLogin.Inst.EquipMaterialCnt = notify.i32EquipMaterialCnt;

            //-- 제조비용(게인) 보정
            if (notify.eMoneyType == EMONEY_TYPE.eMoneyType_Gold)
            {
                iLogin.Inst.GameMoney = notify.i32MoneyAmount;
            }

            m_maingame.update_panelMainTopPanel();

            // The result screen is fed through its static fields: the item, -1 for
            // _isMailboxReceive and the sound to play.
            UIPanelShopEquipmentResult._cinfo = item;
            UIPanelShopEquipmentResult._isMailboxReceive = -1;
            UIPanelShopEquipmentResult._ReserveSound = "UI_Equip_LegendItem.ogg";

            m_BtnOK.SendMessage("onAnimActivityTriggerEvent");
        }
        else
        {
            OpenMessageBox(GetErrorMsg(nErrCode), UIPanelMessageBox.MsgType.MB_OK);
        }
    }

    public void onClickOK(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");

        StartNetworkLoading();

        // Assigning the delegate routes the reply to this panel.
        WebClient.Instance.EventDelegate.OnMakeEquipItem = this.MakeEquipItemCallback;

        var request = new CMakeEquipItemRequest();
        request.i32RecipeID = _RecipeItem.RecipeID;
        // Slots are sent as shorts, in material order 1 to 3.
        request.listSubEquipSlot.Add((short)(_Recipe1Slot));
        request.listSubEquipSlot.Add((short)(_Recipe2Slot));
        request.listSubEquipSlot.Add((short)(_Recipe3Slot));
        WebClient.Instance.Command.MakeEquipItem(request);
        
    }

    public void onClickCancel(GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
    }
}
