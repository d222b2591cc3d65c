/*
 * Fills one ranking row. Ranks 1 to 3 show a medal sprite in place of the number, and team power
 * is formatted with thousands separators. When the team has exactly five members, each one is
 * built from static data and passed to its character slot.
 */
using UnityEngine;
using MuhanDefine;
public class UIPanelTop50Contents : UICustomCell
{
	public UIPanelTeamCharacterListContent[] m_cinfo;
	
	public UILabel m_strRank;
	public UISprite m_medal;
	public UILabel m_strPowerPoint;
    public UISysFontLabel m_strNickName;
	
	void Awake ()
	{
	}
	
	public void initializ(iRankingArenaRankerInfo info)
	{
		// Ranks of 4 and above show the text label. The medal shows whenever the label is hidden,
		// so a rank of 0 or below shows the medal with its sprite name left unchanged.
		m_strRank.gameObject.SetActive(info.Rank >= 4 ? true : false);
		m_medal.gameObject.SetActive(!m_strRank.gameObject.activeSelf);
		if(info.Rank > 0 && info.Rank < 4)
		{
			// Rank 1 gives "Medal00" and rank 3 gives "Medal02".
			m_medal.spriteName = "Medal" + ((info.Rank - 1).ToString("D2"));
		}
		
		m_strRank.text = info.Rank.ToString();
		m_strNickName.Text = info.NickName;
		m_strPowerPoint.text = info.TeamPower.ToString("#,##0");
		
		// With any other team size, or when CreateCharacter fails, the affected slots keep
		// whatever they showed before.
		if(info.arrTeamInfo.Count == 5)
		{
			for(int i = 0; i < 5; i++)
			{
				iCharacterInfo charInfo;
				
				if(StaticData.Instance.CreateCharacter(info.arrTeamInfo[i].CharID, out charInfo))
				{
					charInfo.ReinforceLvl = info.arrTeamInfo[i].ReinforceLv;
					charInfo.bIsAwakening = info.arrTeamInfo[i].bIsAwakening;
					charInfo.Lev = info.arrTeamInfo[i].CharLv;
					charInfo.Grade = info.arrTeamInfo[i].CurGrade;
					m_cinfo[i].set_charinfo(charInfo, 0);
				}
			}
		}
	}
}
