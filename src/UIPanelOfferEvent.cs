/*
 * Shows a pop-up that offers a shop link, and holds static checks that decide whether each kind of
 * offer appears. Each check tests its own game condition and, if that passes, ends in
 * GetSplitParser, which reads an external setting, stores the shop tab and scroll in UIPanelShop
 * statics and rolls a percent chance. The close button and Escape in Main both deactivate the
 * panel, and OnDisable then asks whichever result screen is open to show its next queued pop-up.
 * The link button queues the shop pop-up in Main, but from Ingame it loads the Main scene instead.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;

public class UIPanelOfferEvent : MonoBehaviourObject 
{
	public GameObject	m_BtnClose;
	public GameObject	m_BtnGoLink;

	void Awake ()
	{
	}

	void Start ()
	{
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnGoLink, onClickGoLink);
	}

	void OnEnable()
	{
	}

	/// <summary>
	/// Closing this pop-up hands control back to whichever result screen is open, so its next
	/// queued pop-up can show.
	/// </summary>
	void OnDisable()
	{
		UIPanelGameResultStage l_obj = FindObjectOfType<UIPanelGameResultStage>();
		if (l_obj != null)
		{
			l_obj.NextShowPopup();
		}
		else
		{
			// The failed-result screen is looked for only when no stage-result screen exists.
			UIPanelGameResultFailed l_obj2 = FindObjectOfType<UIPanelGameResultFailed>();
			if (l_obj2 != null)
			{
				l_obj2.NextShowPopup();
			}
			else
			{
				if (Define._currentScene == "Main")
				{
				}
			}
		}
	}

	void Update ()
	{
		// Escape takes the same path as the close button, so the button sound plays and the
		// OnDisable hand-off also happens.
		if (Define._currentScene == "Main" && GameMain.isEscapeKey())
		{
			onClickClose(m_BtnClose);
		}
	}


	//----------------------------------------------------------------
	void onClickClose(GameObject go)
	{
		if (Define._currentScene == "Main")
		{
			GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		}
		else if (Define._currentScene == "Ingame")
		{
			GameRuns.GetGameRuns().playAudioClip("UI_Button.ogg");	
		}

		// Deactivating the panel runs OnDisable, which advances the result screen's pop-up queue.
		gameObject.SetActive(false);
	}

	//----------------------------------------------------------------
	void onClickGoLink(GameObject go)
	{
		if (Define._currentScene == "Main")
		{
			GameMain.GetGameMain().InsertPopupToMain("20Shop", GamePopupType.None);
			onClickClose(m_BtnClose);
		}
		else if (Define._currentScene == "Ingame")
		{
			// From a battle the panel is not closed; the static entry state is set to 8,
			// finish-battle time is calculated and Main starts loading.
			GameMain._MainEnterState = 8;
			UIMainGameTimer.Instance.calc_finishbattle_time();
			GameMain.BeginLoadingScene("Main");
		}
	}

	/// <summary>
	/// Reads a setting shaped like "[tab, scroll, percent]", for example "[2, 0.5, 30]". It stores
	/// tab 2 and scroll 0.5 for the shop, then returns true with a 30% chance. Without a comma it
	/// returns false. A malformed number throws.
	/// </summary>
	static private bool GetSplitParser(string key)
	{
		string str = Define.Instance.ExternValue.Get(key);
		if (str.Contains(","))
		{
			str = str.Replace("[", string.Empty);
			str = str.Replace("]", string.Empty);
			str = str.Replace(" ", string.Empty);
			string[] res = str.Split(',');
			// The shop statics are written before the roll, so they change even when false is
			// returned.
			UIPanelShop._TabValue = int.Parse(res[0]);
			UIPanelShop._ScrollValue = float.Parse(res[1]);
			int l_Random = int.Parse(res[2]);

			// Range(0,100) gives 0..99, so a percent of 0 never shows the offer and 100 always
			// does.
			if (UnityEngine.Random.Range(0, 100) < l_Random)
			{
				return true;
			}
		}
		return false;
	}

	//----------------------------------------------------
	static public bool isOfferWindowLevelUp(iCharacterInfo[] cinfo)
	{
		// Needs isClearStage(1010, 10) to be positive and a level-1 character among the first
		// three entries, so cinfo must hold at least three.
		if (iLogin.Inst.isClearStage(1010, 10) > 0)
		{
			if (cinfo[0].Lev == 1 || cinfo[1].Lev == 1 || cinfo[2].Lev == 1)
			{
				if (GetSplitParser("OfferLevelUp"))
				{
					return true;
				}
			}
		}
		return false;
	}

	//----------------------------------------------------
	static public bool isOfferWindowMonth()
	{
		// The saved flag must be positive, and owning period product 901 keeps the flag and
		// suppresses the offer.
		int nGet = PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("EPRODUCT_Monthly"), 0);
		if (nGet > 0)
		{
			foreach (CPeriodProductInfo l_Info in iLogin.Inst.ArrPeriodProductInfo)
			{
				if (l_Info.i32ProductID == 901)
				{
					return false;
				}
			}
		}
		else
		{
			return false;
		}

		// The flag is cleared before the roll, so each time it is set it leads to at most one
		// roll.
		PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("EPRODUCT_Monthly"), 0);
		if (GetSplitParser("OfferMonth"))
		{
			return true;
		}
		return false;
	}

	//----------------------------------------------------
	static public bool isOfferWindowExpBoost()
	{
		int nGet = PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("EPRODUCT_ExpBoost"), 0);
		if (nGet > 0)
		{
			// Same pattern as the monthly check, except that an active buff of type 6 suppresses
			// the offer.
			foreach (iBuffInfo l_Info in iLogin.Inst.ArriBuffInfo)
			{
				if (l_Info.BuffType == 6)
				{
					return false;
				}
			}
		}
		else
		{
			return false;
		}

		PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("EPRODUCT_ExpBoost"), 0);
		if (GetSplitParser("OfferExpBoost"))
		{
			return true;
		}
		return false;
	}

	//----------------------------------------------------
	static public bool isOfferWindowAwakenMat1()
	{
		if (StartGameInfo.GameType != EGAME_TYPE.eGameType_SpecialMode)
		{
			return false;
		}

		// The counter resets once it reaches 3, whether or not the roll succeeds.
		if (GameMain._SpecialStageBattleCount >= 3)
		{
			GameMain._SpecialStageBattleCount = 0;
			if (GetSplitParser("OfferAwakenMat1"))
			{
				return true;
			}
		}
		return false;
	}

	//----------------------------------------------------
	static public bool isOfferWindowAwakenMat2()
	{
		// The counter resets only when both the count and the rank condition hold.
		if (GameMain._ArenaBattleCount >= 2 && iLogin.Inst.RankofRankingArena <= 500)
		{
			GameMain._ArenaBattleCount = 0;
			if (GetSplitParser("OfferAwakenMat2"))
			{
				return true;
			}
		}
		return false;
	}

	//----------------------------------------------------
	static public bool isOfferWindowSkillUp()
	{
		if (StartGameInfo.GameType != EGAME_TYPE.eGameType_StoryMode)
		{
			return false;
		}

		iCharacterInfo[] cinfo = iLogin.Inst.ArrJoinChars;

		// At least one of the first three joined characters needs grade 5 or above, and any skill
		// on any joined character with a skill stone ID above zero cancels the offer.
		if (cinfo[0].Grade >= 5
		|| cinfo[1].Grade >= 5
		|| cinfo[2].Grade >= 5)
		{
			for (int i = 0; i < cinfo.Length; i++)
			{
				foreach (System.Collections.Generic.KeyValuePair<int, CSkillInfo> kvp in cinfo[i].Skill)
				{
					if (kvp.Value.i32SkillStoneID > 0)
					{
						return false;
					}
				}
			}

			if (GetSplitParser("OfferSkillUp"))
			{
				return true;
			}
		}
		return false;
	}
}
