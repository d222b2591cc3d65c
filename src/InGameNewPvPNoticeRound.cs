/*
 * Shows the round-intro screen for a five-slot team battle. On Start it fills the player's and
 * opponent's character panels from shared team data and hides empty slots. The public methods read
 * the current round index from the in-game rule and use it to choose which entry of each per-round
 * array to mark, animate or light. Sounds are loaded by file name from asset bundles into fields
 * and then played. Each per-round array needs an entry for every round index in use, and SetRound
 * reads five.
 */
using UnityEngine;
using SytaLin;
using GarmeLia.Common;

public class InGameNewPvPNoticeRound : MonoBehaviour
{
    /// <summary>
    /// Clip name that PlaySubAnimation plays on both the player and NPC round animations.
    /// </summary>
    const string m_StrRoundMatch = "IngameRoundMatch";
    const string m_StrIngameMsgReadyGoRank = "IngameMsgReadyGoRank";

    public UICharacterInfo[] m_userInfo;
    public UICharacterInfo[] m_EnemyInfo;

    public ParticleSystem[] m_ParFireEffectMain;
    public ParticleSystem[] m_ParFireEffectSub;

    public Animation[] m_AniRoundMatchPlayer;
    public Animation[] m_AniRoundMatchNPC;

    public InGameSetNewPvPBattleRoundMatch[] m_SetPlayerRoundMatch;
    public InGameSetNewPvPBattleRoundMatch[] m_SetNPCRoundMatch;

    public GameObject[] m_objRoundCount;

    public InGameAnimationControl m_AniMainNewPvPBattle;
    
    AudioClip m_Audio_BGM_Versus;
    AudioClip m_Audio_Versus_Impact;
    AudioClip m_Audio_Voice_Round;
    AudioClip m_Audio_Go;

    void Awake()
    {
    }

    void Start()
    {
        SetUserData();
    }

    void SetUserData()
    { 
        // All five slots are read, so both source arrays and m_userInfo need at least five
        // entries; a CharID of zero or less marks an empty slot, whose panel is hidden.
        for(int i=0; i<5; i++)
        {
            if (MuhanDefine.iLogin.Inst.ArrArenaOffenseChars[i].CharID > 0)
            {
                m_userInfo[i].set_charinfo(MuhanDefine.iLogin.Inst.ArrArenaOffenseChars[i]);
            }
            else
            {
                m_userInfo[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < 5; i++)
        {
            // The panel becomes active only when the slot holds a character, so a panel hidden
            // earlier shows again once its slot is filled.
            m_EnemyInfo[i].gameObject.SetActive(MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[i].CharID > 0);
            if (MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[i].CharID > 0)
            {
                m_EnemyInfo[i].set_charinfo(MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[i]);
            }
            else
            {
                m_EnemyInfo[i].gameObject.SetActive(false);
            }                    
        }
    }

    public void SetRound()
    {
        // BattleRoundCount serves as a zero-based index, so a value of 2 selects the third round's
        // markers.
        int iRoundindex = InGameSystem.Instance.InGameRule.BattleRoundCount;
        for (int i = 0; i < 5; i++)
        {
            if (i == iRoundindex)
            {
                // Round 0 has no earlier result; later rounds mark the previous entry, e.g. at
                // index 2 entry 1 is shown as won by the player when Winner is Player, otherwise
                // by the NPC side.
                if (i != 0)
                {
                    //승자 표시
                    if (InGameSystem.Instance.InGameRule.Winner == InGameUser.Player)
                    {
                        m_SetPlayerRoundMatch[i - 1].SetResultRound(true);
                        m_SetNPCRoundMatch[i - 1].SetResultRound(false);
                    }
                    else
                    {
                        m_SetPlayerRoundMatch[i - 1].SetResultRound(false);
                        m_SetNPCRoundMatch[i - 1].SetResultRound(true);
                    }
                }

                m_SetPlayerRoundMatch[i].SetCurrentActiveMatch(true);
                m_SetNPCRoundMatch[i].SetCurrentActiveMatch(true);
                m_objRoundCount[i].SetActive(true);
            }
            else
            {
                // Every other round is switched off, so after each call only the current round's
                // markers are active.
                m_SetPlayerRoundMatch[i].SetCurrentActiveMatch(false);
                m_SetNPCRoundMatch[i].SetCurrentActiveMatch(false);
                m_objRoundCount[i].SetActive(false);
            }
        }
    }
       
    void Update()
    {
    }

    public void PlayFireEffect()
    {
        int iRoundindex = InGameSystem.Instance.InGameRule.BattleRoundCount;
        // Clearing before Play drops leftover particles so the effect restarts from empty.
        m_ParFireEffectMain[iRoundindex].Clear();
        m_ParFireEffectSub[iRoundindex].Clear();

        m_ParFireEffectMain[iRoundindex].Play();
        m_ParFireEffectSub[iRoundindex].Play();        
    }

    public void PlayMainAnimation()
    {
        MuhanDefine.Define.Instance.LoadAudioClipFromAssetBundle("BGM_Versus.ogg", "IngameSound.ab", out m_Audio_BGM_Versus);
        AudioManager.Instance.PlayAudioClip(m_Audio_BGM_Versus, false, true);

        // Adds impact sound variant 1 over the versus music.
        PlayVSEffectSound(1);

        m_AniMainNewPvPBattle.Play(m_StrIngameMsgReadyGoRank);
        PlaySubAnimation();
    }

    public void StopMainAnimation()
    {
        m_AniMainNewPvPBattle.Stop();
    }

    void PlaySubAnimation()
    {
        int iRoundindex = InGameSystem.Instance.InGameRule.BattleRoundCount;
        m_AniRoundMatchPlayer[iRoundindex].Play(m_StrRoundMatch);
        m_AniRoundMatchNPC[iRoundindex].Play(m_StrRoundMatch);
    }

    public void PlayVSEffectSound(int Impact)
    {
        // The number picks the file, e.g. Impact 2 loads "UI_Versus_Impact2.ogg", and it comes
        // from the out-game bundle rather than the in-game one.
        MuhanDefine.Define.Instance.LoadAudioClipFromAssetBundle("UI_Versus_Impact" + Impact.ToString() + ".ogg", "OutgameSound.ab", out m_Audio_Versus_Impact);
        AudioManager.Instance.PlayAudioClip(m_Audio_Versus_Impact, false, true);
    }

    public void PlayRoundSound()
    {
        // Adding one turns the zero-based round into the file number, so round index 0 loads
        // "UI_Voice_Round1.ogg".
        MuhanDefine.Define.Instance.LoadAudioClipFromAssetBundle("UI_Voice_Round" + (InGameSystem.Instance.InGameRule.BattleRoundCount + 1).ToString() + ".ogg", "IngameSound.ab", out m_Audio_Voice_Round);
        AudioManager.Instance.PlayAudioClip(m_Audio_Voice_Round, false, true);
    }

    public void PlayStart()
    {
        MuhanDefine.Define.Instance.LoadAudioClipFromAssetBundle("IN_037.ogg", "IngameSound.ab", out m_Audio_Go);
        AudioManager.Instance.PlayAudioClip(m_Audio_Go, false, true);
    }
}
