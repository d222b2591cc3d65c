/// <summary>
/// Runs the pre-battle team screen. It shows the three party slots as info cards and as 3D models
/// you can spin, the stage's stamina cost, a scrolling list of helper friends and the
/// purchase-event buttons, and then starts a battle through server requests. Awake wires the click
/// handlers and scroll-view delegates, and OnEnable resets the per-show state. EnterPanel raises a
/// flag that the next Update consumes to run SetEntered, which fills the screen and arms a
/// five-frame countdown before setCharacter3D loads the models. Starting a game either sends a
/// take-friend request, whose callback then sends the start-game request, or sends the start-game
/// request directly.
/// </summary>
public class UIPanelMainTeam : UIPopupPanel
{
	/// <summary>
	/// Cap on the helper list that InstantiateContentsTakeFriend trims toward. Only friends still
	/// cooling down are removed to reach it.
	/// </summary>
	const int MaxSupport = 50;
	/// <summary>
	/// One card per party slot, indexed like ArrJoinChars 0..2. setCharacter3D shows a card only
	/// when that slot's CharID is above zero.
	/// </summary>
	public UICharacterInfo[] m_CharInfo;
	public UnityEngine.GameObject m_BtnDic;
	public UnityEngine.GameObject m_BtnStart;
	public UnityEngine.GameObject m_BtnTeam;
	public UnityEngine.GameObject m_BtnClose;
	public UnityEngine.GameObject m_BtnBottomMenuLevelUp;
	public UnityEngine.GameObject m_BtnBottomMenuEnchant;
	public UnityEngine.GameObject m_BtnBottomMenuEquipment;
	public UnityEngine.GameObject m_BtnBottomMenuShop;
	public UnityEngine.GameObject m_BtnGoFriend;
	public UISprite m_spriteLevelupNotify;
	public UISprite m_EquipNotify;
	/// <summary>
	/// Per-slot level-up balloons. SetEntered decides which one may show, and DidEndedAppearAnim
	/// makes it visible.
	/// </summary>
	public UnityEngine.GameObject[] m_objLvUPBalloon;
	public UILabel[] m_strLvUPBalloon;
	/// <summary>
	/// Awake registers indices 0..2 of this array and of m_BtnMixUp, so each needs at least three
	/// entries.
	/// </summary>
	public UnityEngine.GameObject[] m_BtnSkillUP;
	public UnityEngine.GameObject[] m_BtnMixUp;
	public UILabel m_strRequiedHeart;
	public UIPanelMainStageContents m_stageContents;
	public UnityEngine.GameObject m_objNotiCharacter;
	public UnityEngine.GameObject m_objNotiEquip;
	public UICustomScrollView m_scrollView;
	public UnityEngine.GameObject m_childContents;
	public UISlider m_sliderBonusTime;
	public UnityEngine.GameObject m_BtnBonusTime;
	public UnityEngine.GameObject m_objStressTapa;
	public UnityEngine.GameObject m_BtnStartPack;
	public WebViewObject m_WebViewPrefab;
	public UnityEngine.GameObject m_BtnWebEventNotic;
	public UnityEngine.GameObject m_monthProduct;
	/// <summary>
	/// Index 0 is shown when no monthly product has been purchased, and index 1 when one has, as
	/// set in SetPurchaseProductEvent.
	/// </summary>
	public UnityEngine.GameObject[] m_monthProductEnable;
	public UILabel m_strMonthProductRemainTime;
	public UILabel m_strMonthProductRemainTime2;
	public UnityEngine.GameObject m_monthTimesLimit;
	public UILabel m_strMonthTimesLimit;
	public UILabel m_strTeamPower;

