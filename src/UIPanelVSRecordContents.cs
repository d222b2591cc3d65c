/*
 * Shows one PvP defence record in a list cell and handles its two actions. initialize fills in the
 * opponent's name, team power, result and gold, and up to three character widgets, from the
 * record. Claiming gold sends a reward request; the reply updates the player's gold and writes the
 * claimed flag back into the login record list. Revenge stores the opponent and record in the
 * shared battle info and sends a revenge match request.
 */
using UnityEngine;
using BraveRix;
using SytaLin;

using MuhanDefine;

public class UIPanelVSRecordContents : UICustomCell
{
	public GameObject m_BtnRevenge;
	public GameObject m_BtnGetGold;
	public UILabel m_strTeamPower;
	public UIPanelTeamCharacterListContent[] m_EnemyInfo;
	public GameObject m_defendSuccess;
	public GameObject m_defendFailed;
	public UILabel m_strResultGold;
	public UISysFontLabel m_strPlayerName;
	
	/// <summary>
	/// Record shown in this cell; the reward reply updates it and copies it back into the login
	/// list.
	/// </summary>
	iPvPBattleRecordInfo m_info;
	GameMain m_maingame;	
	void Awake()
	{
		m_maingame = GameMain.GetGameMain();
		Define.Instance.AddClickEventListener(m_BtnRevenge, onClickRevenge);
		Define.Instance.AddClickEventListener(m_BtnGetGold, onClickGetGold);
	}
	
	/// <summary>
	/// Shows only the largest non-zero unit: 90000 seconds is 1 day and 1 hour and shows as 1 day,
	/// while anything under a minute, including 0, shows as 1 minute.
	/// </summary>
	string GetAttackedTime(int lastTime)
	{
		string fmt = Localization.instance.Get ("DefenseTime");
		System.TimeSpan t = System.TimeSpan.FromSeconds((double)lastTime);
		if(t.Days> 0){
			return Localization.instance.Get ("Day", t.Days) + fmt;
		}else if(t.Hours > 0){
			return Localization.instance.Get ("Hour", t.Hours) + fmt;
		}else if(t.Minutes > 0){
			return Localization.instance.Get ("Minute", t.Minutes) + fmt;
		}
		return Localization.instance.Get ("Minute", 1) + fmt;
	}


	void ReponseMessageBox(int clickType)
	{
		if (clickType != 1) {
			return;
		}
	}
	public void initialize(iPvPBattleRecordInfo info)
	{
		m_info = info;
		m_strPlayerName.Text = m_info.strNickName;
		m_strTeamPower.text = m_info.i32TeamPower.ToString ();

		m_defendSuccess.SetActive(m_info.bDefenceSuccess);
		m_defendFailed.SetActive(!m_defendSuccess.activeSelf);
		// Gold shows only for a successful defence, and the claim button is enabled only for a
		// successful defence that has not been claimed.
		m_strResultGold.text = info.bDefenceSuccess ? info.i32RewardGold.ToString ("#,##0") : "0";
		Define.Instance.SetButtonEnable(m_BtnGetGold, !m_info.bIsReward && info.bDefenceSuccess);
		

		// There are three widget slots; a slot past the record's team count, or with CharID 0 or
		// less, is hidden, and a shown slot whose character cannot be created from static data
		// keeps its earlier content.
		for(int i = 0 ; i < 3 ; i++) {
			if(i < info.arrTeamInfo.Count) {
				m_EnemyInfo[i].gameObject.SetActive(0 < info.arrTeamInfo[i].CharID);
				if(0 < info.arrTeamInfo[i].CharID) {
					iCharacterInfo ib;
					if(StaticData.Instance.CreateCharacter(info.arrTeamInfo[i].CharID, out ib, 0)) {
						ib.Lev = info.arrTeamInfo[i].CharLv;
						ib.ReinforceLvl = info.arrTeamInfo[i].ReinforceLv;
						ib.bIsAwakening = info.arrTeamInfo[i].bIsAwakening;
						ib.Grade = info.arrTeamInfo[i].CurGrade;
						m_EnemyInfo[i].set_charinfo(ib, 1);
					}
				}
			} else {
				m_EnemyInfo[i].gameObject.SetActive(false);
			}
		}
	}
		
