/*
 * Fills the versus screen before a PvP fight and plays its music. In Awake, it sets both nicknames
 * and portraits, then sets up to three character cards per side and hides the empty slots.
 * PlayVSEffectSound loads and plays a numbered impact clip on request.
 */
using UnityEngine;

public class UIPanelIngameVSInfo : MonoBehaviour {

    public SysFontText m_strUserName;
    public UICharacterInfo[] m_userInfo;
    public SysFontText m_strEnemyName;
    public UICharacterInfo[] m_EnemyInfo;
    public UITexture m_PlayerTexture;
    public UITexture m_NPCTexture;

    private AudioClip m_Audio_BGM_Versus;
    private AudioClip m_Audio_Versus_Impact;

    /// <summary>
    /// The screen is filled before the versus music starts.
    /// </summary>
    void Awake() {
        startIngameVSInfo();
        MuhanDefine.Define.Instance.LoadAudioClipFromAssetBundle("BGM_Versus.ogg", "IngameSound.ab", out m_Audio_BGM_Versus);
        AudioManager.Instance.PlayAudioClip(m_Audio_BGM_Versus, false, true);
    }

	void Start () {
	}

    /// <summary>
    /// Runs when an asynchronous profile download finishes; a failed load keeps the current
    /// texture, and a successful one replaces it and is saved to the local cache.
    /// </summary>
    void OnProfileLoadCompleteMe(WWWImageManager.WWWObject wwwObject) {

        if (!WWWImageManager.IsSuccessWWWObject(wwwObject))
            return;

        m_PlayerTexture.mainTexture = wwwObject.Texture;
        MuhanDefine.Define.Instance.saveProfileImageToLocal(MuhanDefine.iLogin.Inst.profileURL, wwwObject.Texture);
    }

    public void startIngameVSInfo() {
        //user
        m_strUserName.Text = MuhanDefine.iLogin.Inst.nickname;
        // Names of 9 or more characters get size 13 and shorter ones get 18.
        m_strUserName.FontSize = m_strUserName.Text.Length >= 9 ? 13 : 18;
        // The player portrait is set only when the first PvP slot holds a character; a profile URL
        // longer than 3 characters takes priority over the character portrait.
        if (MuhanDefine.iLogin.Inst.ArrPvPChars[0].CharID > 0) {
            if(MuhanDefine.iLogin.Inst.profileURL.Length > 3) {
                m_PlayerTexture.mainTexture = (Texture2D)MuhanDefine.Define.Instance.GetProfileImageFromLocal(MuhanDefine.iLogin.Inst.profileURL, OnProfileLoadCompleteMe);
            } else {
                m_PlayerTexture.mainTexture = MuhanDefine.iLogin.Inst.ArrPvPChars[0].GetPortrait();
            }            
        }

        // Exactly three slots are read, so both arrays must hold at least three entries; a slot
        // with an ID of 0 or less hides its card.
        for (int i = 0; i < 3; i++) {
            if (MuhanDefine.iLogin.Inst.ArrPvPChars[i].CharID > 0) {
                m_userInfo[i].set_charinfo(MuhanDefine.iLogin.Inst.ArrPvPChars[i]);
            } else {
                if (MuhanDefine.iLogin.Inst.ArrPvPChars[i].CharID <= 0)
                    m_userInfo[i].gameObject.SetActive(false);
            }               
        }

        //npc
        m_strEnemyName.Text = MuhanDefine.iPvPBattleTeamInfo.NickName;
        m_strEnemyName.FontSize = m_strEnemyName.Text.Length >= 9 ? 13 : 18;
        if (MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].CharID > 0) {
            m_NPCTexture.mainTexture = MuhanDefine.Define.Instance.GetCharPortrait(MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].Grade, MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].strCharID, true);
        }

        for (int i = 0; i < 3; i++) {
            m_EnemyInfo[i].gameObject.SetActive(MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[i].CharID > 0);
            if (MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[i].CharID > 0) {
                m_EnemyInfo[i].set_charinfo(MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[i]);
            } else {
                m_EnemyInfo[i].gameObject.SetActive(false);
            }
        }        
    }

    /// <summary>
    /// The clip name is built from the number; for example, Impact 2 loads "UI_Versus_Impact2.ogg"
    /// from OutgameSound.ab.
    /// </summary>
    public void PlayVSEffectSound(int Impact) {
        MuhanDefine.Define.Instance.LoadAudioClipFromAssetBundle("UI_Versus_Impact" + Impact.ToString() + ".ogg",
            "OutgameSound.ab", out m_Audio_Versus_Impact);
        AudioManager.Instance.PlayAudioClip(m_Audio_Versus_Impact, false, true);
    }
}
