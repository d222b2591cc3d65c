/*
 * Drives one act entry in the main act list. initialize fills the title, image, lock state and
 * tints from static act data and the player's clear records, and for story acts it also builds a
 * three-way difficulty selector. The difficulty buttons wired in Awake save the choice to
 * GameMain.m_selectDifficulty and PlayerPrefs, then refresh the event badges through SetEvent.
 * onClickActGoSelectStage reads the lock sprite that initialize set, plus m_idnr and
 * m_isSpecialMode, to fill GameMain's selected act and stage. For that reason initialize must run
 * before any click arrives.
 */
using SytaLin;
using MuhanDefine;
using UnityEngine;

public class UIPanelMainActContents : UICustomCell
{
	public Transform m_tfTapDifficulty;

	/// <summary>
	/// Slot i of these arrays is difficulty i: 0, 1 and 2 are set by onClickNormalMode,
	/// onClickHardMode and onClickHellMode. initialize and the handlers index all three slots, so
	/// each one needs an assigned Transform.
	/// </summary>
	public Transform[] m_tfDiffCheck = new Transform[3];

	public Transform[] m_tfDiffLock = new Transform[3];

	public Transform[] m_tfBG = new Transform[3];

	public Transform[] m_tfBox = new Transform[3];

	public GameObject m_BtnNormal;

	public GameObject m_BtnHard;

	public GameObject m_BtnHell;

	public GameObject m_ObjEventExp;

	public GameObject m_ObjEventGold;

	public GameObject m_ObjEventGoldandExp;

	public UILabel m_strActNo;

	public UILabel m_strActTitle;

	public UILabel m_strActStateTime;

	public UISprite m_strActStateTimeBack;

	public UITexture m_specialActImg;

	public UITexture m_specialActLockImg;

	public GameObject m_eventObj;

	public GameObject m_objNew;

	public UILabel m_strClearPersent;

	public UILabel m_strBonusType;

	public UISprite m_bonusType;

	public UISprite m_BonusTypeTag;

	public UISprite[] m_starSprites;

	public UISlider m_actProgressSlider;

	public UISprite m_imageBackSprite;

	public UISprite m_imageSpecialBackSprite;

	public UISprite m_headBackSprite;

	public UISprite m_lockSprite;

	/// <summary>
	/// Each color pair is indexed by the unlocked flag that initialize computes: element 0 for a
	/// locked act and element 1 for an unlocked one.
	/// </summary>
	public Color[] m_imageColor = new Color[]
	{
		Color.white,
		Color.white
	};

	public Color[] m_imageBackColor = new Color[]
	{
		Color.white,
		Color.white
	};

	public Color[] m_imageSpecialBackColor = new Color[]
	{
		Color.white,
		Color.white
	};

	public Color[] m_headColor = new Color[]
	{
		Color.white,
		Color.white
	};

	private GameMain m_maingame;

	/// <summary>
	/// This is the act ID taken from the data row in initialize. The difficulty handlers and
	/// onClickActGoSelectStage read it.
	/// </summary>
	private int m_idnr;

	private int m_EventType;

	/// <summary>
	/// This copies initialize's isSpecial argument, and onClickActGoSelectStage uses it to pick the
	/// special or story branch.
	/// </summary>
	private int m_isSpecialMode;

	/// <summary>
	/// Buttons left unassigned are skipped, so the cell also works without a difficulty selector.
	/// </summary>
	private void Awake()
	{
		this.m_maingame = GameMain.GetGameMain();
		if (null != this.m_BtnNormal)
		{
			Define.Instance.AddClickEventListener(this.m_BtnNormal, new UIEventListener.VoidDelegate(this.onClickNormalMode));
		}
		if (null != this.m_BtnHard)
		{
			Define.Instance.AddClickEventListener(this.m_BtnHard, new UIEventListener.VoidDelegate(this.onClickHardMode));
		}
		if (null != this.m_BtnHell)
		{
			Define.Instance.AddClickEventListener(this.m_BtnHell, new UIEventListener.VoidDelegate(this.onClickHellMode));
		}
	}

	private void Start()
	{
	}

	private void setActClearAchievement(int nActID, int isSpecial)
	{
	}

