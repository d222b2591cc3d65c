/*
 * A popup showing today's VIP reward for the player's current level: a gold amount plus up to six
 * coupon counts. Coupons 1–3 fill the character rows and coupons 4–6 the equipment rows. It
 * refreshes on every enable. The claim button sends a RecvDailyVIPReward request, and the reply
 * handler marks the reward as claimed and refreshes the top panel. The show-reward button opens
 * the VIP reward list and closes this popup.
 */
using UnityEngine;
using SytaLin;
using MuhanDefine;

public class UIPanelVIPToday : UIPopupPanel {
	GameMain m_maingame;
	public GameObject m_BtnShowReward;
	public GameObject m_BtnGetReward;
	public GameObject m_BtnClose;

	public UILabel m_strVIPLevel;
	public UILabel m_strRewardGold;
	public UILabel[] m_labelChar;
	public UILabel[] m_strCharCount;
	public UILabel[] m_labelEquip;
	public UILabel[] m_strEquipCount;

	// Use this for initialization
	void Awake () {
		OnAwake ();
		m_maingame = GameMain.GetGameMain ();
		Define.Instance.AddClickEventListener (m_BtnShowReward, onClickShowRewardInfo);
		Define.Instance.AddClickEventListener (m_BtnGetReward, onClickGetReward);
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

	void OnEnable() {
		m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
		// The panel is refreshed on every enable rather than in EnterPanel, so the claim state and
		// counts are current each time it opens.
		DisplayInfo ();
	}

	public override void EnterPanel ()
	{
		m_popuppanelEntered = true; 
	}

	public override void ExitPanel() {
		m_popuppanelEntered = false;
	}

	void onClickClose(GameObject go) {
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	void DisplayInfo() {
		int vipLevel = iLogin.Inst.vipInfo.u8VIPLvl;
		iVIPRewardInfo rewardInfo;
		StaticData.Instance.GetVIPRewardInfo.TryGetValue (vipLevel, out rewardInfo);
		// All twelve rows are hidden first, so rows from an earlier display do not stay visible.
		// Each of the four arrays needs at least three elements.
		for (int i = 0; i < 3; i++) {
			m_strCharCount[i].gameObject.SetActive(false);
			m_strEquipCount[i].gameObject.SetActive(false);
			m_labelChar[i].gameObject.SetActive(false);
			m_labelEquip[i].gameObject.SetActive(false);
		}
		m_strVIPLevel.text = vipLevel.ToString ();
		// "#,###" turns 0 gold into an empty label and 15000 into "15,000".
		m_strRewardGold.text = rewardInfo.RewardGold.ToString ("#,###");
		if (rewardInfo.DailyCoupon1Cnt > 0) {
			// A count of 2 shows as "2 ea", and the row and its icon label are turned on together.
			m_strCharCount[0].text = rewardInfo.DailyCoupon1Cnt.ToString() + " ea";
			m_strCharCount[0].gameObject.SetActive(true);
			m_labelChar[0].gameObject.SetActive(true);
		}
		if (rewardInfo.DailyCoupon2Cnt > 0) {
			m_strCharCount[1].text = rewardInfo.DailyCoupon2Cnt.ToString() + " ea";
			m_strCharCount[1].gameObject.SetActive(true);
			m_labelChar[1].gameObject.SetActive(true);
		}
		if (rewardInfo.DailyCoupon3Cnt > 0) {
			m_strCharCount[2].text = rewardInfo.DailyCoupon3Cnt.ToString() + " ea";
			m_strCharCount[2].gameObject.SetActive(true);
			m_labelChar[2].gameObject.SetActive(true);
		}
		if (rewardInfo.DailyCoupon4Cnt > 0) {
			m_strEquipCount[0].text = rewardInfo.DailyCoupon4Cnt.ToString() + " ea";
			m_strEquipCount[0].gameObject.SetActive(true);
			m_labelEquip[0].gameObject.SetActive(true);
		}
		if (rewardInfo.DailyCoupon5Cnt > 0) {
			m_strEquipCount[1].text = rewardInfo.DailyCoupon5Cnt.ToString() + " ea";
			m_strEquipCount[1].gameObject.SetActive(true);
			m_labelEquip[1].gameObject.SetActive(true);
		}
		if (rewardInfo.DailyCoupon6Cnt > 0) {
			m_strEquipCount[2].text = rewardInfo.DailyCoupon6Cnt.ToString() + " ea";
			m_strEquipCount[2].gameObject.SetActive(true);
			m_labelEquip[2].gameObject.SetActive(true);
		}

		// Claim is enabled only while bIsDailyReward is false, that is, before today's reward is
		// taken.
		Define.Instance.SetButtonEnable (m_BtnGetReward, !iLogin.Inst.vipInfo.bIsDailyReward);
	}

	void onClickShowRewardInfo(GameObject go) {
		// The reward list panel is created before this popup's close event is sent.
		m_maingame.m_panelMain.CreateVIPRewardInfo ();
		m_maingame.playAudioClip("UI_Button.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
		return;
	}
	
	void onClickGetReward(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		// Loading starts before the request; the reply handler stops it first on both success and
		// failure.
		StartNetworkLoading ();
		NoneRequest req = new NoneRequest ();
		
		// The handler is set before the command is sent, so the reply arrives here.
		WebClient.Instance.EventDelegate.OnRecvDailyVIPReward = onRecvVIPDailyReward;
		WebClient.Instance.Command.RecvDailyVIPReward (req);
	}

	void onRecvVIPDailyReward(CRecvDailyVIPRewardNotify notify) {
		StopNetworkLoading ();
		if(notify.Result == true) {
			

			// The mail count is updated only when the reply carries a value of zero or more; -1
			// leaves it unchanged.
			if(notify.i16MailCnt > -1) {
				iLogin.Inst.MailCnt = notify.i16MailCnt;
			}

			// The local flag is set so that DisplayInfo keeps Claim disabled on the next enable
			// without asking the server.
			iLogin.Inst.vipInfo.bIsDailyReward = true;
			Define.Instance.SetButtonEnable(m_BtnGetReward, false);
			m_maingame.update_panelMainTopPanel ();
			m_maingame.OpenMessageBox(Localization.instance.Get("MailboxGuide"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		} else {
			// On failure the flag and button are left as they were, so the player can try again.
			m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
	}
}
