/*
 * Offers five buttons, each showing a distinct random character from the revenge-stress table, and
 * records the player's pick in static fields for other screens. UpdateDisplay shuffles the five
 * character objects under the five buttons and gives each object a character id drawn without
 * replacement. A click maps the button to its character object, then to its id and localized
 * speech line, and triggers the button's animation.
 */
using UnityEngine;
using System.Collections.Generic;

using SytaLin;
using MuhanDefine;

public class UIPanelStressCharacter : UIPopupPanel
{
    /// <summary>
    /// Static values shared with other screens; Awake clears the two input strings.
    /// </summary>
    public static string _InputUserMessage = string.Empty;
    public static string _InputUserName = string.Empty;
    public static string _SpeechNPCMessage = string.Empty;

    public static int _SelectCharacterID;
    public static int _SelectIndex;


    public GameObject m_BtnClose;
    public GameObject m_BtnRefresh;

    public GameObject[] m_BtnStressCharacter;
    public GameObject[] m_objCharacters;

    public UITexture[] m_texPortrait;

    private GameMain m_maingame;

    /// <summary>
    /// Indexed by character-object position, not by button position.
    /// </summary>
    int[] m_characterIdnr = new int[5];

    /// <summary>
    /// Maps each button position to the character-object index placed under it.
    /// </summary>
    int[] m_index = new int[5];

    /// <summary>
    /// Pool of character ids still available in the current draw, rebuilt on every UpdateDisplay.
    /// </summary>
    List<int> m_arrList = new List<int>();

    
    /// <summary>
    /// 1. 이벤트 연결.
    /// 2. 처리
    /// </summary>
    void Awake()
    {
        OnAwake();
        
        m_maingame = GameMain.GetGameMain();
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
        Define.Instance.AddClickEventListener(m_BtnRefresh, onClickRefresh);

        for( int i = 0 ; i < 5 ; ++i )
            Define.Instance.AddClickEventListener(m_BtnStressCharacter[i], onClickCharacterContents);

        _InputUserMessage = string.Empty;
        _InputUserName = string.Empty;
    }

    public override void EnterPanel()
    {
        UpdateDisplay();

        m_popuppanelEntered = true;
    }

    void UpdateDisplay()
    {
        List<int> _index = new List<int>();
        for ( int i = 0; i < 5; ++i)
            _index.Add( i );

        // 랜덤캐릭터를 세팅한다.
        m_arrList.Clear();
        foreach (iRevengeStress pair in StaticData.Instance.GetRevengestress)
        {
            m_arrList.Add(pair.CharID);
        }

        // Each pass moves a random remaining object under button i. For example, if object 3 is
        // drawn first, m_index[0] becomes 3 and the remaining objects are 0, 1, 2 and 4.
        for (int i = 0; i < 5; ++i)
        {
            int _indexIndex = UnityEngine.Random.Range(0, _index.Count);
            int __index = _index[_indexIndex];

            m_objCharacters[__index].transform.parent = m_BtnStressCharacter[i].transform;
            m_objCharacters[__index].transform.localPosition = Vector3.zero;
            m_objCharacters[__index].transform.localScale = Vector3.one;


            // The table must hold at least five characters, because each of the five draws removes
            // one from the pool.
            m_characterIdnr[__index] = GetRandomCharacter();

            m_index[i] = __index;
            StaticData.iMuhan_BT_Char _CharData;
            // The portrait is set only when the id is found in the character table; otherwise the
            // old texture stays.
            if (StaticData.Instance.GetMuhan_BT_Char(m_characterIdnr[__index], out _CharData))
                m_texPortrait[__index].mainTexture = Define.Instance.GetCharPortrait(_CharData.BaseGrade, _CharData.strID, false);


            _index.RemoveAt(_indexIndex);
        }
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    public override void ReponseMessageBox(int clickType)
    {
    }

    public override void DidEndedExitAnim()
    {

    }

    private int GetRandomCharacter()
    {
        // The drawn id is removed, so one UpdateDisplay never gives two objects the same
        // character.
        int ridx = UnityEngine.Random.Range(0, m_arrList.Count);
        // 뽑지 않은 캐릭터를 세팅.
        int id = m_arrList[ridx];
        m_arrList.RemoveAt(ridx);

        return id;
    }

    void onClickClose(GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg", false);
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    void onClickRefresh(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg", false);

        UpdateDisplay();
    }

    void onClickCharacterContents(GameObject go)
    {
        if (Define.Instance.isTestMode)
            return;

        m_maingame.playAudioClip("UI_Button.ogg", false);
        StartGameInfo.GameType = EGAME_TYPE.eGameType_BreakDownStressForNPC;

        for (int i = 0; i < 5; ++i)
        {
            if( go == m_BtnStressCharacter[i] )
            {
                // The button index goes through m_index to the object index, and from there to the
                // character id assigned to that object.
                _SelectIndex = m_index[i];
                _SelectCharacterID = m_characterIdnr[m_index[i]];
                // The description is looked up by the chosen character id within GetRevengestress.
                foreach (iRevengeStress pair in StaticData.Instance.GetRevengestress)
                {
                    if (pair.CharID == _SelectCharacterID)
                    {
                        _SpeechNPCMessage = Localization.instance.Get(pair.DescKey);
                        break;
                    }
                }
                // The clicked button receives the animation trigger message after the selection
                // statics are set.
                go.SendMessage("onAnimActivityTriggerEvent" );
                break;
            }
        }
    }
}
