/*
 * Plays the super-mix animation and closes the panel once the animation has ended and a result is
 * flagged as received. EnterPanel takes the first animation state and resets the flags, and Update
 * then polls that state each frame. onClickAutoClose stops the animation and sends either the test
 * event or the close trigger to the auto-close button.
 */
using System.Collections;
using UnityEngine;

public class UIPanelSuperMixProcess : UIPopupPanel
{
    private GameMain m_maingame;

    public GameObject m_BtnAutoClose;
    public GameObject m_BtnAutoPrevious;

    public static MuhanDefine.iCharacterInfo _cinfo;

    /// <summary>
    /// m_animbool makes the close fire only once per entry, and m_isReceive gates it; both are
    /// cleared in EnterPanel, and m_isReceive also in OnEnable.
    /// </summary>
    private bool m_animbool;
    private bool m_isReceive;
    private AnimationState m_animstate;

    private void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;
    }

    public override void EnterPanel()
    {
        foreach (AnimationState state in animation)
        {
            m_animstate = state;
            break;
        }

        m_animbool = false;
        m_isReceive = false;
        // A start time above zero keeps Update's time == 0 test from matching before the animation
        // has run.
        m_animstate.time = 0.01f;

        m_maingame.playAudioClip("UI_Gatcha_Man.ogg", false);

        m_popuppanelEntered = true;
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    private void OnEnable()
    {
        m_isReceive = false;
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (m_animstate != null && (m_animstate.time >= m_animstate.length || m_animstate.time == 0))
        {
            if (MuhanDefine.Define.Instance.isTestMode)
                m_isReceive = true;

            if (m_animbool == false && m_isReceive == true)
            {
                m_isReceive = false;
                m_animbool = true;
                onClickAutoClose(m_BtnAutoClose);
            }
        }
    }

    public IEnumerator onEventAnimation(int intValue)
    {
        yield return new WaitForEndOfFrame();
    }

    public override void ReponseMessageBox(int clickType)
    {
        // Any button on the message box restores the previous activity.
        m_BtnAutoPrevious.SendMessage("onAnimActivityPreviousRestore");
    }

    private void onClickAutoClose(GameObject go)
    {
        if (animation != null)
            animation.Stop();

        if (MuhanDefine.Define.Instance.isTestMode)
            go.SendMessage("onBeginEvent", go, SendMessageOptions.DontRequireReceiver);
        else
        {
            m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
            go.SendMessage("onAnimActivityTriggerEvent", SendMessageOptions.DontRequireReceiver);
        }
    }
}
