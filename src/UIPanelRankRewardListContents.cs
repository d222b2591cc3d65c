/*
 * Fills one row of the reward tier list from the StaticData daily reward entry at the given row
 * index.
 */
using UnityEngine;

using GarmeLia.Common;
using GarmeLia.Client;
using MuhanDefine;

public class UIPanelRankRewardListContents : UICustomCell
{
    public UILabel m_strRankMark;
    public UILabel m_strArenaPoint;
    public UILabel m_strArenaGold;

    void Awake()
    {
    }

    public void initializeArena(int indexPath)
    {
        iDailyRewardArena dailyRankInfo = StaticData.Instance.GetDailyRewardArena[indexPath];
        m_strArenaPoint.text = dailyRankInfo.RewardArenaPoint.ToString();
        m_strArenaGold.text = dailyRankInfo.RewardGold.ToString();

        // A single-rank tier shows as "Nst". A range shows as "Begin~End", and an EndRank of -1
        // shows as "...": for example, 11 and -1 give "11~...".
        if (dailyRankInfo.BeginRank == dailyRankInfo.EndRank)
        {
            m_strRankMark.text = dailyRankInfo.BeginRank + "st";
        }
        else
        {
            string strHyphen = dailyRankInfo.BeginRank + "~" + ((dailyRankInfo.EndRank == -1) ? "..." : dailyRankInfo.EndRank.ToString());
            m_strRankMark.text = strHyphen;
        }
    }
}
