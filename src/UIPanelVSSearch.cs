/*
 * Plays the matchmaking search animation and reveals the enemy that was found. Animation events
 * drive it: at event 900 it pauses unless ReceivedPacket has already come, and ReceivedPacket
 * resumes it. Once SetEnemyInfo has also run, Update shows the enemy and swaps the search loop
 * sound for the hooked sound. Event 1000 starts a 2-second exit timer; when it ends, the activity
 * flag is cleared and the object is deactivated unless SetActivityObjectType(true) was called.
 */
using UnityEngine;
using System.Collections;

using MuhanDefine;

public class UIPanelVSSearch : MonoBehaviour
{
    public UITexture m_userPortrait;
    public UITexture m_enemyPortrait;
    public SysFontText m_strUserName;
    public SysFontText m_strEnemyName;
	public GameObject m_objEnemyInfo;

	bool m_isReceivePacket;
	float m_timer_exit;
	bool m_isPast900;
	bool m_isSetEnemy;
	GameMain m_maingame;
	bool m_isSnd28;

	bool m_activity;
	bool m_isDisableActive;

    void Awake()
    {
        m_maingame = GameMain.GetGameMain();
    }

	void OnEnable()
	{
		animation.enabled = true;
		m_isReceivePacket = false;
		m_isPast900 = false;
		m_isSetEnemy = false;
		// True while the loop sound plays, so OnDisable stops the sound only if Update has not
		// already stopped it.
		m_isSnd28 = true;
		m_activity = true;
		m_isDisableActive = false;
		m_objEnemyInfo.SetActive(false);
		m_maingame.playAudioClip("UI_Versus_Search_Loop.ogg", true);
	}

	void OnDisable()
	{
		if(m_isSnd28) {
			m_maingame.stopAudioClip("UI_Versus_Search_Loop.ogg");
		}
	}

	public bool GetActivityObject()
	{
		return m_activity;
	}

	public void SetActivityObjectType(bool isDisable){
		m_isDisableActive = isDisable;
	}

	void Update()
	{
		if(m_timer_exit > 0.0f) {
			m_timer_exit -= Time.deltaTime;
			if(m_timer_exit <= 0.0f) {
				m_timer_exit = 0.0f;
				m_activity = false;
				if(!m_isDisableActive) {
					gameObject.SetActive(false);
				}
			}
		}
		
		if(m_isSetEnemy && m_isPast900){
			m_isPast900 = false;
			m_isSetEnemy = false;
			m_objEnemyInfo.SetActive(true);
			m_isSnd28 = false;
			m_maingame.stopAudioClip("UI_Versus_Search_Loop.ogg");
			m_maingame.playAudioClip("UI_Versus_Search_Hooked.ogg", false);
		}
	}
	void OnProfileLoadCompleteMe(WWWImageManager.WWWObject wwwObject)
	{
		if(!WWWImageManager.IsSuccessWWWObject(wwwObject)) {
			return;
		}
		m_userPortrait.mainTexture = wwwObject.Texture;
		Define.Instance.saveProfileImageToLocal(iLogin.Inst.profileURL, wwwObject.Texture);		
	}

	public void SetUserInfo(string strName, iCharacterInfo ib, int userLv)
	{
		// A profile URL longer than 3 characters loads the profile image from the local store, and
		// OnProfileLoadCompleteMe saves one that is downloaded; otherwise the given character's
		// portrait is used.
		if(iLogin.Inst.profileURL.Length > 3) {
			m_userPortrait.mainTexture = Define.Instance.GetProfileImageFromLocal(iLogin.Inst.profileURL, OnProfileLoadCompleteMe);
		} else {
			m_userPortrait.mainTexture = ib.GetPortrait();
		}
		
        m_strUserName.Text = strName;
	}

    public void SetEnemyInfo(string strName, iCharacterInfo ib)
    {
		m_isSetEnemy = true;
       	// The portrait depends on the shared team's first CharID rather than on ib; the name is
       	// set either way.
       	if(iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].CharID > 0) {
       		m_enemyPortrait.mainTexture = ib.GetPortrait();          
        }
       	m_strEnemyName.Text = strName;
    }

	public IEnumerator onEventAnimation(int intValue)
	{
		// Waits for the end of the frame before handling the event.
		yield return new WaitForEndOfFrame();
		if(intValue == 900) {
			m_isPast900 = true;
			if(!m_isReceivePacket) {
				animation.enabled = false;
			}
		} else if(intValue == 1000) {
			m_timer_exit = 2;
		}
	}

	public void ReceivedPacket()
	{
		m_isReceivePacket = true;
		animation.enabled = true;
	}
}
