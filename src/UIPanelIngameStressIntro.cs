/*
 * Plays the sticker intro: at Start it fills in the selected sticker's contents and plays its
 * sound. While enabled, it enables a collider and raises a static flag that others read through
 * IsStressIntro. An intro event or disabling clears both.
 */
using UnityEngine;

public class UIPanelIngameStressIntro : MonoBehaviour {

    private static bool bIsStressIntro = false;

    public UIPanelStressContents m_contents;

    public BoxCollider m_BoxCollider;

    GameRuns m_maingame;

    public static bool IsStressIntro() {
        return bIsStressIntro;
    }

    void Awake() {
        m_maingame = GameRuns.GetGameRuns();
    }

	void Start () {
        MuhanDefine.iBreakDownStress val;
        if(StaticData.Instance.GetBreakDownStress.TryGetValue(UIPanelStress._SelectStickerID, out val)) {
            m_contents.initialize(val);
        }

        m_maingame.playAudioClip("UI_StressTapa_Sticker.ogg");
	}

    public void onAnimationEvent(int intValue) {
        if(intValue == 1000) {
        }
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the handler attached only while the
    /// panel is active.
    /// </summary>
    void OnEnable() {
        InGameAnimationEvent.MSG_INTRO_EVENT += MSG_INTRO_EVENT;
        bIsStressIntro = true;
        m_BoxCollider.enabled = true;
    }

    void OnDisable() {
        InGameAnimationEvent.MSG_INTRO_EVENT -= MSG_INTRO_EVENT;
        m_BoxCollider.enabled = false;
        bIsStressIntro = false;
    }

    /// <summary>
    /// Any intro event, whatever bOn is, ends the intro state early without disabling the panel.
    /// </summary>
    void MSG_INTRO_EVENT(bool bOn) {
        m_BoxCollider.enabled = false;
        bIsStressIntro = false;
    }    
}
