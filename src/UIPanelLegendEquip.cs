/*
 * Lists crafting recipes in a custom scroll view and shows the selected recipe's three material
 * items, material count and cost. EnterPanel sets m_isEntered, and on the next frame Update calls
 * SetEntered to reset the panel and rebuild the list. cellForRowAtIndexPath then selects the first
 * row once and reselects the chosen recipe whenever its cell is rebuilt. unselectedCell does the
 * selecting, finds which owned items can serve as materials and enables the make button.
 * onClickMakeItem hands the recipe and material slots to UIPanelLegendEquipConfirm through its
 * static fields.
 */
using UnityEngine;
using System.Collections;
using SytaLin;
using MuhanDefine;
using System;


public class UIPanelLegendEquip: UIPopupPanel
{
    public GameObject m_BtnClose;
    public GameObject m_BtnMakeItem;
    public UILabel m_strMakePrice;
    public UICustomScrollView m_scrollView;

    //-- 재료정보
    public UILabel[] m_strMaterialName;
    public UILabel m_strMaterialNum;
    public UITexture[] m_materialTex;
    public UISprite[] m_eGrade;
    public GameObject[] m_materialCover;
    public UIGrid m_grid;    

    

    private GameMain m_maingame;

    private int m_recipe1Slot;  //-- 레시피 재료장비 내 슬롯번호
    private int m_recipe2Slot;  //-- 레시피 재료장비 내 슬롯번호
    private int m_recipe3Slot;  //-- 레시피 재료장비 내 슬롯번호
    private iMakeItemRecipe m_recipe;    //-- 레시피 재료정보

    /// <summary>
    /// True until the first row has been auto-selected after entering; EnterPanel sets it again.
    /// </summary>
    private bool m_isFirst;

    /// <summary>
    /// RecipeID of the chosen recipe, compared with each cell's GetRecipeIdnr to mark the selected
    /// cell.
    /// </summary>
    private int m_selectedRecipe;


	// Use this for initialization
	void Awake ()
	{
        //-- [CHECK] : Navigation Control은 UIPopupPanel 부분을 참조
        //-- [CHECK] : EscapeKey, OpenPopup 등의 처리는 모두 OnAwake에서함.
        //-- UIPopupPanel 공통요소는 OnAwake에서 미리 초기화
        OnAwake();

        m_maingame = GameMain.GetGameMain();

        //-- [CHECK] : 레퍼지토리 오브젝트 사용을 위해.
        //  각각의 팝업창 하위 오브젝트도 자식 클래스로 초기화할 의무는 없다.
        //하지만, 각각의 팝업창 개체에서 별도 제어를 해야 함으로 여기서 미리 할당하여
        //자식 클래스로 관리하는 게 효율이 좋다.
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        Define.Instance.AddClickEventListener(m_BtnClose, new UIEventListener.VoidDelegate(onClickClose));
        Define.Instance.AddClickEventListener(m_BtnMakeItem, new UIEventListener.VoidDelegate(onClickMakeItem));

        //[CHECK] : scroll view delegate initialize
        m_scrollView.getProfileImage += this.getProfileImageURL;
        m_scrollView.cellForRowAtIndexPath += this.cellForRowAtIndexPath;
        m_scrollView.removeCellContents += this.remove_contents;
        m_scrollView.requestNextInformation += this.requestNextInformation;
        m_scrollView.requestPrevInformation +=this.requestPrevInformation;

        m_isFirst = true;
        // Recipes are loaded here; SetEntered and the scroll callbacks read them from StaticData.
        StaticData.Instance.read_makeitemRecipe();
    }

    void Start()
    {
        m_materialTex[0].mainTexture = null;
        m_materialTex[1].mainTexture = null;
        m_materialTex[2].mainTexture = null;
    }

    void OnEnable()
    {

    }

    void Update()
    {
        if (m_isEntered)
        {
            m_isEntered = false;
            SetEntered();
        }
    }

    /// <summary>
    /// Moves the scrollbar toward fDestValue. It first jumps to 0.9 when the target is 1 or more
    /// and to 1 otherwise, then eases once per frame with SmoothDamp (0.1 s smoothing) until within
    /// 0.001, where it snaps to the target. SetEntered passes 0, so the bar moves from 1 to 0.
    /// </summary>
    IEnumerator SmoothScrollBar(float fDestValue)
    {
        float fVelocity = 0f;
        m_scrollView.m_scrollbar.scrollValue = fDestValue >= 1f ? 0.9f : 1f;

        while (true)
        {
            m_scrollView.m_scrollbar.scrollValue = Mathf.SmoothDamp(
            m_scrollView.m_scrollbar.scrollValue,
            fDestValue,
            ref fVelocity,
            0.1f);

            yield return null;
            if (0.001f >= Mathf.Abs(m_scrollView.m_scrollbar.scrollValue - fDestValue))
            {
                m_scrollView.m_scrollbar.scrollValue = fDestValue;
                break;
            }
        }
    }

