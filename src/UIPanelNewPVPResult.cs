/*
 * Runs the ranking-arena result screen: it reports the win or loss to the community server, shows
 * both teams and their win counts, offers social boast buttons, then works through a queue of
 * follow-up popups before returning to the main scene. RequestRankingArenaResult stores the
 * outcome in m_isWinGame and sends the request; EndGameForRankingArenaCallback saves rank and
 * cooldown, then SetGameResult and setDisplayInfo fill the panel. The first OK click fills
 * m_arrPopup through CheckAppearPopup, and Update shows one queued popup per NextShowPopup call.
 * Once the queue is empty, NextShowPopup calls onClickOK again, which now skips the check because
 * m_isCheckPopup is set, and loads the Main scene.
 */
using UnityEngine;
using System.Collections;
using GarmeLia.Common;

using SytaLin;
using MuhanDefine;
using System.Collections.Generic;

public class UIPanelNewPVPResult : UIPopupPanel 
{
	/// <summary>
	/// Local image name passed to onPostTwBoast for the Twitter post.
	/// </summary>
	private const string strBoastFileName = "Rank.jpg";
	public GameObject m_ObjWin;
	public GameObject m_ObjLose;

	public GameObject		m_btnOK;
	public GameObject		m_BtnLoseOK;
	public GameObject		m_particleWin;
	public GameObject		m_particleLose;
	
	public GameObject	m_BtnFacebookPost;
	public GameObject	m_BtnTwitterPost;
	
	public UILabel		m_strTwitterPostReward;
	public UILabel		m_strFacebookPostReward;
	
	public UILabel		m_strPlayerWinCnt;
	public UILabel		m_strNPCWinCnt;
	
	public SysFontText		m_strPlayerNickName;
	public SysFontText		m_strNPCNickName;
	public UITexture		m_PlayerTexture;
	public UITexture		m_NPCTexture;
	
	public UICharacterInfo[]		m_arrPlayerInfo;
	public UICharacterInfo[]		m_arrOpponentInfo;
	
	public UIPanelMissionReward	m_panelMissionReward;
	
	GameRuns m_maingame;

	/// <summary>
	/// Set by NextShowPopup and consumed by Update, so queued popups are shown one at a time on a
	/// later frame.
	/// </summary>
	bool m_nextPopup = false;
	
	bool	m_isWinGame;	//실제 게임에서 이겼는지 지고
	int		m_iPreviousRankPoint;
	int		m_iPreviousGameMoney;
	/// <summary>
	/// Becomes true on the first CheckAppearPopup call so the popup queue is built only once per
	/// result screen.
	/// </summary>
	bool m_isCheckPopup = false;
	
	/// <summary>
	/// First-in, first-out queue of pending popups: entries are added at the end and
	/// update_resultPopup takes index 0.
	/// </summary>
	List<GamePopupType>	m_arrPopup = new List<GamePopupType>();
	AudioClip m_clipFail;
	AudioClip m_clipSuccess;
	
	/// <summary>
	/// Daily boast limit, loaded from MaxRewardArenaCnt in SetGameResult and compared with the
	/// player's daily win count both when the boast buttons are shown and on each boast click.
	/// </summary>
	private int	m_iDailyRankingArenaWinCnt;
	
