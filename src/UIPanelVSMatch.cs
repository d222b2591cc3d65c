/*
 * Runs the PvP match screen, which sets the player's team against a matched enemy, counts down and
 * starts the battle over the network. EnterPanel resets the state, and the next Update fills the
 * labels through setEntered; five frames later a coroutine loads the 3D models. Each frame
 * updateTimer runs three timers: the enemy-preparing timer, the start countdown and the
 * begin-battle timer. Once the player is ready and the enemy is waiting, begin_battle sends the
 * start request, and the scene loads only after its reply sets m_receivePacket. Finding a new
 * enemy opens UIPanelVSSearch, and update_searching re-enters this panel once the match has
 * arrived and that panel has closed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BraveRix;

using MuhanDefine;
using SytaLin;
using GarmeLia.Common;


public class UIPanelVSMatch : UIPopupPanel
{
	public GameObject m_BtnClose;
	public GameObject m_BtnFindNextEnemy;
	public GameObject m_BtnStartBattle;
	public GameObject m_BtnStartCancel;
	public SysFontText m_strEnemyName;
	public UILabel m_strEnemyPower;
	public UILabel m_strEnemyPreparingRemainTime;
	public UITexture m_texEnemyPortrait;
	public GameObject m_objEnemyPreparing;
	public GameObject m_objEnemyWait;
	public GameObject m_objUserReady;
	public SysFontText m_strUserName;
	public UILabel m_strUserPower;
	public UILabel m_strRewardGold;
	public UILabel m_strRemainStartBattle;
	public UILabel m_strNextEnemyPrice;
	
	/// <summary>
	/// Per-slot arrays indexed 0 to 2, matching the team arrays; the drag sprites supply the
	/// colliders that update_spin_character raycasts against.
	/// </summary>
	public UISprite[] m_playerColliderDrag;
	public UICharacterInfo[] m_playerCharInfo;
	public UISprite[] m_enemyColliderDrag;
	public UICharacterInfo[] m_enemyCharInfo;
	/// <summary>
	/// Model being rotated while the press lasts; it is null when there is no press or the press
	/// hit no character with an Animator.
	/// </summary>
	GameObject m_dragcharacter;
	Vector3 m_mouseposition;

	GameMain m_maingame;
	UIPanelVSSearch m_panelSearch;
	
	/// <summary>
	/// Seconds until the enemy switches from preparing to waiting; setEntered sets it to a random
	/// value.
	/// </summary>
	float m_timer_remainEnemyPreparing;
	/// <summary>
	/// Countdown before the battle starts on its own, 20 at entry; the labels show its whole
	/// seconds.
	/// </summary>
	float m_timer_remainBattleStart;
	/// <summary>
	/// Set by a successful start-game reply; the scene loads only after this is true.
	/// </summary>
	bool m_receivePacket;
	/// <summary>
	/// Non-zero while a start request is in flight; close, find-next, cancel and start all do
	/// nothing until it is back to zero.
	/// </summary>
	float m_timer_beginBattle;
	/// <summary>
	/// m_startSearching marks a search begun by the find-next button, and m_receiveMatch marks that
	/// the match reply has arrived.
	/// </summary>
	bool m_startSearching;
	bool m_receiveMatch;
	/// <summary>
	/// Frames left before the 3D models load; Update counts it down and starts setCharacter3D when
	/// it reaches zero.
	/// </summary>
	int m_3dcharacterCount;
	
	
	void Awake()
	{
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnFindNextEnemy, onClickFindNextEnemy);
		Define.Instance.AddClickEventListener(m_BtnStartBattle, onClickStartVSBattle);
		Define.Instance.AddClickEventListener(m_BtnStartCancel, onClickVSBattleCancel);
	}
	
	/// <summary>
	/// Hides all three player and enemy model holders, so no model shows until setCharacter3D turns
	/// on the occupied slots.
	/// </summary>
	void OnEnable()
	{
		for(int i = 0 ; i < 3 ; i++) {
			m_maingame.m_charParentVS[i].SetActive(false);
			m_maingame.m_healObjectVS[i].SetActive(false);
		}

		for(int i = 0 ; i < 3 ; i++) {
			m_maingame.m_charParentMatchVS[i].SetActive(false);
		}
	}
	
	void updateTimer()
	{
		// Every timer pauses while the search panel is visible, so the countdown does not run
		// behind it.
		if(null != m_panelSearch) {
			if(m_panelSearch.gameObject.activeSelf) {
				return;
			}
		}
		
		if(m_timer_remainEnemyPreparing > 0.0f) {
			m_timer_remainEnemyPreparing -= Time.deltaTime;
			if(m_timer_remainEnemyPreparing <= 0.0f) {
				m_timer_remainEnemyPreparing = 0.0f;
				if(m_objEnemyPreparing.activeSelf) {					
					m_objEnemyPreparing.SetActive (false);
					m_objEnemyWait.SetActive(true);
				}
			}
		}

		// While a begin-battle wait is pending, the start countdown is frozen; this branch either
		// loads the scene or checks again one second later.
		if(m_timer_beginBattle > 0.0f) {
			m_timer_beginBattle -= Time.deltaTime;
			if(m_timer_beginBattle <= 0.0f) {
				m_timer_beginBattle = 0.0f;
				// Loads the game only when the start reply has succeeded and the player is still
				// ready against a waiting enemy; it passes whether StartGameInfo holds a revenge
				// record.
				if(m_receivePacket && m_objEnemyWait.activeSelf && m_BtnStartCancel.activeSelf) {
					m_timer_beginBattle = 0.0f;
					m_maingame.LoadIngameScene((StartGameInfo.RevengeRecordIdx > 0));
				} else {
					m_timer_beginBattle = 1.0f;
				}
			}
		} else {
			if(m_timer_remainBattleStart > 0.0f) {
				int sec = (int)m_timer_remainBattleStart;
				m_timer_remainBattleStart -= Time.deltaTime;
				// If the countdown runs out before the player is ready, the player is made ready
				// and 0.5 s is put back so the countdown stays positive; if the player is already
				// ready, the battle begins.
				if(m_timer_remainBattleStart <= 0.0f) {
					if(m_BtnStartBattle.activeSelf) {
						m_timer_remainBattleStart = 0.5f;
						startVSBattle();
					} else {
						m_timer_remainBattleStart = 0.0f;
						begin_battle();
					}
				}
				// Example: at 20.0 a 0.02 s frame leaves 19.98, so sec 20 differs from 19 and both
				// labels show 19.
				if(sec != (int)m_timer_remainBattleStart) {
					int val = (int)m_timer_remainBattleStart;
					m_strEnemyPreparingRemainTime.text = val.ToString();
					m_strRemainStartBattle.text = val.ToString();
				}
			}
			// A ready player and a waiting enemy start the battle at once; begin_battle sets the
			// begin-battle timer, so the next frame takes the branch above and this call does not
			// repeat.
			if(m_objEnemyWait.activeSelf && m_BtnStartCancel.activeSelf) {
				begin_battle();
			}
		}
	}

	private void update_searching()
	{
		// When the search panel has hidden itself after the match reply, this panel re-enters,
		// resetting its timers and showing the new enemy.
		if(m_startSearching) {
			if(!m_panelSearch.gameObject.activeSelf && m_receiveMatch) {
				m_startSearching = false;
				m_receiveMatch = false;
				EnterPanel();
			}
			// While the search panel is still showing, the matched enemy is passed to it every
			// frame, and its animation resumes if it had paused to wait for the reply.
			if(m_panelSearch.gameObject.activeSelf && m_receiveMatch) {
				m_panelSearch.SetEnemyInfo(iPvPBattleTeamInfo.NickName, iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0]);
				if(!m_panelSearch.animation.enabled) {
					m_panelSearch.animation.enabled = true;
				}
			}
		}
	}
		
	void Update()
	{
		// EnterPanel only raises the flag; the layout is filled here, on the next frame.
		if(m_isEntered) {
			m_isEntered = false;
			setEntered();
		}
		
		if(m_3dcharacterCount > 0) {
			if(--m_3dcharacterCount == 0) {
				StartCoroutine(setCharacter3D());
			}
		}

		update_searching();
		updateTimer();
		
		update_spin_character();
	}
	
	void update_spin_character()
	{
		// A new press casts a ray through the 2D UI camera, first at the player slots and then at
		// the enemy slots, and grabs the Animator object of the first occupied slot it hits; the
		// method returns on that first hit even when there is no Animator.
		if(InputHelper.IsPress) {
			if(m_dragcharacter == null) {
				m_mouseposition = InputHelper.TouchPos;
				RaycastHit h;
				Ray ray = m_maingame.m_uicamera2d.ScreenPointToRay(InputHelper.TouchPos);
				for(int i = 0 ; i < 3 ; i++) {
					if(iLogin.Inst.ArrPvPChars[i].CharID > 0 &&
					   m_maingame.m_charParentVS[i] != null &&
					   m_playerColliderDrag[i].collider.Raycast(ray, out h, 100000)) {
						Animator m_anim = m_maingame.m_charParentVS[i].GetComponentInChildren<Animator>();
						if(null != m_anim) {
							m_dragcharacter = m_anim.gameObject;
						}
						return;
					}
				}

				for(int i = 0 ; i < 3 ; i++) {
					if(iPvPBattleTeamInfo.arrPvPBattleTeamInfo[i].CharID > 0 &&
					   m_maingame.m_charParentMatchVS[i] != null &&
					   m_enemyColliderDrag[i].collider.Raycast(ray, out h, 100000)) {
						Animator m_anim = m_maingame.m_charParentMatchVS[i].GetComponentInChildren<Animator>();
						if(null != m_anim) {
							m_dragcharacter = m_anim.gameObject;
						}
						return;
					}
				}
			} else {
				// While the press is held, horizontal movement since the last frame turns the
				// model about its local Y axis by one degree per pixel; for example, moving 12
				// pixels left gives mc.x = 12 and a 12-degree turn.
				Vector3 mc = m_mouseposition - InputHelper.TouchPos;
				if(mc.x != 0.0f) {
					m_dragcharacter.transform.localRotation = Quaternion.Euler(0, mc.x * 1f, 0) * m_dragcharacter.transform.localRotation;
				}
				m_mouseposition = InputHelper.TouchPos;
			}
		} else {
			// Releasing the press drops the grab, so the next press casts the ray again.
			m_dragcharacter = null;
		}
	}
	
	/// <summary>
	/// Puts the panel in the not-ready state: the start button shows, cancel and the ready marker
	/// are hidden, and the enemy shows as preparing.
	/// </summary>
	void setEntered()
	{
		iCharacterInfo[] arrchars = iLogin.Inst.ArrPvPChars;
		
		m_playerColliderDrag[0].enabled = false;
		m_playerColliderDrag[1].enabled = false;
		m_playerColliderDrag[2].enabled = false;
		m_BtnStartBattle.SetActive(true);
		m_BtnStartCancel.SetActive(!m_BtnStartBattle.activeSelf);
		
		m_objUserReady.SetActive(m_BtnStartCancel.activeSelf);
		m_strUserName.Text = iLogin.Inst.nickname;		
		// Team power is the sum of all three PvP characters' powers, read whatever their CharID.
		m_strUserPower.text = (arrchars[0].GetPower() + 
			                   arrchars[1].GetPower() + 
			                   arrchars[2].GetPower()).ToString();
		// The find-next price label shows 50.
		m_strNextEnemyPrice.text = Mathf.Abs(-50).ToString();
		// Names of 9 or more characters use font size 14; shorter names use 20.
		m_strUserName.FontSize = ((m_strUserName.Text.Length >= 9) ? 14 : 20);
		
		long gold = iPvPBattleTeamInfo.RewardGold;
		m_strRewardGold.text = gold.ToString("#,##0");
		
		//~ find the enemy 		
		m_enemyColliderDrag[0].enabled = false;
		m_enemyColliderDrag[1].enabled = false;
		m_enemyColliderDrag[2].enabled = false;
		m_objEnemyPreparing.SetActive(true);
		m_objEnemyWait.SetActive(!m_objEnemyPreparing.activeSelf);
		m_3dcharacterCount = 5;
		
		m_strEnemyName.Text = iPvPBattleTeamInfo.NickName;		
		m_strEnemyPower.text = iPvPBattleTeamInfo.TeamPower.ToString();
		m_strEnemyName.FontSize = ((m_strEnemyName.Text.Length >= 9) ? 14 : 20);
		
		m_texEnemyPortrait.mainTexture = Define.Instance.GetCharPortrait(iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].Grade,
			iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].strCharID, false);
		
		// The labels start at the countdown's whole seconds, which is 20 after EnterPanel.
		int sec = (int)m_timer_remainBattleStart;
		m_strEnemyPreparingRemainTime.text = sec.ToString();
		m_strRemainStartBattle.text = sec.ToString();
		m_timer_remainEnemyPreparing = UnityEngine.Random.Range(1.0f, 10.0f);	// 적을 찾고있는 시간 ~ 최초에는 랜덤값
	}
	
	/// <summary>
	/// Loads one model per occupied slot, the player team first and then the enemy team, yielding
	/// one frame after each load so the work is spread over frames; a slot with CharID 0 or less
	/// has its holder and info widget hidden.
	/// </summary>
	IEnumerator setCharacter3D()
	{
		for(int i = 0 ; i < 3;i++)
		{
			m_maingame.m_charParentVS[i].SetActive(0 < iLogin.Inst.ArrPvPChars[i].CharID);
			m_playerCharInfo[i].gameObject.SetActive(0 < iLogin.Inst.ArrPvPChars[i].CharID);
			if(0 < iLogin.Inst.ArrPvPChars[i].CharID) {
				m_playerCharInfo[i].set_charinfo(iLogin.Inst.ArrPvPChars[i]);
				m_maingame.load_character(iLogin.Inst.ArrPvPChars[i],m_maingame.m_charParentVS[i].transform,
					LayerMask.NameToLayer("GUI3DBack"),true,false);
				Animator anim = m_maingame.m_charParentVS[i].GetComponentInChildren<Animator>();
				m_maingame.apply_characterAnim(anim, false);
				yield return null;
			}
		}

		for(int i = 0 ; i < 3;i++)
		{
			m_maingame.m_charParentMatchVS[i].SetActive(0 < iPvPBattleTeamInfo.arrPvPBattleTeamInfo[i].CharID);
			m_enemyCharInfo[i].gameObject.SetActive(0 < iPvPBattleTeamInfo.arrPvPBattleTeamInfo[i].CharID);
			if(0 < iPvPBattleTeamInfo.arrPvPBattleTeamInfo[i].CharID)
			{
				m_enemyCharInfo[i].set_charinfo(iPvPBattleTeamInfo.arrPvPBattleTeamInfo[i]);
				m_maingame.load_character(iPvPBattleTeamInfo.arrPvPBattleTeamInfo[i],m_maingame.m_charParentMatchVS[i].transform,
					LayerMask.NameToLayer("GUI3DBack"),false,false);
				Animator anim = m_maingame.m_charParentMatchVS[i].GetComponentInChildren<Animator>();
				m_maingame.apply_characterAnim(anim, false);
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Shows network loading, sets the game type to PvP and sends the start request, whose reply
	/// arrives in StartGameForPvPBattleCallback.
	/// </summary>
	private void begin_battle()
	{
		//~ 새로운 배틀에 들어간다. packet를 보내자
		StartNetworkLoading();
		m_timer_beginBattle = 2.0f;	// 2초뒤에 배틀 시작
		
		StartGameInfo.GameType = EGAME_TYPE.eGameType_PvPBattle;
		WebCommunityClient.Instance.EventDelegate.OnStartGameForPvPBattle = StartGameForPvPBattleCallback;
		NoneRequest req = new NoneRequest();
		WebCommunityClient.Instance.Command.StartGameForPvPBattle(req);
	}
	
	/// <summary>
	/// Ends the match attempt: hides loading, shows msg if one is given, zeroes both battle timers
	/// so nothing starts on its own, closes the search panel, clears the flags and puts the enemy
	/// back to preparing.
	/// </summary>
	void StopMatchingNetwork(string msg)
	{
		StopNetworkLoading();
		if(null != msg) {
			OpenMessageBox(msg);
		}
		
		m_timer_remainBattleStart = 0.0f;
		m_timer_beginBattle = 0.0f;
		
		if(m_panelSearch != null)
		{
			m_panelSearch.gameObject.SetActive(false);
		}
		m_startSearching = false;
		m_receivePacket = false;
		m_receiveMatch = false;

		m_objEnemyPreparing.SetActive(true);
		m_objEnemyWait.SetActive(!m_objEnemyPreparing.activeSelf);
	}

	/// <summary>
	/// Does nothing while a start request is pending; otherwise it switches to ready, and
	/// updateTimer turns that into begin_battle once the enemy is waiting.
	/// </summary>
	private void startVSBattle()
	{
		if(m_timer_beginBattle > 0.0f) {
			return;
		}
		m_maingame.playAudioClip("IN_035.ogg");
		
		m_BtnStartBattle.SetActive(false);
		m_BtnStartCancel.SetActive(!m_BtnStartBattle.activeSelf);
		m_objUserReady.SetActive(m_BtnStartCancel.activeSelf);
		m_maingame.playAudioClip("UI_Stamp.ogg");
	}

	// notify of matchingPvPBattle packet receive function
	public void MatchingPvPBattleCallback(CMatchingPvPBattleNotify notify)
	{
		bool result = m_maingame.MatchingPvPBattleCallback(ref notify);
		if(result) {
			m_panelSearch.SendMessage("ReceivedPacket");
			m_receiveMatch = true;
		} else {
			StopMatchingNetwork(null);
		}
	}

	void StartGameForPvPBattleCallback(CStartGameForPvPBattleNotify notify)
	{
		// The friend character is cleared for every reply, whether it succeeds or fails.
		StartGameInfo.FriendChar.CharID = 0;
		bool result = notify.Result;
		int errorCode = notify.ErrorCode;
		
		if(result){
			GameMain._ClearLastActNo = 0;
			GameMain._ClearLastStageNo = 0;
			
			StartGameInfo.GameToken = notify.i32GameToken;
			iLogin.Inst.PvPBattleCnt = notify.u8RemainPvPBattleCnt;
			GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);				
			GameMain.UpdatePvPJoinCharacterInfo(ref notify.listTeamInfo);
			
			// Only from here can the pending begin-battle timer load the scene.
			m_receivePacket = true;
		}else{
			// Code 60 and codes 58 and 59 get their own localized messages, and any other code
			// uses the generic error text; every failure stops the match.
			if(errorCode == 60) {
				StopMatchingNetwork (Localization.instance.Get ("CannotPvPMatchEnemy"));
			} else if(errorCode == 58 || errorCode == 59) {
				StopMatchingNetwork (Localization.instance.Get ("CannotPvPMatchEnemy2"));
			} else {
				StopMatchingNetwork(UIPopupPanel.GetErrorMsg(errorCode));
			}
		}
	}


	public override void ReponseMessageBox(int clickType)
	{
		// Only a type-1 click on a message box with attribute 100 acts; it zeroes the begin-battle
		// timer first because onClickClose ignores clicks while that timer is set.
		if (clickType != 1) {
			return;
		}

		if (UIPanelMessageBox.m_attribute == 100) {
			m_timer_beginBattle = 0.0f;
			onClickClose(m_BtnClose);
		}
	}

	public override void EnterPanel ()
	{
		// Resets every flag and timer for a new match; setEntered builds the UI on the next frame
		// and gives the preparing timer, zeroed here, a new value.
		m_popuppanelEntered = true;
		m_isEntered = true;
		m_receivePacket = false;
		m_startSearching = false;
		m_receiveMatch = false;
		
		m_timer_beginBattle = 0;
		m_timer_remainBattleStart = 20.0f;
		
		m_timer_remainEnemyPreparing = 0;			// 적을 찾음, 전투에 대한 준비시간
	}

	public override void ExitPanel ()
	{
		m_popuppanelEntered = false;
	}
    /// <summary>
    /// Ignored while a start request is pending; otherwise it triggers the button's own animation
    /// handler.
    /// </summary>
    void onClickClose(GameObject go)
	{
		if(m_timer_beginBattle > 0) {
			return;
		}
		m_maingame.playAudioClip("UI_Cancel.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
    }
    /// <summary>
    /// Opens the search panel and sends a non-revenge match request, whose reply arrives in
    /// MatchingPvPBattleCallback; it does nothing in test mode or while a start request is pending.
    /// </summary>
    void onClickFindNextEnemy(GameObject go)
	{
		if(Define.Instance.isTestMode) {
			return;
		}
		if(m_timer_beginBattle > 0) {
			return;
		}
		m_maingame.playAudioClip("UI_Button.ogg");
		m_maingame.m_panelMain.CreatePanelVSSearch();
		m_panelSearch = m_maingame.m_panelMain.GetPanelVSSearch();
		m_panelSearch.gameObject.SetActive(true);
		m_panelSearch.SetUserInfo(iLogin.Inst.nickname, iLogin.Inst.ArrPvPChars[0], iLogin.Inst.UserLevel);
		m_startSearching = true;

		// matchingPvPBattle2 packet send
		WebCommunityClient.Instance.EventDelegate.OnMatchingPvPBattle = MatchingPvPBattleCallback;
		CMatchingPvPBattleRequest req = new CMatchingPvPBattleRequest();
		req.bIsRevenge = false;
		req.i64RecordIdx = 0;
		WebCommunityClient.Instance.Command.MatchingPvPBattle(req);
		
		m_maingame.adjustment_character3d(0);
    }
    
    void onClickStartVSBattle(GameObject go)
	{
		startVSBattle();
	}
    
    /// <summary>
    /// Returns to the not-ready state; it is ignored while a start request is pending, so a battle
    /// already requested cannot be cancelled here.
    /// </summary>
    void onClickVSBattleCancel(GameObject go)
	{
		if(m_timer_beginBattle > 0) {
			return;
		}
		m_maingame.playAudioClip("UI_Button.ogg");
		m_BtnStartBattle.SetActive(true);
		m_BtnStartCancel.SetActive(!m_BtnStartBattle.activeSelf);
		m_objUserReady.SetActive(m_BtnStartCancel.activeSelf);
    }
}