    void SetEntered()
    {
        // Until a recipe is selected, the button is disabled, the price is 0 and the count shows
        // owned materials over 0.
        Define.Instance.SetButtonEnable(m_BtnMakeItem, false);
        m_strMakePrice.text = "0";
        m_strMaterialNum.text = "[FFFFFF]" + iLogin.Inst.EquipMaterialCnt + "/0";

        for (int i = 0; i < 3; ++i)
        {
            m_materialTex[i].gameObject.SetActive(false);
            m_eGrade[i].gameObject.SetActive(false);
            m_strMaterialName[i].text = KeyTextReader.Instance.Get("MaterialTitle")+ (i+1);
        }

        // Deselects every list cell currently built in the grid.
        var list = m_grid.GetComponentsInChildren<UIPanelLegendEquipListContent>();

        foreach (var each in list)
        {
            each.m_BtnSelect.SetActive(false);
            each.m_BtnUnSelect.SetActive(!(each.m_BtnSelect.activeSelf));
        }

        //-- 초기 선택된 레시피를 기본 값으로 설정
        m_selectedRecipe = StaticData.Instance.GetMakeItemRecipe[0].RecipeID;

        // Rebuilds the scroll view with one row per recipe; its cell callback then fills and
        // selects the rows.
        m_scrollView.initialize(StaticData.Instance.GetMakeItemRecipe.Count, false);

        StartCoroutine(SmoothScrollBar(0f));
        m_scrollView.resetPosClipRange(0f);
    }