	private int m_PlayerWinCnt = 0;
	private int m_NPCWinCnt = 0;
	
	
	// Use this for initialization
	void Awake ()
	{
		m_maingame = GameRuns.GetGameRuns();

		m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
		m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;
		m_panelMissionReward = InGameSystem.Instance.m_InGameUI.GetPanelMissionReward;		

		Define.Instance.AddClickEventListener(m_btnOK, onClickOK);
		Define.Instance.AddClickEventListener(m_BtnLoseOK, onClickOK);
		Define.Instance.AddClickEventListener(m_BtnFacebookPost, onClickFBPost);
		Define.Instance.AddClickEventListener(m_BtnTwitterPost, onClickTWPost);
		
		Define.Instance.LoadAudioClipFromAssetBundle("UI_RankUp_Fail.ogg", "OutgameSound.ab", out m_clipFail);
		Define.Instance.LoadAudioClipFromAssetBundle("UI_RankUp_Success.ogg", "OutgameSound.ab", out m_clipSuccess);
	}
	void OnEnable()
	{
	}
	void OnDisable()
	{
	}
	// Update is called once per frame
	void Update ()
	{
		if (m_nextPopup)
		{
			update_resultPopup();
		}
	}
	private void update_resultPopup()
	{
		// Cleared first so a popup that calls NextShowPopup right away can set it again for the
		// next frame.
		m_nextPopup = false;
		
		// Index 0 exists here because m_nextPopup is only set while the queue is non-empty.
		GamePopupType type = m_arrPopup[0];
		m_arrPopup.RemoveAt(0);
			
		switch(type)
		{
			case GamePopupType.MisstionReward:
			{
				
				if(GameMain._ArrMissionComplete.Count > 0)
				{
					// The mission shown is the last entry of GameMain._ArrMissionComplete; if that
					// list is empty by now, the step is skipped and the queue advances.
					int MissionID = GameMain._ArrMissionComplete[GameMain._ArrMissionComplete.Count-1];
					
					m_panelMissionReward.gameObject.SetActive(true);
					m_panelMissionReward.initializ(MissionID);
				}
				else
					NextShowPopup();
					
				break;
			}
			case GamePopupType.OfferAwakenMat2:
			{
				GameObject panelOfferAwakenMat = Define.Instance.LoadPrefabFromAssetBundle("PanelOffer05.prefab", "commonData.ab");
				Define.Instance.CreateUIPanelPrefabs(m_maingame.m_parentAnchor.transform, panelOfferAwakenMat, new Vector3(0, 0, -500f));
				break;
			}
			default: break;
		}
	}
	public void NextShowPopup()
	{
		if(m_arrPopup.Count > 0)
		{
			m_nextPopup = true;
		}
		else
		{
			// When called after CheckAppearPopup, m_isCheckPopup is already true, so this re-entry
			// into onClickOK goes straight to the scene load.
			onClickOK(m_btnOK);
		}
		
	}
	
	private bool CheckAppearPopup(int btnType)
	{
		//CheckAppearLevelPopup 함수에서 버튼이 몇 번 눌렸는지 돌려준다. 0이면 Exit, 1이면 Retry. 
		
		//1. 미션
		for(int i = 0; i < GameMain._ArrMissionComplete.Count; i ++)
		{
			// One entry per completed mission; for example, two completed missions queue two
			// MisstionReward popups.
			m_arrPopup.Add(GamePopupType.MisstionReward);
		}
		
		//2. offerwall mat2
		if(UIPanelOfferEvent.isOfferWindowAwakenMat2())
			m_arrPopup.Add(GamePopupType.OfferAwakenMat2);

		m_isCheckPopup = true;
		
		if(m_arrPopup.Count > 0)
			NextShowPopup();
		
		// True means a popup was queued and the caller must stop; false lets onClickOK or
		// onClickExit carry on to the scene load.
		return m_nextPopup;
	}
	
