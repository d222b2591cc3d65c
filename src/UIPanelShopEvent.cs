/*
 * Lists the monthly event shop. Each EnterPanel destroys the existing entries and rebuilds one
 * entry for every monthly shop item that is still open, then shows the remaining purchase count
 * and the current month's sale window. The close button plays the cancel sound and triggers the
 * exit animation.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;
using GarmeLia.Common;

public class UIPanelShopEvent : UIPopupPanel
{
	
    public GameObject m_ObjContents;
    public UIGrid m_Grid;

    public GameObject m_BtnClose;
    public UILabel m_LeftChance;
    public UILabel m_Notice;

    bool m_isForcedConsumeProducts = false;

    GameMain m_maingame;

    void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();

        Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
    }

	void OnEnable()
	{
	}

    public override void EnterPanel()
    {
        // Old entries are removed with DestroyImmediate so they are gone before new ones are added
        // to the same grid.
        UIShopEventContents[] items = m_Grid.GetComponentsInChildren<UIShopEventContents>();

        if (items != null)
        {
            foreach (UIShopEventContents cinfo in items)
            {
                GameObject.DestroyImmediate(cinfo.gameObject);

            }
        }  
        
        // When the grid is inactive, it is left empty after the old entries are cleared.
        if (m_Grid.gameObject.activeSelf == true)
        {
            CreateChildContents();
        }
        
        m_LeftChance.text = iLogin.Inst.i32MonthlyShopCnt.ToString();

        // The window is built from the device's local clock, not from server time.
        System.DateTime serverNow = System.DateTime.Now;
        int nowMonth = serverNow.Month;
        int nextMonth = nowMonth + 1;

        // Wraps December to January: in December the window reads 12/1 to 1/1.
        if (nextMonth > 12)
        {
            nextMonth = 1;
        }

        // For example, in March it reads " (3/1, 5:00 ~ 4/1, 5:00)".
        string plusComment = " (" + nowMonth + "/1, 5:00 ~ " + nextMonth + "/1, 5:00)";
        m_Notice.text = Localization.instance.Get("Monthly_Sale_Notice") + plusComment;

        m_popuppanelEntered = true;            
    }

    public void CreateChildContents()
    {
        int countItems = StaticData.Instance.GetMonthlyShop.Count;

        for (int i = 0; i < countItems; i++)
        {
            iMonthlyShopItem item = StaticData.Instance.GetMonthlyShop[i];

            // Only items with open time left are shown; skipped items leave gaps in the numbering.
            if (item.RemainOpenSec > 0)
            {
                GameObject makeobject = Instantiate(m_ObjContents) as GameObject;
                // D2 pads the index, so item 3 is named "Contents03".
                makeobject.name = "Contents" + i.ToString("D2");
                makeobject.transform.parent = m_Grid.transform;
                makeobject.transform.localScale = new Vector3(1, 1, 1);
                // The x position uses the raw index, gaps included; repositionNow below lets the
                // grid lay the entries out again.
                makeobject.transform.localPosition = new Vector3(m_Grid.cellWidth * i, 0, 0);
                makeobject.SetActive(true);

                UIShopEventContents shopContent = makeobject.GetComponent<UIShopEventContents> ();

                if (shopContent != null)
                {
                    shopContent.initialize(ref item, i);
                }
            }
        }

        // The template is hidden after cloning so that it is not shown as an entry itself.
        m_ObjContents.SetActive(false);

        UIDraggablePanel dragPanel = m_Grid.transform.parent.GetComponent<UIDraggablePanel>();
        m_Grid.repositionNow = true;

        // Resets the scroll bar to the start of the list.
        dragPanel.horizontalScrollBar.scrollValue = 0;
        dragPanel.horizontalScrollBar.ForceUpdate();
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    public override void DidEndedAppearAnim() {
    }

    public override void DidEndedExitAnim() {        
        
    }

    void onClickClose(GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
    }
}