    public override void EnterPanel()
    {
        m_isEntered = true;
        m_popuppanelEntered = true;
        m_isFirst = true;
    }

   
    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
        

    }

    /// <summary>
    /// Selects the recipe in cell despite the method's name. It returns at once when the cell is
    /// already selected, so rebuilding the same cell repeats no work.
    /// </summary>
    public void unselectedCell(int indexPath, UIPanelLegendEquipListContent cell)
    {
        if (cell.m_BtnSelect.activeSelf)
        {
            return;
        }


        m_selectedRecipe = cell.GetRecipeIdnr();
        

        //-- 전제 OFF >> 첫슬롯 데이터에는 없어서 예외처리를 함 (각 컨텐츠는 무조건 아이템이 하나이상 있으니까요)
        if (!m_materialTex[0].gameObject.activeSelf)
        {
            for (int i = 0; i < 3; ++i)
            {
                m_materialTex[i].gameObject.SetActive(true);
                m_eGrade[i].gameObject.SetActive(true);
            }
        }


        m_recipe = StaticData.Instance.GetMakeItemRecipe[indexPath];

        m_strMakePrice.text = m_recipe.Cost.ToString("#,##0");
        iEquip firstItem;
        iEquip secondItem;
        iEquip thirdItem;

        // Material item data is looked up by equipment ID in static data.
        StaticData.Instance.GetEquipments.TryGetValue(m_recipe.EquipItemID1, out firstItem);
        StaticData.Instance.GetEquipments.TryGetValue(m_recipe.EquipItemID2, out secondItem);
        StaticData.Instance.GetEquipments.TryGetValue(m_recipe.EquipItemID3, out thirdItem);

        m_strMaterialName[0].text = firstItem.GetName();
        m_strMaterialName[1].text = secondItem.GetName();
        m_strMaterialName[2].text = thirdItem.GetName();

        // The required count turns red when there are too few; owning 3 of 5 gives
        // [FFFFFF]3/[FF0000]5.
        if (iLogin.Inst.EquipMaterialCnt < m_recipe.EquipMaterialCnt)
        {
            m_strMaterialNum.text = "[FFFFFF]" + iLogin.Inst.EquipMaterialCnt + "/[FF0000]" + m_recipe.EquipMaterialCnt;
        }
        else
        {
            m_strMaterialNum.text = "[FFFFFF]" + iLogin.Inst.EquipMaterialCnt + "/" + m_recipe.EquipMaterialCnt;
        }



        // Each material maps to the slot of an owned item with that ID, or to -1 when none is
        // owned.
        m_recipe1Slot = isHaveItem(m_recipe.EquipItemID1);
        m_recipe2Slot = isHaveItem(m_recipe.EquipItemID2);
        m_recipe3Slot = isHaveItem(m_recipe.EquipItemID3);

        // The first three covers mark missing materials; the fourth marks too few crafting
        // materials.
        m_materialCover[0].SetActive(m_recipe1Slot == -1);
        m_materialCover[1].SetActive(m_recipe2Slot == -1);
        m_materialCover[2].SetActive(m_recipe3Slot == -1);
        m_materialCover[3].SetActive(iLogin.Inst.EquipMaterialCnt < m_recipe.EquipMaterialCnt);


        m_materialTex[0].mainTexture = firstItem.GetPortrait();
        m_materialTex[1].mainTexture = secondItem.GetPortrait();
        m_materialTex[2].mainTexture = thirdItem.GetPortrait();

        m_eGrade[0].spriteName = "IconGrade"+firstItem.GetGradeString();
        m_eGrade[1].spriteName = "IconGrade"+secondItem.GetGradeString();
        m_eGrade[2].spriteName = "IconGrade"+thirdItem.GetGradeString();

        var list = m_grid.GetComponentsInChildren<UIPanelLegendEquipListContent>();

        foreach (var each in list)
        {
            each.m_BtnSelect.SetActive(each.GetRecipeIdnr() == m_selectedRecipe);
            each.m_BtnUnSelect.SetActive(!( each.m_BtnSelect.activeSelf));
        }

        // Make is enabled only when all three materials are owned and the material count is
        // enough.
        Define.Instance.SetButtonEnable(m_BtnMakeItem, m_recipe1Slot > -1 && m_recipe2Slot > -1 && m_recipe3Slot > -1 && !m_materialCover[3].activeSelf);

    }

    /// <summary>
    /// Scans ArrEquip in order and returns the Slot of the first item whose ID matches, or -1.
    /// </summary>
    int isHaveItem(int itemID)
    {
        for (int i = 0; i < iLogin.Inst.ArrEquip.Count; i++)
        {
            iEquip item = iLogin.Inst.ArrEquip[i];

            if (item.ID == itemID)
            {
                return item.Slot;
            }
        }
        return -1;
    }

    public override void ReponseMessageBox(int clickType)
    {
    }

    private void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
    {
        if (content.m_cell == null)
            return;

        if (indexPath < StaticData.Instance.GetMakeItemRecipe.Count)
        {
            var cell = (UIPanelLegendEquipListContent)(content.m_cell);
            cell.initialize(indexPath, this);

            // The first row is auto-selected once per entry. After that, a rebuilt cell is
            // reselected only when it holds the chosen recipe.
            if (m_isFirst && indexPath == 0)
            {
                m_isFirst = false;
                unselectedCell(indexPath, cell);
            }
            else if (m_selectedRecipe == cell.GetRecipeIdnr())
            {
                unselectedCell(indexPath, cell);
            }

            

        }
    }

    private string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
    {
        
        return string.Empty;
    }

    public void remove_contents(UICustomScrollView scrollView, int indexPath)
    {
        
    }

    private void requestNextInformation(UICustomScrollView scrollView)
    {
        
    }

    private void requestPrevInformation(UICustomScrollView scrollView)
    {
        
    }


    public override void DidEndedAppearAnim()
    {
       
    }

    public override void DidEndedExitAnim()
    {
        
    }

    void onClickClose(GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    void onClickMakeItem(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");

        // The covers set in unselectedCell gate crafting; any visible cover stops it without a
        // message.
        if( m_materialCover[0].gameObject.activeSelf ||  m_materialCover[1].gameObject.activeSelf || m_materialCover[2].gameObject.activeSelf || m_materialCover[3].gameObject.activeSelf)
        {
            return;
        }

        // With too little gold, the gold purchase scene starts instead.
        if (iLogin.Inst.GameMoney < m_recipe.Cost)
        {
            m_maingame.find_UIPanelAnimScene("100BuyGold").onBeginEvent();
            return;
        }

        // UIPanelLegendEquipConfirm reads these static fields in EnterPanel and onClickOK.
        UIPanelLegendEquipConfirm._RecipeItem = m_recipe;
        UIPanelLegendEquipConfirm._Recipe1Slot = m_recipe1Slot;
        UIPanelLegendEquipConfirm._Recipe2Slot = m_recipe2Slot;
        UIPanelLegendEquipConfirm._Recipe3Slot = m_recipe3Slot;

        m_BtnMakeItem.SendMessage("onAnimActivityTriggerEvent");
    }

}
