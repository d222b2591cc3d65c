using UnityEngine;
using System;
using System.Collections.Generic;
using MuhanDefine;

/// <summary>
/// 메인 채팅메시지를 보여주는 UI
/// 
/// 게임내 메인 채팅 메세지 판넬. 게임내 채팅메시지 창은 여기에서 관리하는 것으로 한다.
/// </summary>

public class UIPanelIngameChat : MonoBehaviour
{
    public GameObject m_chatContentsObject = null;
    public UILabel m_strChatMsgLabel = null;    

    private float m_fChatMsgFadeoutTimer = 0.0f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        UpdateChatObject();
    }

    /// <summary>
    /// 이 판넬이 열릴때에는.. 서버서 채팅 메시지를 까먹지 않도록 처리한다
    /// </summary>
    void OnEnable()
    {
        UIMainChatSystem.Instance.m_bClearBackgroundMsg = true;
    }

    /// <summary>
    /// 이 판넬인 닫힐때는 보통 인게임이 시작되었을 때 이므로, 그 때 까주는걸 허용한다.
    /// </summary>
    void OnDisable()
    {
        // Cleared only while this panel is disabled; enabling it sets the flag again so background
        // messages are kept while the panel is shown.
        UIMainChatSystem.Instance.m_bClearBackgroundMsg = false;
    }

    /// <summary>
    /// 채팅 오브젝트를 열었다 닫았다의 기능을 수행한다
    /// </summary>
    private void UpdateChatObject()
    {
        // Zero means idle. A positive timer counts down each frame and keeps the chat object shown
        // until it reaches zero, then hides it. Update calls this method each frame, so the
        // timer runs while this component is active.
        if (m_fChatMsgFadeoutTimer > 0.0f)
        {
            m_fChatMsgFadeoutTimer -= Time.deltaTime;
            if (m_fChatMsgFadeoutTimer <= 0.0f)
            {
                m_fChatMsgFadeoutTimer = 0.0f;
                m_chatContentsObject.SetActive(false);

            }
            else
            {
                // Re-activate only when hidden, so a new message arriving during the countdown
                // shows the object again without toggling it every frame.
                if (m_chatContentsObject.activeSelf == false)
                {
                    m_chatContentsObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 서버로부터 날라온 메시지를 처리한다.
    /// </summary>
    /// <param name="dict"></param>
    public void ReceivevSocketMessage(Dictionary<string, object> dict)
    {
        // Dispatches on the "name" key. Any other value is ignored, and a missing key throws from
        // the dictionary indexer.
        string strmsg = Convert.ToString(dict["name"]);
        // 공개채팅을 받았을 때 
        if (strmsg == "public_channel_message")
        {
            ReceiveChatChattingMesage(dict);
        }

        // 서버로부터 메시지받았을 때
        else if (strmsg == "notify")
        {
            ReceiveChatNotify(dict);
        }
    }


    /// <summary>
    /// 서버로 메시지를 채팅으로 받았을 때 이곳의 함수를 호출한다.
    /// </summary>
    /// <param name="dict"></param>
    private void ReceiveChatChattingMesage(Dictionary<string, object> dict)
    {
        // An empty args list leaves the label and timer unchanged. Only the first entry is read.
        List<object> ArgsList = (List<object>)dict["args"];
        if (ArgsList.Count <= 0)
        {
            return;
        }

        Dictionary<string, object> dict0 = (Dictionary<string, object>)ArgsList[0];
        string name = Convert.ToString(dict0["nickname"]);
        string msg = Convert.ToString(dict0["message"]);

        // 내부의 버퍼를 통해 메시지를 갱신한다
        string strDisplayMsg = name + " : " + msg;
        // Replaces the previous line instead of appending, so only the latest message is visible.
        m_strChatMsgLabel.text = strDisplayMsg;       

        // Restarting the timer gives each new message a full 4 seconds, for example a second
        // message 3 seconds after the first stays until 7 seconds.
        m_fChatMsgFadeoutTimer = 4.0f;  // 4초간
    }

    /// <summary>
    /// 서버로부터 공지사항을 받았을 때, 이곳의 함수를 호출한다
    /// </summary>
    /// <param name="dict"></param>
    private void ReceiveChatNotify(Dictionary<string, object> dict)
    {
        foreach (KeyValuePair<string, object> kv in dict)
        {
            string key = kv.Key;
        }
        List<object> ArgsList = (List<object>)dict["args"];
        if (ArgsList.Count <= 0)
        {
            return;
        }

        // 여기에는 보통 딕셔너리가 포함되어 있다.
        Dictionary<string, object> dict0 = (Dictionary<string, object>)ArgsList[0];
        int notifyid = Convert.ToInt32(dict0["notifyid"]);
        // Notify ids map to localization keys "Notify1".."Notify10": 1 is a plain message, 2-5 a
        // character draw, 6-10 an equipment gain. Ids outside 1-10 display nothing.
        if (notifyid == 1)
        {
            // 일단 일반메시지
            Dictionary<string, object> dic_notifybody = (Dictionary<string, object>)dict0["notifybody"];
            string msg = Convert.ToString(dic_notifybody["message"]);       
            m_strChatMsgLabel.text = Localization.instance.Get("Notify1", msg);
            m_fChatMsgFadeoutTimer = 4.0f;  // 4초간
        }
        else if (notifyid >= 2 && notifyid <= 5)
        {
            // 특정 등급이상 캐릭터 뽑기
            Dictionary<string, object> dic_notifybody = 
                (Dictionary<string, object>)dict0["notifybody"];
            string nickname = 
                Convert.ToString(dic_notifybody["nickname"]);
            int charid = Convert.ToInt32(
                        dic_notifybody["charid"]);

            StaticData.iMuhan_BT_Char charMaster;
            // An unknown charid shows nothing and does not restart the timer, so the previous text
            // may still be fading out.
            if (StaticData.Instance.GetMuhanCharacters.TryGetValue(charid, out charMaster))
            {                
                m_strChatMsgLabel.text =
                    Localization.instance.Get("Notify" + notifyid, nickname, charMaster.CharName);
                m_fChatMsgFadeoutTimer = 4.0f;  // 4초간
            }
        }

        else  if (notifyid >= 6 && notifyid <= 10)
        {
            // 특정 장비 획득
            Dictionary<string, object> dic_notifybody =
                (Dictionary<string, object>)dict0["notifybody"];
            string nickname =
                Convert.ToString(dic_notifybody["nickname"]);
            int itemid = Convert.ToInt32(
                        dic_notifybody["itemid"]);

            iEquip equip;
            // Same rule as above: an unknown itemid leaves the label and timer untouched.
            if (StaticData.Instance.GetEquipments.TryGetValue(itemid, out equip))
            {
                m_strChatMsgLabel.text =
                    Localization.instance.Get("Notify" + notifyid, nickname, equip.GetName());
                m_fChatMsgFadeoutTimer = 4.0f;  // 4초간
            }
        }
    }
}
