using System.Collections.Generic;
using UnityEngine;
using MuhanDefine;

/// <summary>
/// Result of the endless PvE battle. The server has no end request for this mode, so the panel
/// shows the round reached and its button goes back to the lobby.
/// </summary>
public class UIPanelPvPGachaResult : UIPopupPanel
{
	public GameObject m_BtnOK;
	public UILabel m_strRound;

	void Awake()
	{
		Define.Instance.AddClickEventListener(m_BtnOK, onClickOK);
	}

	public void RequesInfinityBattle(bool bWin, List<RoundInfo> listRoundInfo, bool bLastRound)
	{
		m_strRound.text = InGameSystem.Instance.GetInfinityRound.ToString();
	}

	void onClickOK(GameObject go)
	{
		GameMain._MainEnterState = 0;
		GameMain.BeginLoadingScene("Main");
	}
}
