/*
 * A popup that shows the player's VIP level, progress toward the next level, and the daily rewards
 * of a level that can be paged with Prev and Next. EnterPanel calls DisplayInfo. It sets the title
 * and progress bar from the next level's RequiredPoint, then renders the current level's rewards.
 * m_selectedVipLevel is moved by onClickNext and onClickPrev before setupVipRewardsInfo renders
 * it, and a level missing from the table is rolled back. Upgrade sets shop tab 3 and closes the
 * popup.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;

public class UIPanelVIPRewardInfo : UIPopupPanel {

	GameMain m_maingame;
	public GameObject m_BtnUpgradeVIP;
	public GameObject m_BtnNext;
	public GameObject m_BtnPrev;
	public GameObject m_BtnClose;

	public UILabel m_strPanelTitle;
	public UILabel m_strNeededPointsTitle;
	public UISlider m_sliderVIPLevel;
	public UILabel m_strPointOnSlideBar;
	public UILabel m_strRewardTitle;
	public UILabel m_strRewardContents;
	public UILabel m_strNextLevelButton;
	public UILabel m_strPrevLevelButton;
	public UIDraggablePanel m_dragPanel;

	/// <summary>
	/// This is the level whose rewards are on screen. The click handlers change it before
	/// rendering, and setupVipRewardsInfo corrects it when the table has no such level.
	/// </summary>
	private int m_selectedVipLevel;
	// Use this for initialization
	void Awake () {
		OnAwake ();
		m_maingame = GameMain.GetGameMain ();
		Define.Instance.AddClickEventListener (m_BtnUpgradeVIP, onClickUpgradeVIP);
		Define.Instance.AddClickEventListener (m_BtnPrev, onClickPrev);
		Define.Instance.AddClickEventListener (m_BtnNext, onClickNext);
		Define.Instance.AddClickEventListener (m_BtnClose, onClickClose);
	}
	
	// Update is called once per frame
	void Update () {
		if(GameMain.isEscapeKey()) {
			onClickClose(m_BtnClose);
		}
	}
	
	void Start () {
	
	}

	void OnEnable () {
		m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
	}

	public override void EnterPanel ()
	{
		m_popuppanelEntered = true;
		DisplayInfo ();
	}

	public override void ExitPanel() {
		m_popuppanelEntered = false;
	}

	void DisplayInfo() {
		string currentVipLevelString = Localization.instance.Get ("CurrentVipLevel", iLogin.Inst.vipInfo.u8VIPLvl);
		m_strPanelTitle.text = currentVipLevelString;
		
		iVIPRewardInfo vipInfo;
		int vipNextLevelPoint = 0;

		// Progress is measured against the next level's entry. With 350 points and a RequiredPoint
		// of 1000, the bar reads "350 / 1000" and the slider is 0.35.
		if (StaticData.Instance.GetVIPRewardInfo.TryGetValue (iLogin.Inst.vipInfo.u8VIPLvl + 1, out vipInfo)) {
			vipNextLevelPoint = vipInfo.RequiredPoint;
			m_strPointOnSlideBar.text = iLogin.Inst.vipInfo.i32VIPPoint.ToString () + " / " + vipNextLevelPoint.ToString ();
			m_sliderVIPLevel.sliderValue = (float)iLogin.Inst.vipInfo.i32VIPPoint / (float)vipNextLevelPoint;
			m_strNeededPointsTitle.text = Localization.instance.Get("RequiredVipPoint", vipNextLevelPoint.ToString("#,###"), vipInfo.VIPlevel);
		} else {
			// If the table has no next level, the player is shown as at max: a full slider and no
			// requirement text.
			m_strPointOnSlideBar.text = "Max";
			m_sliderVIPLevel.sliderValue = 1f;
			m_strNeededPointsTitle.text = string.Empty;
		}
		// The reward pages always start at the player's own level, whichever level was paged to
		// before.
		setupVipRewardsInfo (iLogin.Inst.vipInfo.u8VIPLvl);
	}
	void setupVipRewardsInfo(int VipLevel) {
		m_selectedVipLevel = VipLevel;
		iVIPRewardInfo vipInfo;
		if (StaticData.Instance.GetVIPRewardInfo.TryGetValue (VipLevel, out vipInfo)) {
			// The scroll view is reset each time, so a new level's list starts at the top.
			m_dragPanel.ResetPosition();
			m_strRewardTitle.text = Localization.instance.Get ("VipRewardTitle", VipLevel);
			m_strPrevLevelButton.gameObject.SetActive(VipLevel > 0);
			// The label and the button use different bounds. With Count 10 and level 9, this label
			// stays visible (9 ≤ 11), but m_BtnNext below is hidden (9 < 9 is false).
			m_strNextLevelButton.gameObject.SetActive(VipLevel <= (StaticData.Instance.GetVIPRewardInfo.Count + 1));
			m_strPrevLevelButton.text = Localization.instance.Get("VIPLower", VipLevel > 0 ? VipLevel - 1 : 0);
			// The level named on the Next label stops rising at Count, while the Prev label stops
			// falling at 0.
			m_strNextLevelButton.text = Localization.instance.Get("VIPHigher", VipLevel < StaticData.Instance.GetVIPRewardInfo.Count ? VipLevel + 1 : VipLevel);
			
			m_BtnPrev.SetActive(VipLevel > 0);
			// Next is shown only while VipLevel < Count − 1, and Prev only above level 0.
			m_BtnNext.SetActive(VipLevel < StaticData.Instance.GetVIPRewardInfo.Count - 1);

			// Gold is always the first line. Each later line is added only when its count is above
			// zero, with a newline before it, so there are no blank lines.
			string buf = string.Empty;
			buf += Localization.instance.Get("VipDailyRewardGold", vipInfo.RewardGold);
			if(vipInfo.DailyCoupon1Cnt > 0) {
				buf += "\n";
				iCoupon cinfo = StaticData.Instance.GetCoupon(vipInfo.DailyCouponID1);
				// The coupon's CodeName is used as a localization key for its display name.
				string strCoupnName = Localization.instance.Get (cinfo.CodeName);
				buf += Localization.instance.Get("VipDailyRewardCoupon", strCoupnName, vipInfo.DailyCoupon1Cnt);
			}
			if(vipInfo.DailyCoupon2Cnt > 0) {
				buf += "\n";
				iCoupon cinfo = StaticData.Instance.GetCoupon(vipInfo.DailyCouponID2);
				string strCoupnName = Localization.instance.Get (cinfo.CodeName);
				buf += Localization.instance.Get("VipDailyRewardCoupon", strCoupnName, vipInfo.DailyCoupon2Cnt);
			}
			if(vipInfo.DailyCoupon3Cnt > 0) {
				buf += "\n";
				iCoupon cinfo = StaticData.Instance.GetCoupon(vipInfo.DailyCouponID3);
				string strCoupnName = Localization.instance.Get (cinfo.CodeName);
				buf += Localization.instance.Get("VipDailyRewardCoupon", strCoupnName, vipInfo.DailyCoupon3Cnt);
			}
			if(vipInfo.DailyCoupon4Cnt > 0) {
				buf += "\n";
				iCoupon cinfo = StaticData.Instance.GetCoupon(vipInfo.DailyCouponID4);
				string strCoupnName = Localization.instance.Get (cinfo.CodeName);
				buf += Localization.instance.Get("VipDailyRewardCoupon", strCoupnName, vipInfo.DailyCoupon4Cnt);
			}
			if(vipInfo.DailyCoupon5Cnt > 0) {
				buf += "\n";
				iCoupon cinfo = StaticData.Instance.GetCoupon(vipInfo.DailyCouponID5);
				string strCoupnName = Localization.instance.Get (cinfo.CodeName);
				buf += Localization.instance.Get("VipDailyRewardCoupon", strCoupnName, vipInfo.DailyCoupon5Cnt);
			}
			if(vipInfo.DailyCoupon6Cnt > 0) {
				buf += "\n";
				iCoupon cinfo = StaticData.Instance.GetCoupon(vipInfo.DailyCouponID6);
				string strCoupnName = Localization.instance.Get (cinfo.CodeName);
				buf += Localization.instance.Get("VipDailyRewardCoupon", strCoupnName, vipInfo.DailyCoupon6Cnt);
			}
			// After the coupons come the daily limits: stamina purchases, special stage, PvP,
			// arena resets and death-match resets, each shown only when above zero.
			if(vipInfo.MaxStaminaRechargeCnt > 0) {
				buf += "\n";
				buf += Localization.instance.Get("VipDailyBuyStaminaCnt", vipInfo.MaxStaminaRechargeCnt);
			}
			
			if(vipInfo.MaxSpecialStageCommitCnt > 0) {
				buf += "\n";
				buf += Localization.instance.Get("VipDailySpecialStageCnt", vipInfo.MaxSpecialStageCommitCnt);
			}
			
			if(vipInfo.MaxPVPCommitCnt > 0) {
				buf += "\n";
				buf += Localization.instance.Get("VipDailyPvPCnt", vipInfo.MaxPVPCommitCnt);
			}
			if(vipInfo.MaxArenaResetCnt > 0) {
				buf += "\n";
				buf += Localization.instance.Get("VipDailyArenaCnt", vipInfo.MaxArenaResetCnt);
			}
			if(vipInfo.MaxDeathMatchResetCnt > 0) {
				buf += "\n";
				buf += Localization.instance.Get("VipDailyDMCnt", vipInfo.MaxDeathMatchResetCnt);
			}

			m_strRewardContents.text = buf;


		} else if(m_selectedVipLevel < 0) {
			m_selectedVipLevel = 0;
		} else {
			m_selectedVipLevel = m_selectedVipLevel -1;
		}
	}

	void onClickClose(GameObject go) {
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	void onClickUpgradeVIP(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		UIPanelShop._TabValue = 3; // 샵의 카테고리 탭을 결정해준다.
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	void onClickNext(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		// The pre-increment changes the field before the call, and setupVipRewardsInfo stores it
		// again or rolls it back.
		setupVipRewardsInfo (++m_selectedVipLevel);
	}
	void onClickPrev(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		setupVipRewardsInfo (--m_selectedVipLevel);
	}

}
