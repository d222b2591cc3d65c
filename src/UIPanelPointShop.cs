/*
 * Shows a popup listing either the arena or the deathmatch point shop in a custom scroll view. The
 * static _Type, set before the panel opens, picks the list, the header and the point balance that
 * are shown. Awake connects the close button and the scroll view's delegates. EnterPanel then
 * shows the header that matches _Type and sizes the scroll view to the full list. After that the
 * scroll view calls cellForRowAtIndexPath to fill each row from the same list.
 */
using UnityEngine;


public class UIPanelPointShop : UIPopupPanel
{

    private GameMain m_maingame;
    public UnityEngine.GameObject m_BtnClose;
    public UICustomScrollView m_scrollView;
    public UnityEngine.GameObject m_objArenaHead;
    public UnityEngine.GameObject m_objDeathMatchHead;
    public UILabel m_strArenaPoint;
    public UILabel m_strDeathMatchPoint;

    public enum TYPE {
        Arena,
        DeathMatch,
    }

    /// <summary>
    /// Static, so it keeps its value across panel instances; it is read in Start, EnterPanel and
    /// for every row, so it must be set before the panel is entered.
    /// </summary>
    static public TYPE _Type = TYPE.Arena;

    // Use this for initialization
    void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();
        this.m_panel_msgbox = m_maingame.m_panel_msgbox;
        this.m_panel_loading = m_maingame.m_panel_loading;

        // Close plays the cancel sound and hands control to the button's
        // onAnimActivityTriggerEvent handler.
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);

        // The scroll view pulls its rows through these delegates; every callback below reads the
        // list chosen by _Type.
        m_scrollView.getProfileImage += getProfileImageURL;
        m_scrollView.cellForRowAtIndexPath += cellForRowAtIndexPath;
        m_scrollView.removeCellContents += remove_contents;
        m_scrollView.requestNextInformation += requestNextInformation;
        m_scrollView.requestPrevInformation += requestPrevInformation;
    }
    
    void Start()
    {
        // Analytics report the shop variant that _Type selects when the panel starts.
        if (_Type == TYPE.Arena) {
            MuhanDefine.Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Arena Shop"));
            MuhanDefine.Define.Instance.SendGoogleAnalyticsScreen("Arena Shop");
        } else {
            MuhanDefine.Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Deathmatch Shop"));
            MuhanDefine.Define.Instance.SendGoogleAnalyticsScreen("Deathmatch Shop");
        }
    }
    void OnEnable()
    {

    }

    // UICustomScrollView delegate methods
    private void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
    {
        // Rows with no cell object are skipped.
        if (content.m_cell == null)
            return;
        if (_Type == TYPE.Arena) {
            // An index at or beyond the list count leaves the cell unchanged. The cast assumes
            // every cell in this scroll view is a UIPointShopContents.
            if (indexPath < StaticData.Instance.GetRankingArenaPointShop.Count) {
                UIPointShopContents script = (UIPointShopContents)content.m_cell;
                script.initialize(TYPE.Arena, StaticData.Instance.GetRankingArenaPointShop[indexPath]);
            }
        }
        else {
            if (indexPath < StaticData.Instance.GetDeathMatchPointShop.Count) {
                UIPointShopContents script = (UIPointShopContents)content.m_cell;
                script.initialize(TYPE.DeathMatch, StaticData.Instance.GetDeathMatchPointShop[indexPath]);
            }
        }
    }

    private string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
    {
        // Shop rows have no profile image, so every index gets an empty URL.
        string strURL = string.Empty;

        return strURL;
    }

    public void remove_contents(UICustomScrollView scrollView, int indexPath)
    {
    }

    /// <summary>
    /// The scroll view is sized to the whole list in EnterPanel, so there is no further data to
    /// request here or in requestPrevInformation.
    /// </summary>
    private void requestNextInformation(UICustomScrollView scrollView)
    {
    }

    private void requestPrevInformation(UICustomScrollView scrollView)
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void EnterPanel()
    {
        m_popuppanelEntered = true;
        m_objArenaHead.SetActive(_Type == TYPE.Arena);
        // This reads back the state just set on the arena header, so exactly one of the two
        // headers is active.
        m_objDeathMatchHead.SetActive(!m_objArenaHead.activeSelf);
        // Only the visible header's balance label is refreshed, from the player's current arena or
        // deathmatch points.
        if (m_objArenaHead.activeSelf)
            m_strArenaPoint.text = MuhanDefine.iLogin.Inst.RankingArenaPoint.ToString();
        if(m_objDeathMatchHead.activeSelf)
            m_strDeathMatchPoint.text = MuhanDefine.iLogin.Inst.deathMatchInfo.i32DeathMatchPoint.ToString();
        // The row count passed here must come from the same list that cellForRowAtIndexPath
        // indexes, or rows fall out of range.
        if (_Type == TYPE.Arena) {
            m_scrollView.initialize(StaticData.Instance.GetRankingArenaPointShop.Count, true);
        }
        else {
            m_scrollView.initialize(StaticData.Instance.GetDeathMatchPointShop.Count, true);
        }
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    public override void DidEndedAppearAnim()
    {
    }

    public override void DidEndedExitAnim()
    {
        // The lobby is restored only when neither the character-shop scene nor the equipment-shop
        // scene is still present.
        if ((UIPanelAnimScene.isExistScene("22ShopCharacterProcess") == false) && (UIPanelAnimScene.isExistScene("22ShopEquipmentProcess") == false)) {
            GameMain.GetGameMain().ShowLobbyWindowProcess();
        }
    }

    void onClickClose(UnityEngine.GameObject go)
    {
        GameMain.GetGameMain().playAudioClip("UI_Cancel.ogg", false);
        go.SendMessage("onAnimActivityTriggerEvent");
    }
}
