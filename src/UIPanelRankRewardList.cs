/*
 * Shows the arena daily reward tiers from StaticData, along with the player's own rank and its
 * reward. EnterPanel takes the player's rank, finds the tier whose rank range holds it and fills
 * three summary labels. It then sizes the scroll view to the number of tiers, and each row is
 * filled by its cell from the tier at that row index. The close button and the Escape key both
 * close the panel.
 */
using UnityEngine;
using MuhanDefine;

public class UIPanelRankRewardList : UIPopupPanel 
{
	public GameObject m_BtnClose;
    public UICustomScrollView m_rankScrollView;
    public UILabel m_strCurrentRanking;
    public UILabel m_strCurrentArenaRewardPoint;
    public UILabel m_strCurrentArenaRewardGold;

    private GameMain m_maingame;

	void Awake()
	{
        OnAwake();
        m_maingame                       = GameMain.GetGameMain();
        m_panel_msgbox                   = m_maingame.m_panel_msgbox;
        m_panel_loading                  = m_maingame.m_panel_loading;

		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);

        m_rankScrollView.getProfileImage          += getProfileImageURL;
        m_rankScrollView.cellForRowAtIndexPath    += cellForRowAtIndexPath;
        m_rankScrollView.removeCellContents       += remove_contents;
        m_rankScrollView.requestNextInformation   += requestNextInformation;
        m_rankScrollView.requestPrevInformation   += requestPrevInformation;
        m_rankScrollView.onDragFinished           += OnDragFinished;
        m_rankScrollView.SetShowMargin(150);
	}

    void OnEnable()
    {
    }

    override public void EnterPanel()
    {
        m_popuppanelEntered = true;
        m_isEntered = true;

        // The summary labels are filled only when a UIPanelRank exists in the scene and the rank
        // is above 0; otherwise they keep their earlier text.
        UIPanelRank panel = FindObjectOfType<UIPanelRank>();
        if (panel != null)
        {
            int rank = iLogin.Inst.RankofRankingArena;

            if (rank > 0) // 0이면 순위권 밖이다.
            {
                // Falls back to the last tier when no range matches. A last tier with EndRank -1
                // is reached only through this fallback, because rank <= -1 is never true for a
                // positive rank.
                int index = StaticData.Instance.GetDailyRewardArena.Count - 1;
                for (int i = 0; i < StaticData.Instance.GetDailyRewardArena.Count; ++i)
                {
                    iDailyRewardArena dailyRankInfo = StaticData.Instance.GetDailyRewardArena[i];
                    // Ranges are inclusive at both ends, and the first matching tier wins.
                    if (rank >= dailyRankInfo.BeginRank && rank <= dailyRankInfo.EndRank)
                    {
                        index = i;
                        break;
                    }
                }
                // "st" is appended whatever the number is.
                m_strCurrentRanking.text              = rank + "st"; // 자기의 순위 출력
                m_strCurrentArenaRewardPoint.text     = StaticData.Instance.GetDailyRewardArena[index].RewardArenaPoint.ToString(); // 지급될 아레나 포인트
                m_strCurrentArenaRewardGold.text      = StaticData.Instance.GetDailyRewardArena[index].RewardGold.ToString(); // 지급될 골드
            }
        }
        // Runs whether or not the summary was filled, so the tier list is always shown.
        m_rankScrollView.initialize(StaticData.Instance.GetDailyRewardArena.Count, false);
    }
	
    override public void ExitPanel()
    {
        m_popuppanelEntered = false;
    }
	
	void onClickClose(GameObject go)
	{
        m_maingame.playAudioClip("UI_Cancel.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}

    void Update()
    {
        // Escape closes the panel the same way a press of m_BtnClose does.
        if (m_maingame != null && m_maingame.isKeyUpEscapeKey())
        {
            onClickClose(m_BtnClose);
        }
    }

    private string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
    {
        return string.Empty;
    }

    private void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
    {
        if (content.m_cell == null)
        {
            return; // nItem false일때 cell = null이므로 체크가 필요!!
        }

        // Indices past the tier count are ignored.
        if (indexPath < StaticData.Instance.GetDailyRewardArena.Count)
        {
            UIPanelRankRewardListContents Contents = (UIPanelRankRewardListContents)content.m_cell;
            Contents.initializeArena(indexPath);
        }
    }

    /// <summary>
    /// Reward rows are never removed and there is no paging, so these handlers are empty.
    /// </summary>
    private void remove_contents(UICustomScrollView scrollView, int indexPath)
    {
    }

    private void requestNextInformation(UICustomScrollView scrollView)
    {
    }

    private void requestPrevInformation(UICustomScrollView scrollView)
    {
    }

    private void OnDragFinished()
    {
    }
}
