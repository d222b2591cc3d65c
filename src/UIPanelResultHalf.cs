/*
 * Plays a mid-stage reward banner after an NPC step is cleared, then resumes play.
 * start_gameresult_half finds the reserved reward for that step and passes it to m_rewards. It
 * then starts the "ResultHalf" animation, and Update closes the panel when that clip ends.
 * stop_halfpanel restores game speed and calls Half_Resume. An animation event refreshes the shown
 * reward count.
 */
using UnityEngine;
using MuhanDefine;

public class UIPanelResultHalf : MonoBehaviourObject
{
	public GameObject	m_rewards;
	
    bool	m_beginhalf		= false;
    int     m_curNPCClear   = 0;
    
	GameRuns	m_maingame;

	void Awake()
	{
		m_maingame = GameRuns.GetGameRuns();
	}
	
	void Start()
	{
	}
	
	void OnEnable()
	{
        
	}
	
    void stop_halfpanel()
    {
        m_beginhalf = false;
        
        // Restores 1.5x time scale when fast in-game speed is on, otherwise normal speed.
        if(Define.Instance.InGameSpeed) Time.timeScale = 1.5f;
        else Time.timeScale = 1.0f;
        
        InGameSystem.Instance.Half_Resume();
        
        gameObject.SetActive(false);    
    }
    
	void Update()
	{
        if ( m_beginhalf == true )
        {
            AnimationState aniState = animation["ResultHalf"];
            
            // The time is started at 0.001 so this zero check cannot end the banner on its first
            // frame.
            if (aniState.time >= aniState.length || aniState.time == 0.0f)
            {
                stop_halfpanel();
			}			
		}
	}

	public void start_gameresult_half(int clearNPCIndex)
	{
        // Ignores non-positive indices and calls made while a banner is already running.
        if ( clearNPCIndex <= 0 || m_beginhalf == true ) 
            return;

        m_curNPCClear = clearNPCIndex;
        
		m_beginhalf = true;

        bool fHave = false;

        if ( StartGameInfo.arrReserveRewardsInfo.Count > 0 )
            foreach ( iReserveRewardsInfo info in StartGameInfo.arrReserveRewardsInfo )
            {
                // Reward steps are zero-based, so clearing NPC index 3 matches ClearNPCStep 2.
                if ( info.ClearNPCStep == (clearNPCIndex-1) )
                {
	                // Stage gold and player exp rewards break without setting fHave, so no banner
	                // is shown for them.
	                if (info.RewardType == (int) SytaLin.EREWARD_TYPE.eRewardType_StageGold || info.RewardType == (int) SytaLin.EREWARD_TYPE.eRewardType_StagePlayerExp)
		                break;
		
                    fHave = true;


                    m_rewards.SendMessage("SerializeResultContents", info, SendMessageOptions.DontRequireReceiver);
                    break;
                }
            }

        if (fHave == false)
        {
            stop_halfpanel();
            return;
        }

        if (animation != null)
	    {		
		    m_maingame.playAudioClip("UI_Get_Reward.ogg");
		    animation.Stop();
            animation.Play("ResultHalf");
            animation["ResultHalf"].time = 0.001f;
	    }
	}

    public void onEventAnimation(int idx)
    {
        if (idx == 10)
        {
            int nRewardCount = StartGameInfo.GetCurrentCouponCount(m_curNPCClear - 1);

            // Event 10 uses the same zero-based step as the reward lookup.
            InGameSystem.Instance.RefreshReward(nRewardCount);
        } 
    }
}
