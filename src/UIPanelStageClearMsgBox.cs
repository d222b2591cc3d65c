/*
 * Shows the act-clear message announcing which difficulty was unlocked, with optional Facebook and
 * Twitter boast buttons. OnEnable builds the message and the boast image path from the selected
 * act's difficulty. It shows the social buttons only when the external config and
 * Define._isSocialBoast both allow them. The post handlers build localized text and pass it to
 * GameRuns. OK advances the popup queue of the first in-game result panel found, then hides this
 * box.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;

public class UIPanelStageClearMsgBox : MonoBehaviour
{
	public GameObject m_BtnOk;
	public UILabel m_strMsg;
	public GameObject m_BtnFacebookPost;
	public GameObject m_BtnTwitterPost;
	public UILabel m_strTwitterPostReward;
	public UILabel m_strFacebookPostReward;
	
	GameRuns m_maingame;
	/// <summary>
	/// Set in OnEnable to the banner base address plus the image for the current difficulty.
	/// </summary>
	private string strBoastFileName = string.Empty;
    const string strBannerNoticeAddress = "http://event.example:25000/bannerNotice/";
    const string strBoastNormalFileName = "Story_Nor.jpg";
    const string strBoastHardFileName = "Story_Hard.jpg";
    const string strBoastHellFileName = "Story_Hell.jpg";
	int m_nAct;

    string m_strDiff = string.Empty;
	void Awake()
	{
		m_maingame = GameRuns.GetGameRuns();
		Define.Instance.AddClickEventListener(m_BtnOk, onClickOK);
		Define.Instance.AddClickEventListener(m_BtnFacebookPost, onClickFBPost);
		Define.Instance.AddClickEventListener(m_BtnTwitterPost, onClickTWPost);
	}
	void Start() {
	}
	void Update() {
		
	}

	void OnEnable()
	{
		// Both the external "EnableBoastFunction" flag and Define._isSocialBoast must be on;
		// otherwise both buttons are hidden.
		if(Define.Instance.ExternValue.GetBoolean("EnableBoastFunction")
		   && Define._isSocialBoast)
		{
			m_BtnFacebookPost.SetActive(true);
			m_BtnTwitterPost.SetActive(true);
			
			// The reward labels show the config strings as they are.
			m_strFacebookPostReward.text = Define.Instance.ExternValue.Get("FacebookBoastGold");
			m_strTwitterPostReward.text = Define.Instance.ExternValue.Get("TwitterBoastGold");
		}
		else
		{
			m_BtnFacebookPost.SetActive(false);
			m_BtnTwitterPost.SetActive(false);
		}
		
		int diff = Define.Instance.GetGameDifficulty(GameMain.m_selectAct);
		m_nAct = Define.Instance.GetGameAct(GameMain.m_selectAct);

        string strUnlockDifficulty = string.Empty;
		// Difficulty 0 and 1 name the next level as unlocked, while 2 uses a text key with no next
		// level. Any other value leaves the message empty and keeps the previous image path.
		switch(diff)
		{
		case 0:
			{
				strBoastFileName = strBannerNoticeAddress + strBoastNormalFileName;
                string strCurrentDifficulty = Localization.instance.Get("Normal");
                string strUnlockedDifficulty = Localization.instance.Get("Hard");
                strUnlockDifficulty = Localization.instance.Get("NewDifficultyUnlocked", m_nAct, strCurrentDifficulty, strUnlockedDifficulty);
				// m_strDiff keeps the localized current difficulty for the boast texts.
				m_strDiff = strCurrentDifficulty;
			}
			break;
		case 1:
			{
                strBoastFileName = strBannerNoticeAddress + strBoastHardFileName;
                string unlockedDifficulty = Localization.instance.Get("Hell");
                string currentDifficutly = Localization.instance.Get("Hard");
                strUnlockDifficulty = Localization.instance.Get("NewDifficultyUnlocked", m_nAct, currentDifficutly, unlockedDifficulty);
				m_strDiff = currentDifficutly;
			}
			break;
		case 2:
			{
				strBoastFileName = strBannerNoticeAddress + strBoastHellFileName;
                string currentDifficutly = Localization.instance.Get("Hell");
                strUnlockDifficulty = Localization.instance.Get("NewDifficultyUnlocked_Hell", m_nAct, currentDifficutly);
				m_strDiff = currentDifficutly;
			}
			break;
		}
		
		m_strMsg.text = strUnlockDifficulty;
	}
    
	void onClickFBPost(GameObject go)
	{
		// When not logged in, the press only starts the Facebook login; the user must press again
		// to post.
		if(FB.IsLoggedIn)
		{	
			string boast_title = Localization.instance.Get("BoastGameName");
			string caption = Localization.instance.Get("BoastStoryMode_FB_Title", m_nAct, m_strDiff);
			string boast_msg = string.Empty;
			
			// Only the English text takes the player's first name as an extra format argument.
			if(Localization.instance.currentLanguage == "English")
			{
				string userName = FacebookManager.Instance.FirstName;
				boast_msg = Localization.instance.Get("BoastStoryMode_FB_Desc", m_nAct, m_strDiff, userName);
			}
			else
			{
				boast_msg = Localization.instance.Get("BoastStoryMode_FB_Desc", m_nAct, m_strDiff);	
			}
            m_maingame.onPostFbBoast(gameObject, EBOAST_TYPE.ActClear, caption, boast_title, boast_msg, strBoastFileName);
        }
		else
			m_maingame.LoginFacebook();
	}
	
	void onClickTWPost(GameObject go)
	{
		string msg = Localization.instance.Get("BoastStoryMode_Twitter", m_nAct, m_strDiff);
		string suffix = Define.Instance.ExternValue.Get("TwitterPost_Suffix");
		// A config-defined suffix is appended to every tweet.
		msg += suffix;
        m_maingame.onPostTwBoast(gameObject, EBOAST_TYPE.ActClear, msg, strBoastFileName);
		
	}
	
	void onPostTWBoastComplete()
	{
		// Hides the button after a post. OnEnable shows it again the next time the box opens.
		m_BtnTwitterPost.SetActive(false);
	}

	void onPostFBBoastComplete()
	{
		m_BtnFacebookPost.SetActive(false);
	}
	
	void onClickOK(GameObject obj)
	{
		// Outside the Ingame scene the box only hides itself.
		if(Define._currentScene == "Ingame")
		{
			// Panels are tried in order stage, stress, VS, failed, and only the first one found is
			// advanced.
			UIPanelGameResultStage CS_result_stage = GameObject.FindObjectOfType(typeof(UIPanelGameResultStage)) as UIPanelGameResultStage;
			if(CS_result_stage != null)
				CS_result_stage.NextShowPopup();
			else
			{
				UIPanelResultStress CS_result_stress = GameObject.FindObjectOfType(typeof(UIPanelResultStress)) as UIPanelResultStress;
				if(CS_result_stress != null)
					CS_result_stress.NextShowPopup();
				else
				{
					UIPanelGameResultVS CS_result_VS = GameObject.FindObjectOfType(typeof(UIPanelGameResultVS)) as UIPanelGameResultVS;
					if(CS_result_VS != null)
						CS_result_VS.NextShowPopup();
                    else
                    {
                        UIPanelGameResultFailed CS_result_fail = GameObject.FindObjectOfType(typeof(UIPanelGameResultFailed)) as UIPanelGameResultFailed;
                        if (CS_result_fail != null)
                            CS_result_fail.NextShowPopup();
                    }
				}
			}
		}
		// Always hides the box, whether or not a result panel was found.
		this.gameObject.SetActive(false);
	}
}