	/// <summary>
	/// Replaces the first login record with the same record index; nothing changes if no record
	/// matches.
	/// </summary>
	void changeVSRecordValue()
	{
		for(int i = 0 ; i < iLogin.Inst.ArrPvPBattleRecordInfo.Count; ++i) {
			if(iLogin.Inst.ArrPvPBattleRecordInfo[i].i64RecordIdx == m_info.i64RecordIdx) {
				iLogin.Inst.ArrPvPBattleRecordInfo[i] = m_info;
				break;
			}
		}
	}
	/// <summary>
	/// On success it sets the remaining gold, refreshes the top bar, marks the record claimed and
	/// disables the button; on failure it shows the error message.
	/// </summary>
	void RewardPvPBattleDefenceCallback(CRewardPvPBattleDefenceNotify notify)
	{
		bool result = notify.Result;
		int errorCode = notify.ErrorCode;
		m_maingame.StopNetworkLoading();
		if(result) {
			// gold
			iLogin.Inst.GameMoney = notify.i32RemainGold;
			m_maingame.update_panelMainTopPanel();
			m_info.bIsReward = true;
			changeVSRecordValue();
			Define.Instance.SetButtonEnable(m_BtnGetGold, !m_info.bIsReward);
		} else {
			m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(errorCode));
		}	
	}

	/// <summary>
	/// On success it triggers the revenge button's animation handler; among failures only code 60
	/// shows a message.
	/// </summary>
	public void MatchingPvPBattleCallback(CMatchingPvPBattleNotify notify)
	{
		m_maingame.StopNetworkLoading();
		int errorCode = notify.ErrorCode;
		bool result = m_maingame.MatchingPvPBattleCallback(ref notify);
		if(result) {
			m_BtnRevenge.SendMessage("onAnimActivityTriggerEvent");
		} else {
			if (errorCode == 60) {
				m_maingame.OpenMessageBox (Localization.instance.Get ("CannotPvPMatchEnemy"));
			}
		}
	}

	void onClickGetGold(GameObject go)
	{
		m_maingame.StartNetworkLoading();
		WebCommunityClient.Instance.EventDelegate.OnRewardPvPBattleDefence = RewardPvPBattleDefenceCallback;
		CRewardPvPBattleDefenceRequest req = new CRewardPvPBattleDefenceRequest();
		req.i64RecordIdx = m_info.i64RecordIdx;
		WebCommunityClient.Instance.Command.RewardPvPBattleDefence(req);
	}
	
	/// <summary>
	/// Does nothing in test mode, and shows a message instead while a successful defence still has
	/// unclaimed gold; otherwise it fills in the opponent and revenge index and sends the revenge
	/// match request.
	/// </summary>
	void onClickRevenge(GameObject go)
	{
		if(Define.Instance.isTestMode) {
			return;
		}
		if(m_info.bDefenceSuccess && m_info.i32RewardGold > 0) {
			if(!m_info.bIsReward) {
				m_maingame.OpenMessageBox(Localization.instance.Get("NeedGetReward"));
				return;
			}
		}
		m_maingame.playAudioClip("UI_Button.ogg");
		
		iPvPBattleTeamInfo.OpponentUID = m_info.I64OpponentPID;
		iPvPBattleTeamInfo.NickName = m_info.strNickName;

		StartGameInfo.RevengeRecordIdx = m_info.i64RecordIdx;
		StartGameInfo.isRechallengeBattle = true;
		
		m_maingame.StartNetworkLoading();
		// matchingPvPBattle2 packet send
		WebCommunityClient.Instance.EventDelegate.OnMatchingPvPBattle = MatchingPvPBattleCallback;
		CMatchingPvPBattleRequest req = new CMatchingPvPBattleRequest();
		req.bIsRevenge = true;
		req.i64RecordIdx = m_info.i64RecordIdx;
		WebCommunityClient.Instance.Command.MatchingPvPBattle(req);
		
		m_maingame.adjustment_character3d(0);
	}
}