	/// <summary>
	/// Runs once per instance, so each handler below is registered a single time however often the
	/// panel is shown. m_dragDummy is read here, before Start makes the dummies transparent.
	/// </summary>
	void Awake()
	{
		OnAwake();

		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnStart, onClickGameStart);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnTeam, onClickCharAdmin);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnDic, onClickGoDic);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnSkillUP[0], onClickSkillUP);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnSkillUP[1], onClickSkillUP);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnSkillUP[2], onClickSkillUP);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnMixUp[0], onClickMixUp);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnMixUp[1], onClickMixUp);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnMixUp[2], onClickMixUp);
		MuhanDefine.Define.Instance.AddClickEventListener(m_dragDummy[0].gameObject, onClickDragChar);
		MuhanDefine.Define.Instance.AddClickEventListener(m_dragDummy[1].gameObject, onClickDragChar);
		MuhanDefine.Define.Instance.AddClickEventListener(m_dragDummy[2].gameObject, onClickDragChar);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnBottomMenuLevelUp, onClickBottomMenuLevelUp);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnBottomMenuEnchant, onClickBottmoMenuEnchant);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnBottomMenuEquipment, onClickBottomMenuEquipment);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnBottomMenuShop, onClickBottmoMenuShop);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnGoFriend, onClickGoFriend);
		MuhanDefine.Define.Instance.AddClickEventListener(m_objStressTapa, onClickBreakDownStress);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnWebEventNotic, onClickWebEventNotic);
		MuhanDefine.Define.Instance.AddClickEventListener(m_monthProduct, onClickMonthPurchaseEvent);
		MuhanDefine.Define.Instance.AddClickEventListener(m_monthTimesLimit, onClickMonthTimesLimit);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnStartPack, onClickStartPack);

		// Of these scroll-view delegates, only cellForRowAtIndexPath fills rows; the others return
		// empty or do nothing.
		m_scrollView.getProfileImage += getProfileImageURL;
		m_scrollView.cellForRowAtIndexPath += cellForRowAtIndexPath;
		m_scrollView.removeCellContents += remove_contents;
		m_scrollView.requestNextInformation += requestNextInformation;
		m_scrollView.requestPrevInformation += requestPrevInformation;
	}

	/// <summary>
	/// Runs on every show. It hides all three model parents and balloons so that models from an
	/// earlier visit stay hidden until setCharacter3D reactivates the filled slots.
	/// </summary>
	void OnEnable() {
		m_isBeginGame = false;
		for (int i = 0; i < 3; i++) {
			m_maingame.m_charParentMainTeam3D[i].SetActive(false);
			m_objLvUPBalloon[i].SetActive(false);
		}
		m_maingame.m_panelTop.EnableNickName(false);

		// The button is clickable only when isClearStage(1010, 10) returns above zero and
		// StressPoint is at least 10000. Both conditions must hold.
		MuhanDefine.Define.Instance.SetButtonEnable(m_objStressTapa,
													MuhanDefine.iLogin.Inst.isClearStage(1010, 10) > 0 && 
													(MuhanDefine.iLogin.Inst.StressPoint >= 10000));

		// Float division gives the fill fraction. For example, 2500 points gives 0.25. Integer
		// division would give 0 for anything under 10000.
		m_sliderBonusTime.sliderValue = MuhanDefine.iLogin.Inst.StressPoint / 10000f;

		// The animation plays on the same points threshold that enables the button.
		if(MuhanDefine.iLogin.Inst.StressPoint >= 10000)		m_objStressTapa.transform.animation.Play();
		else		m_objStressTapa.transform.animation.Stop();
	}

	bool isCanSkillLevelUP(int charIdx, int skillIdx)
	{
		if(MuhanDefine.Define.Instance.isTestMode)		return true;
		return false;
	}

	/// <summary>
	/// In test mode this always returns true. Otherwise the nested ifs act as one AND: the level is
	/// at or above the grade's maximum, ReinforceLvl is at least 5 and Grade is below 6. A grade-5
	/// character at max level with reinforce 5 gives true; the same character at grade 6 gives
	/// false.
	/// </summary>
	bool isEnableMixUp(int iCharIndex)
	{
		if(MuhanDefine.Define.Instance.isTestMode)	return true;

		MuhanDefine.iCharacterInfo ichr = MuhanDefine.iLogin.Inst.ArrJoinChars[iCharIndex];
		if (ichr.Lev >= SytaLin.CGameConfig.GetMaxCharLvl((byte)ichr.Grade))
		if (ichr.ReinforceLvl >= 5)
		if (ichr.Grade < 6)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Raising m_isEntered defers the screen refresh to the next Update, which clears the flag and
	/// calls SetEntered exactly once.
	/// </summary>
	override public void EnterPanel() {
		m_popuppanelEntered = true;
		m_isEntered = true;
	}
	/// <summary>
	/// Clears only the popup flag. m_isEntered is consumed by Update, not here.
	/// </summary>
	override public void ExitPanel() {
		m_popuppanelEntered = false;
	}
	/// <summary>
	/// The balloon flags chosen in SetEntered are applied only when CheckDidEndedAppearAnim returns
	/// 0. The sound plays once if any balloon is visible.
	/// </summary>
	override public void DidEndedAppearAnim()
	{
		int result = m_maingame.CheckDidEndedAppearAnim(true);
		if (result == 0)
		{
			for (int i = 0; i < 3; i++)
			{
				m_objLvUPBalloon[i].SetActive(m_isBalloonShow[i]);
				// Random.Range with int arguments excludes the upper bound, so the key ends in 0,
				// 1 or 2.
				m_strLvUPBalloon[i].text = Localization.instance.Get("LvUPBalloon" + UnityEngine.Random.Range(0, 3));
			}

			if(m_isBalloonShow[0] || m_isBalloonShow[1] || m_isBalloonShow[2])		m_maingame.playAudioClip("UI_PopUp_Small.ogg");
		}
	}

	/// <summary>
	/// Written by SetEntered and read by DidEndedAppearAnim. The bSet guard in SetEntered lets at
	/// most one slot set true during a call.
	/// </summary>
	bool[] m_isBalloonShow = new bool[3];
	/// <summary>
	/// The drag dummies stay transparent and serve only as hit areas for taps and the spin raycast.
	/// </summary>
	void Start()
	{
		foreach(UISprite sprite in m_dragDummy)		sprite.alpha = 0;
	}

	/// <summary>
	/// Baseline for the spin drag, moved to the current touch every frame while a model is being
	/// rotated.
	/// </summary>
	UnityEngine.Vector3 m_mouseposition = UnityEngine.Vector3.zero;
	/// <summary>
	/// Press-start and latest held positions. onClickDragChar compares them to tell a tap from a
	/// drag.
	/// </summary>
	UnityEngine.Vector3 m_toucnbegin = UnityEngine.Vector3.zero, m_touchpos = UnityEngine.Vector3.zero;
	/// <summary>
	/// The Animator object under rotation. It is null when no model is held.
	/// </summary>
	UnityEngine.GameObject m_dragcharacter;
	public UISprite[] m_dragDummy;

	// Update is called once per frame
	void Update()
	{
		// Spin input is handled every frame, before the entry refresh and the model countdown.
		update_spin_character();

		if(m_isEntered)
		{
			m_isEntered = false;
			SetEntered();
		}

		// SetEntered sets the counter to 5 and this same Update lowers it to 4. The coroutine
		// starts on the fifth Update, counting that one. After that the counter rests at 0, so the
		// coroutine starts once per entry.
		if(m_3dcharacterCount > 0)
		{
			if(--m_3dcharacterCount == 0)	StartCoroutine(setCharacter3D());
		}
	}

	/// <summary>
	/// For each slot, the card and the model parent are shown only when CharID is above zero. A
	/// filled slot gets its model loaded on the GUI3DBack layer with its animation applied, then
	/// the coroutine yields one frame, which spreads the loads across frames. Empty slots cost no
	/// frame.
	/// </summary>
	System.Collections.IEnumerator setCharacter3D()
	{
		UnityEngine.GameObject[] charParent = m_maingame.m_charParentMainTeam3D;
		for(int i = 0; i < 3; ++i)
		{
			m_CharInfo[i].gameObject.SetActive(MuhanDefine.iLogin.Inst.ArrJoinChars[i].CharID > 0);

			m_maingame.m_charParentMainTeam3D[i].SetActive(MuhanDefine.iLogin.Inst.ArrJoinChars[i].CharID > 0);
			if(MuhanDefine.iLogin.Inst.ArrJoinChars[i].CharID > 0)
			{
				m_CharInfo[i].set_charinfo(MuhanDefine.iLogin.Inst.ArrJoinChars[i]);
				m_CharInfo[i].SetPartyType(0);
				m_maingame.load_character(MuhanDefine.iLogin.Inst.ArrJoinChars[i], charParent[i].transform, UnityEngine.LayerMask.NameToLayer("GUI3DBack"), true);
				m_maingame.apply_characterAnim(charParent[i].GetComponentInChildren<UnityEngine.Animator>(), false);
				yield return null;
			}
		}
	}

	/// <summary>
	/// The merged helper list, free of duplicate PIDs. Scroll rows map to it by index through
	/// cellForRowAtIndexPath.
	/// </summary>
	System.Collections.Generic.List<MuhanDefine.iFriend> m_helpfriends = new System.Collections.Generic.List<MuhanDefine.iFriend>();

	/// <summary>
	/// A friend counts as available only when the remaining refresh time is exactly zero.
	/// </summary>
	bool isTakeFriend(long pid)
	{
		int time = MuhanDefine.iLogin.Inst.FindRemainRefreshTime(pid);
		return time == 0 ? true : false;
	}

	/// <summary>
	/// Linear scan by PID, used to keep the first occurrence when the two friend arrays are merged.
	/// </summary>
	bool findChars(long pid)
	{
		foreach(MuhanDefine.iFriend finfo in m_helpfriends)
		{
			if(finfo.i64PID == pid)		return true;
		}
		return false;
	}

	/// <summary>
	/// Cooling-down friends are pushed after the other entry. Available ones are ordered by level,
	/// then grade, then CharID, each highest first, and ties go to the larger ElapseLastLoginSec.
	/// For example, two available friends at levels 30 and 25 sort as 30, then 25.
	/// </summary>
	void sortHelpChars()
	{
		m_helpfriends.Sort((MuhanDefine.iFriend x, MuhanDefine.iFriend y) => {
			if(!isTakeFriend(x.i64PID))		return 1;
			if(!isTakeFriend(y.i64PID))		return -1;

			if(x.CharLvl < y.CharLvl)		return 1;
			if(x.CharLvl > y.CharLvl)		return -1;

			if(x.CharGrade < y.CharGrade)	return 1;
			if(x.CharGrade > y.CharGrade)	return -1;

			if(x.CharID < y.CharID)			return 1;
			if(x.CharID > y.CharID)			return -1;

			if(x.ElapseLastLoginSec < y.ElapseLastLoginSec)	return 1;
			if(x.ElapseLastLoginSec > y.ElapseLastLoginSec)	return -1;
			
			return 0;
		});
	}

	/// <summary>
	/// Rebuilds the helper rows on every entry: merge the friend arrays without repeating a PID,
	/// trim, sort, toggle the container, then size the scroll view to the final count.
	/// </summary>
	void InstantiateContentsTakeFriend()
	{
		// Cleared first so that repeated entries don't stack earlier results.
		m_helpfriends.Clear();
		foreach(MuhanDefine.iFriend finfo in MuhanDefine.iLogin.Inst.ArrKakaoFriends)
		{
			if(findChars(finfo.i64PID) == false)		m_helpfriends.Add(finfo);
		}
		foreach(MuhanDefine.iFriend finfo in MuhanDefine.iLogin.Inst.ArrGameFriends)
		{
			if(findChars(finfo.i64PID) == false)		m_helpfriends.Add(finfo);
		}

		// Example: 60 merged friends with 15 cooling down. The first 10 cooling-down entries met
		// in list order are removed, leaving 50 that include 5 cooling down.
		if(m_helpfriends.Count > MaxSupport)
		{
			// Walks forward and steps the index back after each removal so the element shifted
			// into slot i is not skipped. Only friends still cooling down are dropped, and
			// removal stops as soon as the list is down to MaxSupport (50), so friends whose
			// refresh time is zero are kept even if that leaves more than 50.
			for(int i = 0; i < m_helpfriends.Count; ++i)
			{
				if(!isTakeFriend(m_helpfriends[i].i64PID))
				{
					m_helpfriends.RemoveAt(i--);
					if(m_helpfriends.Count <= MaxSupport)	break;
				}
			}
		}

		sortHelpChars();

		// The container is hidden when no helper is left.
		m_childContents.SetActive(m_helpfriends.Count > 0);

		MuhanDefine.iLogin.Inst.update_allRefreshFriendtimeInfo();

		// The scroll view is sized to the sorted list, so row indices match m_helpfriends.
		m_scrollView.initialize(m_helpfriends.Count);
	}


	/// <summary>
	/// Set on a successful start-game callback, cleared by OnEnable and read through isBeginGame.
	/// </summary>
	bool m_isBeginGame;
	GameMain m_maingame;
	/// <summary>
	/// Refreshes everything for the current selection: per-slot buttons and particles, the balloon
	/// choice, notification icons, stage contents, stamina cost, helpers, purchase events and team
	/// power.
	/// </summary>
	void SetEntered() {
		// Arms the deferred model load that Update counts down.
		m_3dcharacterCount = 5;

		bool bSet = false;
		for (int i = 0; i < 3; i++)
		{
			// Empty slots are skipped, so their buttons, particles and balloon flags are not
			// touched in this pass.
			if(MuhanDefine.iLogin.Inst.ArrJoinChars[i].CharID <= 0) continue;

			bool bSkill = false;
			bool bMix = false;
			bMix = isEnableMixUp(i);
			m_BtnSkillUP[i].SetActive(bSkill);
			// The particles read activeSelf right after SetActive, so each effect mirrors its
			// button. The mix button shows only while the skill button is hidden.
			m_maingame.m_particleSkillMainTeam3D[i].SetActive(m_BtnSkillUP[i].activeSelf);
			m_BtnMixUp[i].SetActive(!m_BtnSkillUP[i].activeSelf && bMix);
			m_maingame.m_particleMixMainTeam3D[i].SetActive(m_BtnMixUp[i].activeSelf);

			bool bShow = false;

			// Only the first slot that passes its roll gets a balloon. Range(0, 100) yields 0..99,
			// so levels 1–5 show with 31%, levels 6–9 with 11% and levels 11–19 with 4%. Levels 10
			// and 20 or above never show.
			if(!bSet)
			{
				int clvl = MuhanDefine.iLogin.Inst.ArrJoinChars[i].Lev;
				if(clvl >= 1 && clvl <= 5 && UnityEngine.Random.Range(0, 100) <= 30)		{bShow = true; bSet = true;}
				else if(clvl >= 6 && clvl < 10 && UnityEngine.Random.Range(0, 100) <= 10)	{bShow = true; bSet = true;}
				else if(clvl >= 11 && clvl < 20 && UnityEngine.Random.Range(0, 100) <= 3)	{bShow = true; bSet = true;}
			}

			m_isBalloonShow[i] = bShow;

			// These icons depend only on the static GameMain counts, not on the slot.
			m_objNotiCharacter.SetActive(GameMain._EnableNotifyCharacter.Count > 0);
			m_objNotiEquip.SetActive(GameMain._EnableNotifyEquip.Count > 0);
		}
		m_spriteLevelupNotify.gameObject.SetActive(GameMain._EnableNotifyCharacter.Count > 0);

		// Story mode passes the selected stage minus one.
		if(UIPanelMainStage._EnterMode == SytaLin.EGAME_TYPE.eGameType_StoryMode)
		{
			m_stageContents.initializeContents(GameMain.m_selectstage - 1);
		}
		else if(UIPanelMainStage._EnterMode == SytaLin.EGAME_TYPE.eGameType_SpecialMode)
		{
			// Counts the stages of the selected act that come before the selected stage in
			// GetSpecialStage order. For example, act stages 5, 7 and 9 with 9 selected give
			// stager 2, and 3 is passed. If the stage is not found, the count of all the act's
			// stages plus one is passed.
			int si = 0, stager = 0;
			for (; si < StaticData.Instance.GetSpecialStage.Count; ++si)
			{
				MuhanDefine.iStageData iData = StaticData.Instance.GetSpecialStage[si];
				if (iData.ActID == GameMain.m_selectAct)
				{
					if (iData.StageID == GameMain.m_selectstage)	break;
					++stager;
				}
			}

			m_stageContents.initializeContentsSpecial(GameMain.m_selectstage, stager + 1);
		}
		
		int m_requireh = 0;
		// The special lookup is used when the act screen's mode is special or the act ID is above
		// 2000. Both paths use m_stageContents.m_idnr as the stage.
		if(UIPanelMainAct._SelectMode == SytaLin.EGAME_TYPE.eGameType_SpecialMode || GameMain.m_selectAct > 2000)
		{
			// A fresh struct is filled by reference, so only DecStaminaCnt from this lookup is
			// used.
			MuhanDefine.iStageData iDataS = new MuhanDefine.iStageData();
			StaticData.Instance.get_specialStageInfo(GameMain.m_selectAct, m_stageContents.m_idnr, ref iDataS);
			m_requireh = iDataS.DecStaminaCnt;
		}
		else
		{
			m_requireh = StaticData.Instance.get_stageinfo(GameMain.m_selectAct, m_stageContents.m_idnr).DecStaminaCnt;
		}
		m_strRequiedHeart.text = m_requireh.ToString();	
		
		InstantiateContentsTakeFriend();

		//Purchased events.
		SetPurchaseProductEvent();

		m_strTeamPower.text = MuhanDefine.iLogin.Inst.GetTeamPower(0).ToString();
	}

	/// <summary>
	/// Frames left before setCharacter3D starts. Zero means no load is pending.
	/// </summary>
	int m_3dcharacterCount = 0;

	/// <summary>
	/// Touch-driven model spin. A new press records its start position. While the touch is held,
	/// the code first raycasts the UI camera ray against the drag dummies to pick a model, then
	/// rotates it each frame. Release drops the model.
	/// </summary>
	void update_spin_character()
	{
		if(InputHelper.IsPressed)
		{
			m_toucnbegin = InputHelper.TouchPos;
		}
		else if(InputHelper.IsPress)
		{
			m_touchpos = InputHelper.TouchPos;

			// Picking is retried every held frame until a dummy is hit, so a drag that starts off
			// a model can still pick one later.
			if(m_dragcharacter == null)
			{
				UnityEngine.GameObject[] charParent = m_maingame.m_charParentMainTeam3D;
				m_mouseposition = InputHelper.TouchPos;

				UnityEngine.RaycastHit hit;
				UnityEngine.Ray ray = m_maingame.m_uicamera2d.ScreenPointToRay(InputHelper.TouchPos);
				for(int i = 0; i < 3; ++i)
				{
					if(charParent[i] != null && m_dragDummy[i].collider.Raycast(ray, out hit, 100000.0f))
					{
						UnityEngine.Animator objAnimator = charParent[i].GetComponentInChildren<UnityEngine.Animator>();
						if(null != objAnimator)		m_dragcharacter = objAnimator.gameObject;
						// The loop stops at the first dummy hit even if that slot has no Animator.
						break;
					}
				}
			}
			else
			{
				// Horizontal pixels map one-to-one to degrees about Y. Moving from x=300 to x=280
				// gives 20, which turns the model 20 degrees. Moving right turns it the other way.
				UnityEngine.Vector3 screenpos = m_mouseposition - InputHelper.TouchPos;
				if(screenpos.x != 0)
				{
					m_dragcharacter.transform.localRotation =
						UnityEngine.Quaternion.Euler(0.0f, screenpos.x * 1.0f, 0.0f) * m_dragcharacter.transform.localRotation;
				}
				// The baseline resets each frame, so the rotation adds up only the delta since the
				// previous frame.
				m_mouseposition = InputHelper.TouchPos;
			}
		}
		else
		{
			m_dragcharacter = null;
		}
	}

	/// <summary>
	/// For act IDs 2000–2999 (integer division, so 2003/1000 is 2), play needs a positive daily
	/// special count, and that check comes before stamina. When stamina is below _DeductStaminaNum,
	/// a voice clip plays and the "100Heart" anim scene starts instead of the battle.
	/// </summary>
	bool checkBattleEnable()
	{
		if	(GameMain.m_selectAct / 1000 == 2 && MuhanDefine.iLogin.Inst.DailySpecialStagePlayCount <= 0)
		{
			OpenMessageBox(Localization.instance.Get("eErrorCode_Failed_NotEnoughDailySpecailStageCnt"));
			return false;
		}

		if (MuhanDefine.iLogin.Inst.Stamina >= GameMain._DeductStaminaNum) return true;

		MuhanDefine.Define.Instance.PlayAudioClipAssetBundle("UI_Voice_HeartPlease.ogg");

		UIPanelAnimScene scene = m_maingame.find_UIPanelAnimScene("100Heart");
		scene.onBeginEvent();
		return false;
	}

	/// <summary>
	/// When the box with attribute 20 is confirmed with clickType 1 and the checks pass, the start
	/// button's onClick is fired again. DontRequireReceiver keeps a missing handler from raising an
	/// error.
	/// </summary>
	override public void ReponseMessageBox(int clickType)
	{
		if (clickType == 1 &&
		UIPanelMessageBox.m_attribute == 20 &&
		checkBattleEnable())
		{
			m_BtnStart.SendMessage("onClick", m_BtnStart, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}

	void RefreshStageInfo()
	{
	}

	public bool isBeginGame()
	{
		return m_isBeginGame;
	}

	/// <summary>
	/// Only rows that can help are touched. The row whose PID matches shows Select and every other
	/// row shows UnSelect. GetComponentsInChildren without arguments skips inactive rows.
	/// </summary>
	public void SetSelectTakeFriend(long selectUID)
	{
		UIPanelSupportContents[] contents = m_scrollView.m_scrollGrid.GetComponentsInChildren<UIPanelSupportContents>();
		foreach(UIPanelSupportContents content in contents)
		{
			if(content.isCanHelp())
			{
				content.m_BtnSelect.SetActive(content.getPID() == selectUID);
				content.m_BtnUnSelect.SetActive(!content.m_BtnSelect.activeSelf);
			}
		}
	}

	/// <summary>
	/// Puts every helpable row back to the unselected look. The activeSelf checks avoid redundant
	/// SetActive calls.
	/// </summary>
	public void SetUnSelectTakeFriend()
	{
		UIPanelSupportContents[] contents = m_scrollView.m_scrollGrid.GetComponentsInChildren<UIPanelSupportContents>();
		foreach(UIPanelSupportContents content in contents)
		{
			if(content.isCanHelp())
			{
				if(content.m_BtnSelect.activeSelf)		content.m_BtnSelect.SetActive(false);
				if(!content.m_BtnUnSelect.activeSelf)	content.m_BtnUnSelect.SetActive(true);
			}
		}
	}

	/// <summary>
	/// A null cell or an index past the helper list leaves the cell as it is. The cast throws if
	/// the cell is not a UIPanelSupportContents.
	/// </summary>
	private void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
	{
		if(content.m_cell == null)	return;

		if(indexPath < m_helpfriends.Count)
		{
			UIPanelSupportContents item = (UIPanelSupportContents)content.m_cell;
			item.initialize(m_helpfriends[indexPath]);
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
	{}

	private void requestPrevInformation(UICustomScrollView scrollView)
	{}


	/////////////////////////////////////////////////////////////////////
	// CALLBACK
	/////////////////////////////////////////////////////////////////////
	private void StartGameForStoryModeCallback(SytaLin.CStartGameForStoryModeNotify notify)
	{
		if(notify.Result)
		{
			m_isBeginGame = true;
			GameMain.StartGameForStoryModeCallback(notify.Result, ref notify);
			m_maingame.LoadIngameScene(false);
		}
		else
		{
			OpenMessageBox(GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK);
		}
		StopNetworkLoading();
	}

	/// <summary>
	/// Mirrors the story-mode callback for special mode.
	/// </summary>
	private void StartGameForSpecialModeCallback(SytaLin.CStartGameForSpecialModeNotify notify)
	{
		if(notify.Result)
		{
			m_isBeginGame = true;
			GameMain.StartGameForSpecialModeCallback(notify.Result, ref notify);
			m_maingame.LoadIngameScene(false);
		}
		else
		{
			OpenMessageBox(GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK);
		}
		StopNetworkLoading();
	}

	/// <summary>
	/// Stops the loading overlay before either loading the scene or showing the error.
	/// </summary>
	private void SetStartGame(bool isSuccess, int errorCode)
	{
		StopNetworkLoading();
		if(isSuccess)			m_maingame.LoadIngameScene(false);
		else					OpenMessageBox(UIPopupPanel.GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK);
	}

	/// <summary>
	/// Kind 1 requests the selected helper. Any other value starts the game according to
	/// _EnterMode. Each callback is assigned with "=" before its command is sent, replacing any
	/// earlier handler.
	/// </summary>
	void SendProtocalPacket(int kind = 0)
	{
		StartNetworkLoading();
		if(kind == 1)
		{
			WebClient.Instance.EventDelegate.OnTakeFriend = TakeFriendCallback;
			SytaLin.CTakeFriendRequest msg = new SytaLin.CTakeFriendRequest();
			msg.i64FriendPID = UIPanelSupportContents._SelectedHelper.i64PID;
			WebClient.Instance.Command.TakeFriend(msg);
		}
		else
		{
			if(UIPanelMainStage._EnterMode == SytaLin.EGAME_TYPE.eGameType_StoryMode)
			{
				// The game type is recorded in StartGameInfo before the request goes out.
				MuhanDefine.StartGameInfo.GameType = SytaLin.EGAME_TYPE.eGameType_StoryMode;
				WebClient.Instance.EventDelegate.OnStartGameForStoryMode = StartGameForStoryModeCallback;
				SytaLin.CStartGameForStoryModeRequest msg = new SytaLin.CStartGameForStoryModeRequest();
				msg.i32ActID = GameMain.m_selectAct;
				msg.i32StageID = GameMain.m_selectstage;
				WebClient.Instance.Command.StartGameForStoryMode(msg);
			}
			else if(UIPanelMainStage._EnterMode == SytaLin.EGAME_TYPE.eGameType_SpecialMode)
			{
				MuhanDefine.StartGameInfo.GameType = SytaLin.EGAME_TYPE.eGameType_SpecialMode;
				WebClient.Instance.EventDelegate.OnStartGameForSpecialMode = StartGameForSpecialModeCallback;
				SytaLin.CStartGameForSpecialModeRequest msg = new SytaLin.CStartGameForSpecialModeRequest();
				msg.i32ActID = GameMain.m_selectAct;
				msg.i32StageID = GameMain.m_selectstage;
				WebClient.Instance.Command.StartGameForSpecialMode(msg);
			}
		}
	}

	/// <summary>
	/// On success the helper's refresh timer is updated, and the helper's PID, name, profile URL
	/// and leader character are copied into StartGameInfo. Then the start-game request is sent, and
	/// the loading overlay stays up through that chain. On failure the overlay stops and the error
	/// is shown.
	/// </summary>
	void TakeFriendCallback(SytaLin.CTakeFriendNotify notify)
	{
		bool bResult = notify.Result;
		int errorCode = notify.ErrorCode;
		if(bResult)
		{
			MuhanDefine.iLogin.Inst.update_refreshFriendTimeInfo(UIPanelSupportContents._SelectedHelper.i64PID, (int)notify.eRefreshFriendType, notify.i32RemainRefreshTime);

			MuhanDefine.StartGameInfo.FriendPID = UIPanelSupportContents._SelectedHelper.i64PID;
			MuhanDefine.StartGameInfo.FriendName = UIPanelSupportContents._SelectedHelper.NickName;
			MuhanDefine.StartGameInfo.ProfileURL = notify.strProfileURL;

			if(notify.cLeaderCharInfo != null)
			{
				int i32CharID = notify.cLeaderCharInfo.i32CharID;
				// FriendChar's level, reinforcement, awakening and skills are overwritten only
				// when CreateCharacter returns true.
				if(StaticData.Instance.CreateCharacter(i32CharID, out MuhanDefine.StartGameInfo.FriendChar, notify.cLeaderCharInfo.u8CurGrade))
				{
					MuhanDefine.StartGameInfo.FriendChar.Lev = notify.cLeaderCharInfo.u8CharLvl;
					MuhanDefine.StartGameInfo.FriendChar.ReinforceLvl = notify.cLeaderCharInfo.u8ReinforceLvl;
					MuhanDefine.StartGameInfo.FriendChar.bIsAwakening = notify.cLeaderCharInfo.bIsAwakening;

					// A negative friend PID forces awakening on, whatever the server flag says.
					if(notify.i64FriendPID < 0)	MuhanDefine.StartGameInfo.FriendChar.bIsAwakening = true;

					// Skills are cleared first so none from an earlier helper remain. A null skill
					// dictionary leaves the list empty.
					MuhanDefine.StartGameInfo.FriendChar.Skill.Clear();
					if(notify.cLeaderCharInfo.DicSkillInfo != null)
					{
						foreach(System.Collections.Generic.KeyValuePair<byte, SytaLin.CSkillInfo> pkg in notify.cLeaderCharInfo.DicSkillInfo)
						{
							MuhanDefine.StartGameInfo.FriendChar.Skill.Add(pkg.Key, pkg.Value);
						}
					}

					GameMain.UpdateCharacterEquipmentInfo(ref notify.cLeaderCharInfo.DicAttachEquipInfo, ref MuhanDefine.StartGameInfo.FriendChar);
				}
			}

			// Mission info is refreshed after the start request has been sent. The start result
			// arrives later through its own callback.
			SendProtocalPacket(0);
			GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);
		}
		else
		{
			StopNetworkLoading();
			OpenMessageBox(GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK);
		}
	}

	/// <summary>
	/// Scans the special shop for purchased items with ProductType 1. If several match, the last
	/// one's remaining time is used. If none match, the time stays 0 and the "not purchased"
	/// variant is shown.
	/// </summary>
	public void SetPurchaseProductEvent()
	{
		bool bPurchase = false;	int productremaintime = 0;
		for (int i = 0; i < StaticData.Instance.GetSpecialShop.Count; ++i)
		{
			MuhanDefine.iShopItem iData = StaticData.Instance.GetSpecialShop[i];
			if (iData.ProductType == 1 && iData.isPurchased)
			{
				bPurchase = true;
				productremaintime = UIPanelMain.GetPeriodProductTime(iData.ID);
			}
		}

		m_monthProduct.SetActive(GameMain._PurchasedStartPack);
		m_monthProductEnable[0].SetActive(!bPurchase);
		m_monthProductEnable[1].SetActive(bPurchase);
		m_strMonthTimesLimit.text = MuhanDefine.iLogin.Inst.i32MonthlyShopCnt.ToString();

		// The localized "DayEvent" text is formatted with the remaining time, and the same string
		// goes to both labels.
		string strRemainTime = Localization.instance.Get("DayEvent", productremaintime);

		m_strMonthProductRemainTime2.text
		= m_strMonthProductRemainTime.text
		= strRemainTime;

		// Reads activeSelf right after it is set, so the start-pack button and the monthly product
		// are never shown together.
		m_BtnStartPack.SetActive(!m_monthProduct.activeSelf);
	}

	/////////////////////////////////////////////////////////////////////
	//	CLICK EVENT
	/////////////////////////////////////////////////////////////////////
	public void onClickGameStart(UnityEngine.GameObject go)
	{
		if(MuhanDefine.Define.Instance.isTestMode)	return;

		bool bResult = checkBattleEnable();
		if (!bResult) return;
		StartNetworkLoading();
		m_maingame.playAudioClip("UI_Button.ogg");

		// The helper is requested first only when a helper is selected with a character and a
		// nonzero PID. Otherwise the game starts without one.
		if(UIPanelSupportContents._SelectedHelper.CharID > 0 && UIPanelSupportContents._SelectedHelper.i64PID != 0)
		{
			SendProtocalPacket(1);
		}
		else
		{
			SendProtocalPacket(0);
		}
	}

	/// <summary>
	/// Navigation uses SendMessage to "onAnimActivityTriggerEvent" on the clicked object. Without
	/// options, Unity logs an error when no receiver exists.
	/// </summary>
	void onClickCharAdmin(UnityEngine.GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		m_maingame.playAudioClip("UI_MenuOpen.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	public void onClickClose(UnityEngine.GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	void onClickGoDic(UnityEngine.GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		m_maingame.playAudioClip("UI_MenuOpen.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	void onClickSkillUP(UnityEngine.GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");

		for (int i = 0; i < 3; i++)
		{
			if (m_BtnSkillUP[i] == go)
			{
				for (int j = 0; j < 4; j++)
				{
				}
				break;
			}
		}
	}

	/// <summary>
	/// The clicked button's index picks the slot. Empty slots are ignored. The static character and
	/// the party flag are set before the transition is fired.
	/// </summary>
	void onClickMixUp(UnityEngine.GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");

		for (int i = 0; i < 3; i++)
		{
			if (m_BtnMixUp[i] == go && MuhanDefine.iLogin.Inst.ArrJoinChars[i].CharID > 0)
			{
				UIPanelCharacterInfo._cinfo = MuhanDefine.iLogin.Inst.ArrJoinChars[i];
				UIPanelCharacterMix._MemberParty = true;
				go.SendMessage("onAnimActivityTriggerEvent");
				break;
			}
		}
	}

	/// <summary>
	/// A touch that moved 5 pixels or more on either axis counts as a spin and is ignored. For
	/// example, a press at (100, 200) released at (103, 204) opens the info panel, while one ending
	/// at (110, 200) does not. Only filled slots open it.
	/// </summary>
	void onClickDragChar(UnityEngine.GameObject go)
	{
		float x = UnityEngine.Mathf.Abs(m_toucnbegin.x - m_touchpos.x);
		float y = UnityEngine.Mathf.Abs(m_toucnbegin.y - m_touchpos.y);
		if(x >= 5 || y >= 5)		return;

		for(int i = 0; i < 3; ++i)
		{
			if (m_dragDummy[i].gameObject == go)
			{
				if (MuhanDefine.iLogin.Inst.ArrJoinChars[i].CharID > 0)
				{
					UIPanelCharacterInfo._cinfo = MuhanDefine.iLogin.Inst.ArrJoinChars[i];
					go.SendMessage("onAnimActivityTriggerEvent");
				}
				break;
			}
		}
	}


	/// <summary>
	/// If the level-up panel's first slot already holds a character, it is emptied before the panel
	/// opens.
	/// </summary>
	void onClickBottomMenuLevelUp(UnityEngine.GameObject go)
	{
		m_maingame.playAudioClip("UI_MenuOpen.ogg");
		UIPanelCharacterLevelUp levelup = m_maingame.m_panelMain.GetPanelCharacterLvUp();
		if (levelup != null)
		{
			if (levelup.m_slot1.get_info().CharID > 0)
				levelup.setEmptySlot();
		}
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	/// <summary>
	/// Same slot reset as the level-up button, applied to the enchant panel.
	/// </summary>
	void onClickBottmoMenuEnchant(UnityEngine.GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		m_maingame.playAudioClip("UI_MenuOpen.ogg");
		UIPanelCharacterEnchant levelup = m_maingame.m_panelMain.GetPanelCharacterEnchant();
		if (levelup != null)
		{
			if (levelup.m_slot1.get_info().CharID > 0)
				levelup.setEmptySlot();
		}
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	void onClickBottomMenuEquipment(UnityEngine.GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		m_maingame.playAudioClip("UI_MenuOpen.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	void onClickBottmoMenuShop(UnityEngine.GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		m_maingame.playAudioClip("UI_MenuOpen.ogg");
		// The shop tab index is preset before the transition.
		UIPanelShop._TabValue = 0;
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	void onClickGoFriend(UnityEngine.GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		// The friend panel's forced tab is preset before the transition.
		UIPanelFriend._ForceTab = 2;
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	void onClickBreakDownStress(UnityEngine.GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	/// <summary>
	/// Does nothing when no web event URL exists. Otherwise a new web view is created for each
	/// click, opened on the first URL, given a bottom margin of topBarHeight and parented under the
	/// button at unit scale and zero position.
	/// </summary>
	void onClickWebEventNotic(UnityEngine.GameObject go)
	{
		if(MuhanDefine.iLogin.Inst.ArrWebEventURL.Count > 0)
		{
			WebViewObject ptrWebView = (WebViewObject)UnityEngine.Object.Instantiate(m_WebViewPrefab);
			ptrWebView.StartActivity(MuhanDefine.iLogin.Inst.get_newsNoticeUrl(MuhanDefine.iLogin.Inst.ArrWebEventURL[0]), true, 0);
			ptrWebView.SetMargins(0, 0, 0, ptrWebView.topBarHeight);
			ptrWebView.SetVisibility(true);
			ptrWebView.transform.parent = m_BtnWebEventNotic.transform;
			ptrWebView.transform.localScale = UnityEngine.Vector3.one;
			ptrWebView.transform.localPosition = UnityEngine.Vector3.zero;
			NativeBinding.ShowProgressDialog(true);
		}
	}

	void onClickMonthPurchaseEvent(UnityEngine.GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		UIPanelMainTop.set_shopscene(6, go);
	}

	void onClickMonthTimesLimit(UnityEngine.GameObject go)
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	void onClickStartPack(UnityEngine.GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		// The assignment stores the item ID in the static field and passes that same value to
		// CreateHotDealWindow.
		m_maingame.CreateHotDealWindow(UIPanelHotDeal._PurchasedItemID = 717);
	}
}