	public void RequestRankingArenaResult(bool bWin)
	{
		StartNetworkLoading();

		m_isWinGame = bWin;

			CEndGameForRankingArenaRequest Request = new CEndGameForRankingArenaRequest();
			Request.bIsWin = bWin;
			Request.i32GameToken = MuhanDefine.StartGameInfo.GameToken;
			
		// The handler is set before the command so the reply goes to
		// EndGameForRankingArenaCallback.
		WebCommunityClient.Instance.EventDelegate.OnEndGameForRankingArena = this.EndGameForRankingArenaCallback;
		WebCommunityClient.Instance.Command.EndGameForRankingArena(Request);
	}
	private void EndGameForRankingArenaCallback(CEndGameForRankingArenaNotify notify)
	{
		//-----------------------------------
		// for check
		//-----------------------------------
		StopNetworkLoading();
		int err = notify.ErrorCode;
		
		// Only a successful result fills the panel; on failure the panel keeps its unset state and
		// a message box opens instead.
		if(notify.Result)
		{
			Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Arena End"));
            Define.Instance.SendGoogleAnalyticsScreen("Arena End");
			//점수 업데이트
			int Rank = notify.i32Rank;
			int RemainAttackerCoolTime = notify.i3RemainAttakerCoolTime;
			// Win counts come from the in-game rule, not from the server reply.
			int PlayerWinCnt = InGameSystem.Instance.InGameRule.PvPBattlePlayerWinCount;
			int NPCWinCnt = InGameSystem.Instance.InGameRule.PvPBattleNPCWinCount;
			
			iLogin.Inst.RankofRankingArena = Rank;
			iLogin.Inst.RemainCoolTimeForRankingArena = RemainAttackerCoolTime;
			
			SetGameResult(m_isWinGame, PlayerWinCnt, NPCWinCnt);
  			
		}
		else if(err == 146)
		{
			// Error code 146 alone gets the DetectedModifyError text, with the main game object as
			// the box's hook.
			m_maingame.OpenMessageBox(Localization.instance.Get("DetectedModifyError"), UIPanelMessageBox.MsgType.MB_OK, 2000, m_maingame.gameObject);
			return;
		}
		else
		{
			m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(err), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
	}
	
	private void SetGameResult(bool isWin, int PlayerWinCnt, int OpponentWinCnt)
	{
		m_ObjWin.SetActive(isWin);
		m_ObjLose.SetActive(!isWin);
		
		//boast
		m_iDailyRankingArenaWinCnt = Define.Instance.ExternValue.GetInt32("MaxRewardArenaCnt");
        
		// All four conditions must hold: the EnableBoastFunction flag, Define._isSocialBoast, a
		// win, and a daily count below the limit. With a limit of 3, a count of 2 shows both
		// buttons and a count of 3 hides them.
		if(Define.Instance.ExternValue.GetBoolean("EnableBoastFunction") && Define._isSocialBoast && isWin && iLogin.Inst.iDailyRankingArenaWinCnt < m_iDailyRankingArenaWinCnt)
		{
			m_BtnFacebookPost.SetActive(true);
			m_BtnTwitterPost.SetActive(true);
				
			m_strFacebookPostReward.text = Define.Instance.ExternValue.Get("FacebookBoastGold");
			m_strTwitterPostReward.text = Define.Instance.ExternValue.Get("TwitterBoastGold");
		}
		else
		{
			m_BtnFacebookPost.SetActive(false);
			m_BtnTwitterPost.SetActive(false);
		}
		
		m_PlayerWinCnt = PlayerWinCnt;
		m_NPCWinCnt = OpponentWinCnt;

		setDisplayInfo();
	}

    //------------------------------------------------------------------------------------
    // 이미지 다운 이후 콜백
    void OnProfileLoadCompleteMe(WWWImageManager.WWWObject wwwObject)
    {
        if (!WWWImageManager.IsSuccessWWWObject(wwwObject))
            return;

        m_PlayerTexture.mainTexture = wwwObject.Texture;
        Define.Instance.saveProfileImageToLocal(iLogin.Inst.profileURL, wwwObject.Texture);
    }
    //------------------------------------------------------------------------------------
	private void setDisplayInfo()
	{
		m_maingame.playAudioClip("UI_Stamp.ogg");
		
			m_strPlayerNickName.Text = iLogin.Inst.nickname;
			m_strNPCNickName.Text = iPvPBattleTeamInfo.NickName;
		
        
        // A profile URL longer than three characters is treated as usable; otherwise the first
        // arena attacker's portrait is used.
        if (iLogin.Inst.profileURL.Length > 3)
        {
            m_PlayerTexture.mainTexture = Define.Instance.GetProfileImageFromLocal(iLogin.Inst.profileURL, OnProfileLoadCompleteMe);            
        }
        else
        {
            m_PlayerTexture.mainTexture = iLogin.Inst.ArrArenaOffenseChars[0].GetPortrait();
        }
	
			// Fills exactly five player slots, so m_arrPlayerInfo and ArrArenaOffenseChars each
			// need at least five entries.
			for(int i=0; i<5; i++)
			{
				m_arrPlayerInfo[i].set_charinfo(iLogin.Inst.ArrArenaOffenseChars[i]);
			}
		
		// A first opponent CharID of zero or less skips the opponent portrait and slots, leaving
		// them as they were.
		if (iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].CharID > 0)
		{
			m_NPCTexture.mainTexture = Define.Instance.GetCharPortrait(iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].Grade
				                                                    , iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].strCharID, true);