	/// <summary>
	/// When isSpecial &gt; 0, index selects from the special act list and nDifficulty is ignored.
	/// Otherwise index selects from GetActs[nDifficulty].
	/// </summary>
	public void initialize(int index, int isSpecial, int nDifficulty = 0)
	{
		this.m_isSpecialMode = isSpecial;
		if (isSpecial > 0)
		{
			if (null != this.m_tfTapDifficulty)
			{
				this.m_tfTapDifficulty.gameObject.SetActive(false);
			}
			iActData iActData = StaticData.Instance.GetSpecialAct[index];
			this.m_idnr = iActData.ActID;
			this.SetEvent(this.m_idnr);
			this.m_EventType = 0;
			this.m_specialActImg.mainTexture = Define.Instance.GetSpecialActMainIcon(iActData.AssetID);
			this.m_specialActLockImg.mainTexture = this.m_specialActImg.mainTexture;
			this.m_strActTitle.text = Localization.instance.Get(iActData.CodeName);
			// This call passes null labels, so its only use here is the availability result that
			// drives the lock and the color index. The call at 164 writes the time text.
			bool flag = GameMain.SetSpecialActTimeInfo(iActData.ActID, null, null);
			int num = flag ? 1 : 0;
			this.m_lockSprite.gameObject.SetActive(!flag);
			if (null != this.m_specialActImg)
			{
				this.m_specialActImg.color = this.m_imageColor[num];
			}
			if (null != this.m_imageBackSprite)
			{
				this.m_imageBackSprite.color = this.m_imageBackColor[num];
			}
			if (null != this.m_imageSpecialBackSprite)
			{
				this.m_imageSpecialBackSprite.color = this.m_imageSpecialBackColor[num];
			}
			if (null != this.m_headBackSprite)
			{
				this.m_headBackSprite.color = this.m_headColor[num];
			}
			if (null != this.m_strActNo)
			{
				this.m_strActNo.text = "Special";
			}
			if (this.m_strActStateTime != null)
			{
				GameMain.SetSpecialActTimeInfo(iActData.ActID, this.m_strActStateTime, this.m_strActStateTimeBack);
			}
			if (this.m_objNew != null)
			{
				bool active = false;
				// The new marker appears only when no cleared stage record carries this act's ID.
				foreach (iStageData iStageData in iLogin.Inst.ArrClearStageInfo)
				{
					if (iStageData.ActID == iActData.ActID)
					{
						active = true;
						break;
					}
				}
				this.m_objNew.SetActive(!active);
			}
			this.setActClearAchievement(iActData.ActID, isSpecial);
		}
		else
		{
			iActData iActData2 = StaticData.Instance.GetActs[nDifficulty][index];
			this.m_idnr = iActData2.ActID;
			this.m_EventType = iActData2.EventType;
			if (this.m_strActNo != null)
			{
				// The label is 1-based: index 0 is formatted as act number 1.
				this.m_strActNo.text = Localization.instance.Get("ActNo", new object[]
				{
					index + 1
				});
			}
			this.m_strActTitle.text = Localization.instance.Get(iActData2.CodeName);
			int gameAct = Define.Instance.GetGameAct(this.m_idnr);
			this.m_specialActImg.mainTexture = Define.Instance.LoadTextureFromAssetBundle("Act" + gameAct + ".png", "specialActMainIcon.ab");
			this.m_specialActLockImg.mainTexture = this.m_specialActImg.mainTexture;
			// Integer division drops the ones digit of the ID one ten lower. For example, m_idnr
			// 37 gives (37 - 10) / 10 * 10 = 20. That act's last stage must be cleared to unlock
			// this one.
			int num2 = (this.m_idnr - 10) / 10 * 10;
			int lastStageID = StaticData.Instance.getLastStageID(num2);
			int num3 = iLogin.Inst.isClearStage(num2, lastStageID);
			// The act also unlocks when it is the first act of this difficulty list, because
			// nothing precedes it.
			bool flag3 = (num3 > 0 || StaticData.Instance.getFirstActID(false, nDifficulty) == this.m_idnr) ? true : false;
			this.m_lockSprite.gameObject.SetActive(!flag3);
			int num4 = flag3 ? 1 : 0;
			if (null != this.m_specialActImg)
			{
				this.m_specialActImg.color = this.m_imageColor[num4];
			}
			if (null != this.m_imageBackSprite)
			{
				this.m_imageBackSprite.color = this.m_imageBackColor[num4];
			}
			if (null != this.m_imageSpecialBackSprite)
			{
				this.m_imageSpecialBackSprite.color = this.m_imageSpecialBackColor[num4];
			}
			if (null != this.m_headBackSprite)
			{
				this.m_headBackSprite.color = this.m_headColor[num4];
			}
			this.setActClearAchievement(this.m_idnr, isSpecial);
			if (null != this.m_tfTapDifficulty)
			{
				this.m_tfTapDifficulty.gameObject.SetActive(true);
				this.InitDiffSelctMode(iActData2.ActID);
				if (flag3)
				{
					// This is the highest difficulty index the player may pick. Indices above it
					// get locked below.
					int num5 = this.FindLastHardMode(iActData2.ActID);
					for (int i = 0; i < 3; i++)
					{
						this.m_tfDiffCheck[i].gameObject.SetActive(false);
						this.m_tfBG[i].gameObject.SetActive(true);
						// Each difficulty up to num5 has its lock hidden, its box shown and the
						// BoxCollider on the toggle's grandparent enabled. Each higher difficulty
						// has its collider disabled so it can't be clicked.
						if (i <= num5)
						{
							this.m_tfDiffLock[i].gameObject.SetActive(false);
							this.m_tfBox[i].gameObject.SetActive(true);
							BoxCollider component = this.m_tfDiffCheck[i].parent.parent.GetComponent<BoxCollider>();
							component.enabled = true;
						}
						else
						{
							this.m_tfDiffLock[i].gameObject.SetActive(true);
							this.m_tfBox[i].gameObject.SetActive(false);
							BoxCollider component2 = this.m_tfDiffCheck[i].parent.parent.GetComponent<BoxCollider>();
							component2.enabled = false;
						}
					}
					int gameAct2 = Define.Instance.GetGameAct(iActData2.ActID);
					// This is the choice InitDiffSelctMode just stored. A value of -1, or one
					// above num5, falls back to normal (index 0). Otherwise that index is checked.
					// The checked slot's BG is hidden, just as the click handlers do.
					int num6 = GameMain.m_selectDifficulty[gameAct2];
					if (num6 == -1)
					{
						this.m_tfDiffCheck[0].gameObject.SetActive(true);
						UITogglebox component3 = this.m_tfDiffCheck[0].parent.parent.GetComponent<UITogglebox>();
						component3.startsChecked = true;
						this.m_tfBG[0].gameObject.SetActive(false);
					}
					else if (num6 > num5)
					{
						this.m_tfDiffCheck[0].gameObject.SetActive(true);
						UITogglebox component4 = this.m_tfDiffCheck[0].parent.parent.GetComponent<UITogglebox>();
						component4.startsChecked = true;
						this.m_tfBG[0].gameObject.SetActive(false);
					}
					else
					{
						this.m_tfDiffCheck[num6].gameObject.SetActive(true);
						UITogglebox component5 = this.m_tfDiffCheck[num6].parent.parent.GetComponent<UITogglebox>();
						component5.startsChecked = true;
						this.m_tfBG[num6].gameObject.SetActive(false);
					}
				}
				else
				{
					// On a locked act, every difficulty is shown locked and unclickable, and none
					// is checked.
					for (int j = 0; j < 3; j++)
					{
						this.m_tfBG[j].gameObject.SetActive(true);
						this.m_tfDiffLock[j].gameObject.SetActive(true);
						this.m_tfBox[j].gameObject.SetActive(false);
						BoxCollider component6 = this.m_tfDiffCheck[j].parent.parent.GetComponent<BoxCollider>();
						component6.enabled = false;
						this.m_tfDiffCheck[j].gameObject.SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Sounds play before the lock checks, so a click on a locked act still gives audio feedback
	/// and then returns.
	/// </summary>
	private void onClickActGoSelectStage(GameObject go)
	{
		if (Define.Instance.isTestMode)
		{
			return;
		}
		this.m_maingame.playAudioClip("UI_Button.ogg", false);
		this.m_maingame.playAudioClipReserve("UI_MenuOpen.ogg", 0.3f);
		bool activeSelf = this.m_lockSprite.gameObject.activeSelf;
		if (this.m_isSpecialMode > 0)
		{
			if (activeSelf)
			{
				return;
			}
			GameMain.m_selectAct = this.m_idnr;
			// A last cleared stage that isn't a multiple of ten is reduced to its ones digit. For
			// example, 34 becomes 4, while 30 stays 30.
			GameMain.m_selectstage = GameMain.FindLastClearStage(this.m_idnr);
			if (GameMain.m_selectstage % 10 != 0)
			{
				GameMain.m_selectstage %= 10;
			}
			UIPanelMainStage._EnterMode = EGAME_TYPE.eGameType_SpecialMode;
		}
		else
		{
			UIPanelMainStage._EnterMode = EGAME_TYPE.eGameType_StoryMode;
			// For a story act, stage 1 must exist under this act's ID. Otherwise the "Preparing"
			// box is shown, and this check runs before the lock check.
			iStageData iStageData = StaticData.Instance.get_stageinfo(this.m_idnr, 1);
			if (iStageData.ActID != this.m_idnr)
			{
				this.m_maingame.OpenMessageBox(Localization.instance.Get("Preparing"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
				return;
			}
			if (this.m_lockSprite.gameObject.activeSelf)
			{
				return;
			}
			GameMain.m_selectAct = this.m_idnr;
			GameMain.m_selectstage = GameMain.FindLastClearStage(this.m_idnr);
			if (GameMain.m_selectstage % 10 != 0)
			{
				GameMain.m_selectstage %= 10;
			}
			// When this act is the last cleared act, the selection moves one stage forward, but
			// only while it is below 10.
			int num = GameMain.FindLastClearAct();
			if (num == this.m_idnr && GameMain.m_selectstage < 10)
			{
				GameMain.m_selectstage++;
			}
		}
		// DontRequireReceiver means a missing handler on go raises no error.
		go.SendMessage("onAnimActivityTriggerEvent", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Entry is retried only for click type 1 while the message box attribute is 8.
	/// </summary>
	private void ReponseMessageBox(int clickType)
	{
		bool flag = clickType == 1 && UIPanelMessageBox.m_attribute == 8;
		if (flag)
		{
			this.onClickActGoSelectStage(base.gameObject);
		}
	}

	/// <summary>
	/// The difficulty variants of an act share a base ID: nAct / 10 * 10 + i for i = 0..2. The loop
	/// returns the first i whose stage lastStageID (taken from nAct for all three) is uncleared. If
	/// all three are cleared, it returns 2. For example, with 40 cleared but 41 not, the result is
	/// 1.
	/// </summary>
	private int FindLastHardMode(int nAct)
	{
		int lastStageID = StaticData.Instance.getLastStageID(nAct);
		int result = 2;
		for (int i = 0; i < 3; i++)
		{
			int nAct2 = nAct / 10 * 10 + i;
			bool flag = iLogin.Inst.isClearStage(nAct2, lastStageID) == 0;
			if (flag)
			{
				result = i;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// The saved difficulty is keyed by game act in PlayerPrefs, and -1 means nothing is saved yet.
	/// In that case the value is derived instead: it becomes 1 if the base act is cleared and 2 if
	/// base + 1 is cleared, with the later check winning. The derived value is then stored in both
	/// GameMain and PlayerPrefs.
	/// </summary>
	private void InitDiffSelctMode(int nActID)
	{
		int gameAct = Define.Instance.GetGameAct(nActID);
		int num = PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("ActDifficulty") + gameAct, -1);
		bool flag = num == -1;
		if (flag)
		{
			int num2 = 0;
			int lastStageID = StaticData.Instance.getLastStageID(nActID);
			int nAct = nActID / 10 * 10;
			bool flag2 = iLogin.Inst.isClearStage(nAct, lastStageID) > 0;
			if (flag2)
			{
				num2 = 1;
			}
			int nAct2 = nActID / 10 * 10 + 1;
			bool flag3 = iLogin.Inst.isClearStage(nAct2, lastStageID) > 0;
			if (flag3)
			{
				num2 = 2;
			}
			GameMain.m_selectDifficulty[gameAct] = num2;
			PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("ActDifficulty") + gameAct, num2);
			num = num2;
		}
		else
		{
			GameMain.m_selectDifficulty[gameAct] = num;
		}
		// While the tutorial runs, normal difficulty is forced and saved, which overwrites any
		// earlier choice.
		bool flag4 = this.m_maingame.m_panelTutorial != null && UIPanelTutorial.isRunning();
		if (flag4)
		{
			GameMain.m_selectDifficulty[gameAct] = 0;
			PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("ActDifficulty") + gameAct, 0);
			num = 0;
		}
		// This shifts the act ID onto the chosen difficulty's variant before badges are looked up.
		// For example, if GetGameDifficulty(42) returns 2 and num is 0, the badges are checked for
		// act 40.
		int nActID2 = nActID - Define.Instance.GetGameDifficulty(nActID) + num;
		this.SetEvent(nActID2);
	}

	/// <summary>
	/// This is the same store-and-shift as InitDiffSelctMode but without deriving a default. The
	/// three click handlers call it after updating the visuals.
	/// </summary>
	private void SetDiffSelctMode(int nActID, int nDiff)
	{
		int gameAct = Define.Instance.GetGameAct(nActID);
		GameMain.m_selectDifficulty[gameAct] = nDiff;
		PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("ActDifficulty") + gameAct, nDiff);
		int nActID2 = nActID - Define.Instance.GetGameDifficulty(nActID) + nDiff;
		this.SetEvent(nActID2);
	}

	/// <summary>
	/// Each handler hides the BG and shows the check mark of its own slot, does the reverse for the
	/// other two, then saves the choice for m_idnr.
	/// </summary>
	private void onClickNormalMode(GameObject go)
	{
		this.m_tfBG[0].gameObject.SetActive(false);
		this.m_tfBG[1].gameObject.SetActive(true);
		this.m_tfBG[2].gameObject.SetActive(true);
		this.m_tfDiffCheck[0].gameObject.SetActive(true);
		this.m_tfDiffCheck[1].gameObject.SetActive(false);
		this.m_tfDiffCheck[2].gameObject.SetActive(false);
		this.SetDiffSelctMode(this.m_idnr, 0);
	}

	private void onClickHardMode(GameObject go)
	{
		this.m_tfBG[0].gameObject.SetActive(true);
		this.m_tfBG[1].gameObject.SetActive(false);
		this.m_tfBG[2].gameObject.SetActive(true);
		this.m_tfDiffCheck[0].gameObject.SetActive(false);
		this.m_tfDiffCheck[1].gameObject.SetActive(true);
		this.m_tfDiffCheck[2].gameObject.SetActive(false);
		this.SetDiffSelctMode(this.m_idnr, 1);
	}

	private void onClickHellMode(GameObject go)
	{
		this.m_tfBG[0].gameObject.SetActive(true);
		this.m_tfBG[1].gameObject.SetActive(true);
		this.m_tfBG[2].gameObject.SetActive(false);
		this.m_tfDiffCheck[0].gameObject.SetActive(false);
		this.m_tfDiffCheck[1].gameObject.SetActive(false);
		this.m_tfDiffCheck[2].gameObject.SetActive(true);
		this.SetDiffSelctMode(this.m_idnr, 2);
	}

	/// <summary>
	/// All three badges are hidden first, so an act with no matching event ends with none shown.
	/// </summary>
	public void SetEvent(int nActID)
	{
		this.m_ObjEventGoldandExp.SetActive(false);
		this.m_ObjEventExp.SetActive(false);
		this.m_ObjEventGold.SetActive(false);
		bool flag = false;
		bool flag2 = false;
		for (int i = 0; i < iLogin.Inst.ArrEventInfo.Count; i++)
		{
			iEventInfo iEventInfo = iLogin.Inst.ArrEventInfo[i];
			// An event counts only when its ConditionValue equals nActID and it has time left.
			// Type 4 sets the gold flag and type 7 sets the exp flag, and other types are ignored.
			bool flag3 = nActID == iEventInfo.ConditionValue && iEventInfo.RemainEventSec > 0f;
			if (flag3)
			{
				bool flag4 = iEventInfo.nEventType == 4;
				if (flag4)
				{
					flag = true;
				}
				else
				{
					bool flag5 = iEventInfo.nEventType == 7;
					if (flag5)
					{
						flag2 = true;
					}
				}
			}
		}
		// When both flags are set, only the combined badge shows. A type-7-only match shows the
		// exp badge, and a type-4-only match shows the gold badge.
		bool flag6 = flag2 && flag;
		if (flag6)
		{
			bool flag7 = null != this.m_ObjEventGoldandExp;
			if (flag7)
			{
				this.m_ObjEventGoldandExp.SetActive(true);
			}
			bool flag8 = null != this.m_ObjEventGold;
			if (flag8)
			{
				this.m_ObjEventGold.SetActive(false);
			}
			bool flag9 = null != this.m_ObjEventExp;
			if (flag9)
			{
				this.m_ObjEventExp.SetActive(false);
			}
		}
		else
		{
			bool flag10 = flag2;
			if (flag10)
			{
				bool flag11 = null != this.m_ObjEventGoldandExp;
				if (flag11)
				{
					this.m_ObjEventGoldandExp.SetActive(false);
				}
				bool flag12 = null != this.m_ObjEventGold;
				if (flag12)
				{
					this.m_ObjEventGold.SetActive(false);
				}
				bool flag13 = null != this.m_ObjEventExp;
				if (flag13)
				{
					this.m_ObjEventExp.SetActive(true);
				}
			}
			else
			{
				bool flag14 = flag;
				if (flag14)
				{
					bool flag15 = null != this.m_ObjEventGoldandExp;
					if (flag15)
					{
						this.m_ObjEventGoldandExp.SetActive(false);
					}
					bool flag16 = null != this.m_ObjEventGold;
					if (flag16)
					{
						this.m_ObjEventGold.SetActive(true);
					}
					bool flag17 = null != this.m_ObjEventExp;
					if (flag17)
					{
						this.m_ObjEventExp.SetActive(false);
					}
				}
			}
		}
	}
}
