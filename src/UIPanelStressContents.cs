/*
 * Displays one selectable sticker. initialize stores the stress entry and rank, picks a background
 * sprite by matching the entry's asset id, and fills the title, buff icon and rank badge; it
 * returns the matched asset index. The stored entry and rank are read back through getStressData
 * and getRank.
 */
using UnityEngine;
using MuhanDefine;

public class UIPanelStressContents : MonoBehaviour {

    public UISprite m_buffIcon;
    public UISprite m_backType;
	public UILabel m_strTitle;
    public GameObject m_objRak;
    public UILabel m_strRank;

    private iBreakDownStress m_stressData;
    private int m_rank;

	void Awake () {
	
	}
    /// <summary>
    /// 데이터를 기반으로 구조체를 초기화 시킴. 
    /// </summary>
    /// <param name="stress">약점</param>
    public int initialize(iBreakDownStress stress, int rank = 0)
    {
        m_stressData = stress;
        m_rank = rank;

        // Parallel arrays: the position of the matched asset id picks the sticker sprite at the
        // same position.
        string[] arrAppearanceObjectAssetID = new string[] { "CAR", "REFRI", "TV", "Default", "ATM", "PIG", "SLOT", "UTIL"  };
        string[] arrSticker = new string[] { "Sticker1", "Sticker2", "Sticker4", "Sticker3", "Sticker5", "Sticker8", "Sticker7", "Sticker6" };
        
        // Index 3 is the fallback, so an unmatched asset id gets the same sprite as "Default",
        // Sticker3.
        int idx = 3;
        for (int i = 0; i < 8; ++i)
        {
            if (arrAppearanceObjectAssetID[i] == stress.AppearanceObjectAssetID)
            {
                idx = i;
                break;
            }
        }

        m_backType.spriteName = arrSticker[idx];
        m_strTitle.text = Localization.instance.Get(stress.CodeName);

        if( m_buffIcon != null )
        {
            // The first buff with a matching BuffID sets the icon. If none matches, the icon keeps
            // its previous sprite.
            foreach (iBuffInfo info in StaticData.Instance.GetBuffs)
            {
                if (info.BuffID == stress.BuffID)
                {
                    m_buffIcon.spriteName = "MainBuff_" + info.BuffType;
                    break;
                }
            }
        }

        if( m_objRak != null )
        {
            // Rank 0 means unranked and hides the badge, although the label below still receives
            // "0".
            m_objRak.SetActive(rank != 0);
        }

        if (m_strRank != null)
        {
            m_strRank.text = rank.ToString();
        }

        // Returns the chosen sprite index, which is 3 when no asset id matched.
        return idx;
    }

    public iBreakDownStress getStressData()
    {
        return m_stressData;
    }

    public int getRank()
    {
        return m_rank;
    }
}