			for(int i=0; i<iPvPBattleTeamInfo.arrPvPBattleTeamInfo.Length; i++)
			{
				// Skips opponent entries beyond the number of UI slots when the team array is
				// longer.
				if (i < m_arrOpponentInfo.Length)
					m_arrOpponentInfo[i].set_charinfo(iPvPBattleTeamInfo.arrPvPBattleTeamInfo[i]);
			}
		}
		
		m_strPlayerWinCnt.text = m_PlayerWinCnt.ToString();
		m_strNPCWinCnt.text = m_NPCWinCnt.ToString();
		if (m_isWinGame)
		{
			m_particleWin.SetActive(true);
			
			if (m_clipSuccess != null)
	        {
				AudioManager.Instance.PlayAudioClip(m_clipSuccess);
	        }
		}
		else
		{
			m_particleLose.SetActive(true);
			
			if (m_clipFail != null)
	        {
				AudioManager.Instance.PlayAudioClip(m_clipFail);
	        }
		}
	}
	
	public IEnumerator OnAnimationEvent()
	{
		yield return new WaitForEndOfFrame ();
	}
	
	void	onClickExit(GameObject go)
	{
		//Sound control
		m_maingame.playAudioClip("UI_Cancel.ogg");

		if (!m_isCheckPopup && CheckAppearPopup(0))
			return;
			
		GameMain._MainEnterState = 0;
		
		UIMainGameTimer.Instance.calc_finishbattle_time();
		GameMain.BeginLoadingScene("Main");
	}

    void onClickOK(GameObject go)
    {
        //Sound control
        m_maingame.playAudioClip("UI_Button.ogg");

        if (!m_isCheckPopup && CheckAppearPopup(1))
            return;


        //retry
        GameMain._MainEnterState = 6;
        UIPanelCharacterInfo._EnterTeamMode = 1;

        UIMainGameTimer.Instance.calc_finishbattle_time();
        GameMain.BeginLoadingScene("Main");
    }

	void	onClickFBPost(GameObject go)
	{
		// This is the same limit as in SetGameResult, checked again at click time; at or above the
		// limit, only the BoastLimit message opens.
		if(iLogin.Inst.iDailyRankingArenaWinCnt >= m_iDailyRankingArenaWinCnt)
		{
			OpenMessageBox(Localization.instance.Get("BoastLimit"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
			return;
		}
		
		if(FB.IsLoggedIn)
		{
			string caption = Localization.instance.Get("BoastGameName");
			
			int rank = iLogin.Inst.RankofRankingArena;
			string title = Localization.instance.Get("BoastArena_FB_Title", new object[]{rank});
			
			string message = string.Empty;
			// Only the English text gets a fourth format argument, the Facebook first name.
			if(Localization.instance.currentLanguage == "English")
			{
				string fsTxt = FacebookManager.Instance.FirstName;
				message = Localization.instance.Get("BoastArena_FB_Desc", 
					new object[]{iLogin.Inst.CurrentServerNo, iPvPBattleTeamInfo.NickName, rank, fsTxt});
			}
			else
			{
				message = Localization.instance.Get("BoastArena_FB_Desc", 
					new object[]{iLogin.Inst.CurrentServerNo, iPvPBattleTeamInfo.NickName, rank});
			}
			
			string imgPath = "http://event.example:25000/bannerNotice/Rank.jpg";
			
			m_maingame.onPostFbBoast(this.gameObject, EBOAST_TYPE.RankingArenaWin, title, caption, message, imgPath);
		}
		else
		{
			// Without a Facebook session the click only starts a login; nothing is posted.
			m_maingame.LoginFacebook();
		}
	}
	
	void	onClickTWPost(GameObject go)
	{
		if(iLogin.Inst.iDailyRankingArenaWinCnt >= m_iDailyRankingArenaWinCnt)
		{
			OpenMessageBox(Localization.instance.Get("BoastLimit"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
			return;
		}
	
		string message = Localization.instance.Get("BoastArena_Twitter"
			, new object[]{iPvPBattleTeamInfo.NickName, iLogin.Inst.RankofRankingArena});
		
		string suffix = Define.Instance.ExternValue.Get("TwitterPost_Suffix");
		// The external suffix is appended to the localized text as is.
		message = message + suffix;
		
		m_maingame.onPostTwBoast(this.gameObject, EBOAST_TYPE.RankingArenaWin, message, strBoastFileName);
	}
	
	private void onPostTWBoastComplete()
	{
		m_BtnTwitterPost.SetActive(false);
	}
	
	private void onPostFBBoastComplete()
	{
		m_BtnFacebookPost.SetActive(false);
	}
}
