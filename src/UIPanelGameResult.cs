/*
 * Shows the rewards reserved for a cleared stage, then hands off to the shared result stage panel.
 * start_gameresult resets the popup. It then either runs UpdateRewardCoupon, which picks a grid
 * layout by reward count and fills coupons one by one, or goes straight to the OK handler when
 * there are no rewards. onEventAnimation turns integer codes into coupon effects, the item-open
 * button or a placed reward result with its particle. Pressing OK hides this panel and starts the
 * result stage with the stored clear time and boss flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPanelGameResult : UIPopupPanel {
    public GameObject m_BtnOK;
    public GameObject m_BtnItemOpen;
    public GameObject[] m_Grid;
    public GameObject[] m_rewardResults;
    public GameObject m_particleCharacter;
    public GameObject m_particleGamemoney;
    public GameObject m_particleEquipment;
    public ParticleSystem[] m_couponAppear1;
    public ParticleSystem[] m_couponAppear2;
    public ParticleSystem[] m_couponAppear3;
    public ParticleSystem[] m_couponAppear4;
    public ParticleSystem[] m_couponAppear5;

    int m_cleartime;
    bool m_isClearBoss;

    GameRuns m_maingame;
    GameObject m_panelResultStage;
    /// <summary>
    /// Particle copies made for the current result; start_gameresult destroys them before the next
    /// run so effects from an earlier result do not pile up.
    /// </summary>
    List<GameObject> m_resultParticle = new List<GameObject>();

	// Use this for initialization
    void Awake() {
        OnAwake();
		
		m_maingame = GameRuns.GetGameRuns();
        m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
        m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnOK, new UIEventListener.VoidDelegate(onClickGameResultOK));
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnItemOpen, new UIEventListener.VoidDelegate(onClickItemOpen));
	}
	
    void OnEnable() {
	}
	
	void Start () {
	}

    /// <summary>
    /// Creates the result stage panel on first use under the main UI anchor, reuses it afterwards,
    /// and starts it with the stored values; the middle argument is always true here.
    /// </summary>
    void LoadandPlayResultStage()
    {
        if (m_panelResultStage == null)
        {
            if (m_panelResultStage == null)
            {
                m_panelResultStage = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelResultStage", InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform, new Vector3(0.0f, 0.0f, -111.0f));
            }
        }
        m_panelResultStage.SetActive(true);
        UIPanelGameResultStage result = m_panelResultStage.GetComponent<UIPanelGameResultStage>();
        if (result != null)
        {
            result.start_gameresult(m_cleartime, true, m_isClearBoss);
        }
    }

    /// <summary>
    /// Copies a particle prefab under a reward result object at its local origin with unit scale,
    /// and records the copy for cleanup in start_gameresult.
    /// </summary>
    void CreateRewardParticle(GameObject source, Transform parent) {
        GameObject particle = Instantiate(source) as GameObject;

        particle.SetActive(true);
        particle.transform.parent = parent;
        particle.transform.localPosition = Vector3.zero;
        particle.transform.localScale = new Vector3(1, 1, 1);

        m_resultParticle.Add(particle);
    }

    /// <summary>
    /// Places the result for reward slot ix. Type 2 uses m_rewardResults[0] with the money
    /// particle, type 3 uses [1] with the character particle, and type 4 uses [2] with the
    /// equipment particle; other types create nothing. The object is parented to the ix-th
    /// RewardResultPos object, so ix must also be below that array's length.
    /// </summary>
    void UpdateRewardResultItem(int ix) {
        GameObject[] Items = GameObject.FindGameObjectsWithTag("RewardResultPos");
        if (ix < MuhanDefine.StartGameInfo.arrReserveRewardsInfo.Count)
        {
            MuhanDefine.iReserveRewardsInfo reserveReward = MuhanDefine.StartGameInfo.arrReserveRewardsInfo[ix];
            GameObject tmprst = null;
            if (reserveReward.RewardType == 2)
            {
                tmprst = Instantiate(m_rewardResults[0]) as GameObject;
            }
            else if (reserveReward.RewardType == 3)
            {
                tmprst = Instantiate(m_rewardResults[1]) as GameObject;
            }
            else if (reserveReward.RewardType == 4)
            {
                tmprst = Instantiate(m_rewardResults[2]) as GameObject;
            }
            if(tmprst != null) {
                m_maingame.playAudioClip("UI_Get_Reward.ogg");
                tmprst.SetActive(true);
                tmprst.transform.parent = Items[ix].transform;
                tmprst.transform.localPosition = Vector3.zero;
                tmprst.transform.localScale = new Vector3(1, 1, 1);

                if (reserveReward.RewardType == 2)
                {
                    CreateRewardParticle(m_particleGamemoney, tmprst.transform);
                }
                else if (reserveReward.RewardType == 3)
                {
                    CreateRewardParticle(m_particleCharacter, tmprst.transform);
                }
                else if (reserveReward.RewardType == 4)
                {
                    CreateRewardParticle(m_particleEquipment, tmprst.transform);
                }

                // Type 2 sends the raw reward record; types 3 and 4 first build character or
                // equipment data from the item ID and send only if that succeeds. Receivers are
                // optional, so a prefab without the handler is left unchanged.
                if (reserveReward.RewardType == 2)
                {
                    tmprst.SendMessage("SerializeResult", reserveReward, SendMessageOptions.DontRequireReceiver);
                }
                else if (reserveReward.RewardType == 3)
                {
                    MuhanDefine.iCharacterInfo charInfo;
                    if (StaticData.Instance.CreateCharacter(reserveReward.ItemID, out charInfo, 0))
                    {
                        tmprst.SendMessage("SerializeResult", charInfo, SendMessageOptions.DontRequireReceiver);
                    }
                }
				else
				{
                    MuhanDefine.iEquip equip;
                    if (reserveReward.RewardType == 4 && StaticData.Instance.CreateEquipment(reserveReward.ItemID, out equip))
                    {
                        tmprst.SendMessage("SerializeResultEquip", equip, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }

        // Runs on every call, even when ix is past the reward list, so OK reappears after each
        // reveal step.
        m_BtnOK.SetActive(true);
    }

    /// <summary>
    /// Hides OK and turns on the grid at reward count minus one, so three rewards use m_Grid[2].
    /// The tag search runs after that because it finds only active objects. All found coupons are
    /// hidden, then one per reward is re-activated and filled in search order; the 0.2 second pause
    /// happens only for types 2, 3 and 4.
    /// </summary>
    IEnumerator UpdateRewardCoupon() {
        int iCount = MuhanDefine.StartGameInfo.arrReserveRewardsInfo.Count;
        m_BtnOK.SetActive(false);
        m_Grid[iCount - 1].SetActive(true);
        GameObject[] RewardCoupons = GameObject.FindGameObjectsWithTag("RewardContents");
        foreach (var Reward in RewardCoupons)
        {
            Reward.SetActive(false);
        }

        for(int i = 0; i < RewardCoupons.Length; i++) {
            GameObject coupon = RewardCoupons[i];
            if(i < iCount) {
                RewardCoupons[i].SetActive(true);
                MuhanDefine.iReserveRewardsInfo ditem = MuhanDefine.StartGameInfo.arrReserveRewardsInfo[i];
                coupon.SendMessage("SerializeResultContents", ditem, SendMessageOptions.DontRequireReceiver);

                GameObject rst = null;
                if (ditem.RewardType == 2)
                {
                    rst = Instantiate(m_rewardResults[0]) as GameObject;
                }
                else if (ditem.RewardType == 3)
                {
                    rst = Instantiate(m_rewardResults[1]) as GameObject;
                }
                else if (ditem.RewardType == 4)
                {
                    rst = Instantiate(m_rewardResults[2]) as GameObject;
                }
                if (rst != null)
                {
                    rst.SetActive(false);
                    yield return new WaitForSeconds(0.2f);
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// Hides both buttons, stores the values, destroys earlier particles and hides every grid. With
    /// an empty reward list the OK handler runs at once, so the result stage appears with no reward
    /// step.
    /// </summary>
    public void start_gameresult(int cleartime, bool isClearBoss)
    {
        m_BtnOK.SetActive(false);
        m_BtnItemOpen.SetActive(false);
        m_cleartime = cleartime;
        m_isClearBoss = isClearBoss;

        foreach (GameObject go in m_resultParticle)
        {
            DestroyImmediate(go);
        }

        foreach(var Grid in m_Grid) {
            Grid.SetActive(false);
        }

        if (MuhanDefine.StartGameInfo.arrReserveRewardsInfo.Count > 0)
        {
            StartCoroutine(UpdateRewardCoupon());
        }
        else {
            onClickGameResultOK(m_BtnOK);
        }
    }

    /// <summary>
    /// After the end of the frame, codes below 1000 reveal slot code minus 100, so 102 fills slot
    /// 2. 2000 shows the item-open button and is tested before the wider branch. Any other code of
    /// 1000 or more activates the effect at index code minus 1000 from the array chosen by reward
    /// count; with three rewards, 1001 activates m_couponAppear3[1], then the vibration animation
    /// restarts and a stomp sound plays.
    /// </summary>
    public IEnumerator onEventAnimation(int intValue)
    {
        yield return new WaitForEndOfFrame();
        int iCount = MuhanDefine.StartGameInfo.arrReserveRewardsInfo.Count;

        if (intValue < 1000)
        {
            UpdateRewardResultItem(intValue - 100);
        }
        else if (intValue == 2000)
        {
            m_BtnItemOpen.SetActive(true);
        }
        else if (intValue >= 1000)
        {
            int index = intValue-1000;
            switch (iCount - 1)
            {
                case 0: m_couponAppear1[index].gameObject.SetActive(true); break;
                case 1: m_couponAppear2[index].gameObject.SetActive(true); break;
                case 2: m_couponAppear3[index].gameObject.SetActive(true); break;
                case 3: m_couponAppear4[index].gameObject.SetActive(true); break;
                case 4: m_couponAppear5[index].gameObject.SetActive(true); break;
            }

            if (animation != null) {
                animation.Stop("Result_DefaultVib");
                animation.Play("Result_DefaultVib");
            }
            m_maingame.playAudioClip("UI_Stomp.ogg");
        }
		
        yield break;
    }

    /// <summary>
    /// Act 9000 stage 1 becomes act 1010 stage 1 before the result stage starts. Deactivating the
    /// panel first also stops any coroutine still running on it.
    /// </summary>
    void onClickGameResultOK(GameObject go) {
        m_maingame.playAudioClip("UI_Button.ogg");

        if (GameMain.m_selectAct == 9000 && GameMain.m_selectstage == 1)
        {
            GameMain.m_selectAct = 1010;
            GameMain.m_selectstage = 1;
        }

        gameObject.SetActive(false);

        LoadandPlayResultStage();
    }

    /// <summary>
    /// Plays ResultReward on the grid UpdateRewardCoupon activated, so the reward list must not be
    /// empty here.
    /// </summary>
    void onClickItemOpen(GameObject go) {
        m_maingame.playAudioClip("UI_Button.ogg");
        m_BtnItemOpen.SetActive(false);
        
        int iCount = MuhanDefine.StartGameInfo.arrReserveRewardsInfo.Count;
        m_Grid[iCount - 1].animation.Play("ResultReward");
    }
}
