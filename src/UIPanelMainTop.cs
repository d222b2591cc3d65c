/*
 * Drives the main screen's top bar: currency, mail, stamina, level and experience readouts, the
 * player's profile picture and nickname, and a short-lived chat and notice ticker. Unity lifecycle
 * methods wire the buttons in Awake, choose the ad button on each OnEnable, and resolve the
 * profile image and first display in Start. Every readout is rebuilt from the shared iLogin.Inst
 * state through set_display, so callers refresh the bar by calling it again. Socket messages write
 * text into the ticker and set m_timer_chatcontents, and Update counts that timer down to show or
 * hide the ticker.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MuhanDefine;

public class UIPanelMainTop : UIPopupPanel 
{
    public GameObject m_BtnUserLv;
    public GameObject m_BtnGameMoney;
    public GameObject m_BtnCash;
    public GameObject m_BtnFist;
    public GameObject m_BtnMail;
    public GameObject m_BtnTalk;
    public GameObject m_BtnAdsCash;
    public GameObject m_BtnAdsGold;

    public UISprite m_strUserLevel;
    public UILabel m_strGameMoney;
    public UILabel m_strCash;
    public UILabel m_strMailCount;
    public UILabel m_strCurrentStamina;
    public UILabel m_strStatminaTime;
    public GameObject m_statminaTimeObject;
    public Animation m_mailAnim;

    public UITexture m_myProfile;
    public UILabel m_strUserExp;
    public UISlider m_sliderUserExp;
    public SysFontText m_strNickName;

    private GameMain m_maingame;

    public GameObject m_chatContents;
    public SysFontText m_strChatContentsText;
    public UISprite m_spriteChatBack;
    public GameObject m_objSocialPoint;
    public GameObject m_objSocialPointInfo;

    /// <summary>
    /// Seconds the ticker stays visible. Any positive value keeps it shown, and updateChatObject
    /// hides it when the value reaches zero.
    /// </summary>
    private float m_timer_chatcontents;
    /// <summary>
    /// True only when the profile shows a joined character's portrait, so SetDefaultProfile can
    /// swap it. It stays false while a web picture is loading or after a cached one is used.
    /// </summary>
    private bool m_bIsDefaultProfile;
    /// <summary>
    /// Indexed by a notice's Grade minus one, so grade 1 reads "C" and grade 4 reads "S". Only
    /// grades 1 to 7 map to an entry.
    /// </summary>
    private string[] m_arrGradeString = new string[] { "C", "B", "A", "S", "SS", "SSS", "L" };

    /// <summary>
    /// Shows exactly one ad button: the cash one when i32CPICnt is zero, otherwise the gold one. A
    /// review server hides both afterwards, overriding that choice.
    /// </summary>
    public void CheckAdsButtonType()
    {
        m_BtnAdsCash.SetActive(MuhanDefine.iLogin.Inst.i32CPICnt == 0);
        m_BtnAdsGold.SetActive(!m_BtnAdsCash.activeSelf);

        if (Define.isReviewServer)
        {
            m_BtnAdsCash.SetActive(false);
            m_BtnAdsGold.SetActive(false);
        }
    }

	// Use this for initialization
	void Awake () 
    {
        // Cached here because every click handler and the notice filter use it.
        m_maingame = GameMain.GetGameMain();

        Define.Instance.AddClickEventListener(m_BtnGameMoney, onClickGameMoney);
        Define.Instance.AddClickEventListener(m_BtnCash, onClickGameCash);
        Define.Instance.AddClickEventListener(m_BtnFist, onClickStamina);
        Define.Instance.AddClickEventListener(m_BtnMail, onClickMail);
        Define.Instance.AddClickEventListener(m_BtnTalk, onClickChat);
        Define.Instance.AddClickEventListener(m_BtnUserLv, onClickUserLevel);
        Define.Instance.AddClickEventListener(m_objSocialPoint, onClickSocialPoint);
        Define.Instance.AddClickEventListener(m_BtnAdsCash, onClickAdsCash);
        Define.Instance.AddClickEventListener(m_BtnAdsGold, onClickAdsGold);

        m_bIsDefaultProfile = false;
	}

    void OnEnable()
    {
        
        // Re-evaluated on each enable because i32CPICnt can change while the bar is hidden.
        CheckAdsButtonType();
    }
        
	void Start () 
    {
        m_bIsDefaultProfile = false;
        // Chooses the picture in order: a locally saved copy of profileURL, then a Facebook web
        // picture when the URL contains "http", and otherwise the portrait of the first joined
        // character. A URL of seven characters or fewer goes straight to the portrait.
        if (MuhanDefine.iLogin.Inst.profileURL.Length > 7)
        {
            if (Define.Instance.GetUserProfileImage(MuhanDefine.iLogin.Inst.profileURL, ref m_myProfile))
            {
                // 프로파일 이미지 로컬에 저장된거 사용할 경우
            }
            else
            {
                if (Define.Instance.m_eSocialType == Define.SocialType.eFacebook)
                {
                    string szURL = MuhanDefine.iLogin.Inst.profileURL;
                    if (szURL != null && szURL.Length > 4 && szURL.Contains("http"))
                    {
                        // Loads asynchronously. OnProfileLoadComplete applies the texture and
                        // saves it locally, so a later Start finds it through GetUserProfileImage.
                        WWWImageManager.Instance.LoadWWWAsync(szURL + "/picture", OnProfileLoadComplete);
                    }
                    else
                    {
                        iCharacterInfo info = MuhanDefine.iLogin.Inst.ArrJoinChars[0];
                        m_myProfile.mainTexture = info.GetPortrait();
                        m_bIsDefaultProfile = true;
                    }
                }
                else
                {
                    iCharacterInfo info = MuhanDefine.iLogin.Inst.ArrJoinChars[0];
                    m_myProfile.mainTexture = info.GetPortrait();
                    m_bIsDefaultProfile = true;
                }
            }
        }
        else
        {
            iCharacterInfo info = MuhanDefine.iLogin.Inst.ArrJoinChars[0];
            m_myProfile.mainTexture = info.GetPortrait();
            m_bIsDefaultProfile = true;
        }

        set_display();
	}

    /// <summary>
    /// Replaces the picture only while a character portrait is in use, so a loaded or cached
    /// profile photo is never overwritten.
    /// </summary>
    public void SetDefaultProfile(ref iCharacterInfo CharInfo)
    {
        if (m_bIsDefaultProfile)
        {
            m_myProfile.mainTexture = CharInfo.GetPortrait();
        }
    }

    public void EnableNickName(bool isEnable)
    {
        // Toggles the nickname's parent object, so any frame around the name hides along with it.
        m_strNickName.transform.parent.gameObject.SetActive(isEnable);
    }


    /// <summary>
    /// A timer of zero or less leaves the ticker alone. While time remains it re-activates the
    /// ticker each frame it is off. For example, a notice setting 10 seconds shows the ticker on
    /// the next frame and hides it after about 10 seconds of deltaTime.
    /// </summary>
    void updateChatObject()
    {
        if (0 < m_timer_chatcontents)
        {
            m_timer_chatcontents -= Time.deltaTime;
            if (m_timer_chatcontents <= 0.0f)
            {
                m_timer_chatcontents = 0.0f;

                m_chatContents.SetActive(false);
            }
            else
            {
                if (!m_chatContents.activeSelf)
                {
                    m_chatContents.SetActive(true);
                }
            }
        }
    }

    void Update()
    {
        // In test mode the timer is frozen, so the ticker keeps whatever state it has.
        if (!Define.Instance.isTestMode)
        {
            updateChatObject();
        }

        // Any press closes the social point info that onClickSocialPoint opened.
        if (InputHelper.IsPressed)
        {
            if (m_objSocialPointInfo.activeSelf)
            {
                m_objSocialPointInfo.SetActive(false);
            }
        }
    }

    public void set_staminaLabel(int staminaRemainTime)
    {
        // Skipped when the bar itself is inactive, so no labels change until the next refresh.
        if (!gameObject.activeSelf)
            return;

        TimeSpan ts = TimeSpan.FromSeconds(staminaRemainTime);

        m_strStatminaTime.gameObject.SetActive((MuhanDefine.iLogin.Inst.Stamina < MuhanDefine.iLogin.Inst.MaxStamina));
        // Shows minutes and seconds only. For example, 125 seconds prints "02:05".
        m_strStatminaTime.text = ts.Minutes.ToString("D2") + ":" + ts.Seconds.ToString("D2");

        m_strUserLevel.spriteName = "UserGradeSmall" + MuhanDefine.iLogin.Inst.UserLevel.ToString("D2");
        m_strUserLevel.MakePixelPerfect();

        // UserExp is treated as a percentage. 45 prints "45%" and sets the slider to 0.45.
        m_strUserExp.text = MuhanDefine.iLogin.Inst.UserExp + "%";
        m_sliderUserExp.sliderValue = ((float)MuhanDefine.iLogin.Inst.UserExp / 100.0f);

        int _stamina = (int)MuhanDefine.iLogin.Inst.Stamina;

        // At or above the maximum, the countdown is hidden. A value above the maximum, such as
        // 12/10, wraps the current count in a different color tag than the normal case.
        if (_stamina >= MuhanDefine.iLogin.Inst.MaxStamina)
        {
            if (m_statminaTimeObject.activeSelf)
            {
                m_statminaTimeObject.SetActive(false);
            }

            if (_stamina > MuhanDefine.iLogin.Inst.MaxStamina)
            {
                m_strCurrentStamina.text = "[e00000]" + _stamina + "[000000]/" + MuhanDefine.iLogin.Inst.MaxStamina.ToString();
            }
            else
            {
                m_strCurrentStamina.text = "[000000]" + _stamina + "/" + MuhanDefine.iLogin.Inst.MaxStamina.ToString();
            }
        }
        else
        {
            if (!m_statminaTimeObject.activeSelf)
            {
                m_statminaTimeObject.SetActive(true);
            }

            m_strCurrentStamina.text = "[000000]" + _stamina + "/" + MuhanDefine.iLogin.Inst.MaxStamina.ToString();
        }
    }

    public void set_display()
    {
        // Uses the remaining charge time stored on the login state. The overload taking a value
        // lets callers pass a fresher countdown.
        set_display(MuhanDefine.iLogin.Inst.RemainChargeStaminaTime);
    }

    public void set_display(int staminaRemainTime)
    {
        // Caps the displayed money at 9,999,999 and the mail badge at 99. The mail animation still
        // checks the uncapped count.
        int gameMoney = Mathf.Min(MuhanDefine.iLogin.Inst.GameMoney, 9999999);
        int mailCnt = Mathf.Min(MuhanDefine.iLogin.Inst.MailCnt, 99);

        m_strGameMoney.text = gameMoney.ToString("#,##0");
        m_strCash.text = MuhanDefine.iLogin.Inst.Diamond.ToString("#,##0");
        m_strMailCount.text = mailCnt.ToString();

        if (MuhanDefine.iLogin.Inst.MailCnt == 0)
            m_mailAnim.Stop();
        else
            m_mailAnim.Play();

        m_strNickName.Text = MuhanDefine.iLogin.Inst.nickname;
        // Names of nine or more characters drop from size 20 to 14.
        m_strNickName.FontSize = ((m_strNickName.Text.Length >= 9) ? 14 : 20);

        set_staminaLabel(staminaRemainTime);
    }

    /// <summary>
    /// The tab index is stored on UIPanelShop before the component check, so it is set even when go
    /// has no UIPanelAnimActivity. Inside the "20Shop" scene, each intro panel is re-entered so it
    /// picks up the new tab. Elsewhere, the activity's transition runs instead.
    /// </summary>
    public static void set_shopscene(int idx, GameObject go)
    {
        UIPanelShop._TabValue = idx;
        UIPanelAnimActivity act = go.GetComponent<UIPanelAnimActivity>();
        if (act == null)
            return;

        UIPanelAnimScene currentscene = UIPanelAnimScene.GetCurrentScene();

        if (null != currentscene && currentscene.name == "20Shop")
        {
            foreach (var pb in currentscene.m_introPanelBehaviour)
            {
                if (null == pb)
                    continue;

                UIPopupPanel panel = pb.getPanel().GetComponent<UIPopupPanel>();

                if (null != panel)
                    panel.EnterPanel();
            }
        }
        else
        {
            act.onAnimActivityTriggerEvent();
        }
    }

    public override void ReceivevSocketMessage(Dictionary<string, object> dict)
    {
        // Messages without "protocolname" are ignored. Any other message clears the ticker text
        // first, so an unrecognized protocol leaves it blank.
        if (null == dict || false == dict.ContainsKey("protocolname"))
            return;

        string protocol = Convert.ToString(dict["protocolname"]);
        m_spriteChatBack.transform.parent = m_chatContents.transform;
        m_strChatContentsText.Text = string.Empty;

        if (protocol == "public_channel_join_ack")
        {
            ReceiveChatChannelJoin(dict);
        }
        else if (protocol == "public_channel_message")
        {
            ReceiveChatChattingMesage(dict);
        }
        else if (protocol == "notify")
        {
            ReceiveChatNotify(dict);
        }
    }

    void ReceiveChatChannelJoin(Dictionary<string, object> dict)
    {
        // On failure nothing is shown and the timer stays unchanged. On success the channel number
        // fills the "Notify101" text for 3 seconds.
        bool isSuccessChatServerJoin = Convert.ToBoolean(dict["result"]);
        int errorCode = Convert.ToInt32(dict["errorcode"]);
        if (isSuccessChatServerJoin)
        {            
            int channel = Convert.ToInt32(dict["channel"]);
            m_strChatContentsText.Text = string.Empty;
            m_strChatContentsText.Text = Localization.instance.Get("Notify101", channel);

            m_strChatContentsText.gameObject.SetActive(true);

            m_timer_chatcontents = 3.0f;
        }
    }

    /// <summary>
    /// Shows "nickname : message" for 10 seconds, replacing any earlier line.
    /// </summary>
    void ReceiveChatChattingMesage(Dictionary<string, object> dict)
    {
        m_strChatContentsText.Text = string.Empty;
        string sendNickName = Convert.ToString(dict["nickname"]);
        string sendMessage = Convert.ToString(dict["message"]);

        string hdmessage = sendNickName + " : " + sendMessage;
        m_strChatContentsText.Text = hdmessage;

        m_strChatContentsText.gameObject.SetActive(true);
        m_timer_chatcontents = 10.0f;
    }

    void ReceiveChatNotify(Dictionary<string, object> dict)
    {
        // Notices are dropped while the main panel is inactive. When m_maingame is null, the
        // filter is skipped and the notice is shown.
        if (null != m_maingame && !m_maingame.m_panelMain.gameObject.activeSelf)
            return;

        m_strChatContentsText.Text = string.Empty;
        int notifyID = Convert.ToInt32(dict["notifyid"]);
        // Id 1 carries its text inside a nested "notifybody" dictionary and is shown through the
        // "Notify1" template.
        if (notifyID == 1)
        {
            m_strChatContentsText.Text = string.Empty;
            Dictionary<string, object> notifyBody = (Dictionary<string, object>)dict["notifybody"];
            string sendMessage = Convert.ToString(notifyBody["message"]);

            m_strChatContentsText.gameObject.SetActive(true);
            m_strChatContentsText.Text = Localization.instance.Get("Notify1", sendMessage);
            m_timer_chatcontents = 10.0f;
        }
        else if ((notifyID >= 2 && notifyID <= 5) ||
                 notifyID == 11 ||
                 notifyID == 14 ||
                 notifyID == 15 ||
                 notifyID == 17)
        {
            m_strChatContentsText.Text = string.Empty;
            Dictionary<string, object> notifyBody = (Dictionary<string, object>)dict["notifybody"];
            string nickName = Convert.ToString(notifyBody["nickname"]);
            int inputCharID = Convert.ToInt32(notifyBody["charid"]);
            int inputCharGrade = Convert.ToInt32(notifyBody["Grade"]);

            StaticData.iMuhan_BT_Char sCharInfo;

            // If the character id is absent from the static data, the ticker stays blank and the
            // timer is not reset.
            if (StaticData.Instance.GetMuhanCharacters.TryGetValue(inputCharID, out sCharInfo))
            {
                m_strChatContentsText.gameObject.SetActive(true);

                // Use to UI
                string sCharInfoValue = string.Empty;
                // Only one prefix is used, checked in this order: "charlvl", then "reinforcelvl",
                // then "IsAwakening". Without any of these keys the prefix is empty.
                if (notifyBody.ContainsKey("charlvl"))
                {
                    sCharInfoValue = Localization.instance.Get("ChatNotify_MaxLevel");
                }
                else if (notifyBody.ContainsKey("reinforcelvl"))
                {
                    sCharInfoValue = Localization.instance.Get("ChatNotify_MaxPower");
                }
                else if (notifyBody.ContainsKey("IsAwakening"))
                {
                    sCharInfoValue = Localization.instance.Get("ChatNotify_Awakened");
                }

                // Id 3 uses the "Notify3" template, and every other id in this group uses
                // "Notify4".
                int _notifyId = (notifyID == 3 ? notifyID : 4);
                string nameString = "[" + nickName + "]";
                // For grade 4 this builds " [S " plus the localized "Grade" text, then "] " and
                // the character name, placed after the prefix.
                string messageString =  " [" + m_arrGradeString[inputCharGrade - 1] + " " + Localization.instance.Get("Grade") + "] " + sCharInfo.CharName;

                sCharInfoValue += messageString;

                string hdmessage = Localization.instance.Get("Notify" + _notifyId, nameString, sCharInfoValue);

                m_strChatContentsText.Text = hdmessage;
                m_timer_chatcontents = 10.0f;
            }
        }
        else if ((notifyID >= 6 && notifyID <= 10) ||
                 notifyID == 12 ||
                 notifyID == 13 ||
                 notifyID == 16)
        {
            // Nothing show
        }
        else if (notifyID == 101)
        {
            m_strChatContentsText.gameObject.SetActive(true);
            m_strChatContentsText.Text = Localization.instance.Get("Notify" + notifyID);


            // Re-parents the chat background even though ReceivevSocketMessage already did so for
            // this message.
            m_spriteChatBack.transform.parent = m_chatContents.transform;

            TrimAndResizeChatObject();

            m_timer_chatcontents = 10.0f;
        }
    }

    void TrimAndResizeChatObject()
    {
    }

    /// <summary>
    /// Measures a run of stringlength + 1 'Q' characters with a bitmap label, scaled by its
    /// transform. A system-font label instead uses stringlength × FontSize, for example 10 × 20 =
    /// 200. English scales either result by 0.7, giving 140 in that example. With no label it
    /// returns 0.
    /// </summary>
    public int calculatePrintedStringWidth(int stringlength, UILabel goLabel, UISysFontLabel goSysFontLabel = null)
    {
        int iWidth = 0;

        string temp = "Q";
        for (int i = 0; i < stringlength; i++)
        {
            temp += "Q";
        }

        float scaler = 1.0f;
        if (Localization.instance.currentLanguage == "English")
            scaler = 0.7f;

        if (goLabel != null)
        {
            iWidth = (int)(goLabel.font.CalculatePrintedSize(temp, true, UIFont.SymbolStyle.None).x * goLabel.cachedTransform.localScale.x * scaler);
        }
        else if (goSysFontLabel != null)
        {
            iWidth = (int)((float)stringlength * (float)goSysFontLabel.FontSize * scaler);
        }

        return iWidth;
    }

    public void GoShopToGameMoney()
    {
        // Passes the shop object instead of a button, so that object's UIPanelAnimActivity
        // performs the transition.
        onClickGameMoney(m_maingame.m_goShopObject);
    }

    public void GoShopToCash()
    {
        onClickGameCash(m_maingame.m_goShopObject);
    }

    public void GoShopToIndex(int tabIndex)
    {
        m_maingame.playAudioClip("UI_Button.ogg");
        m_maingame.playAudioClip("UI_MenuOpen.ogg");

        set_shopscene(tabIndex, m_maingame.m_goShopObject);
    }

    void onClickGameMoney(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");
        m_maingame.playAudioClip("UI_MenuOpen.ogg");
        // The game-money button opens shop tab 4, the cash button tab 3, and the stamina button
        // tab 5.
        set_shopscene(4, go);
    }

    void onClickGameCash(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");
        m_maingame.playAudioClip("UI_MenuOpen.ogg");
        set_shopscene(3, go);
    }

    void onClickStamina(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");
        m_maingame.playAudioClip("UI_MenuOpen.ogg");
        
        // With no daily charges left, only a message box appears and the shop is not opened.
        if (MuhanDefine.iLogin.Inst.DailyStaminaChargeCount < 1)
        {
            m_maingame.OpenMessageBox(Localization.instance.Get("VIPLimit"));
            return;
        }

        set_shopscene(5, go);
    }

    void onClickMail(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");
        m_maingame.playAudioClip("UI_MenuOpen.ogg");

        // The click handlers that use SendMessage rely on the clicked object having an
        // onAnimActivityTriggerEvent receiver to open its panel.
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    void onClickChat(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");
        m_maingame.playAudioClip("UI_MenuOpen.ogg");

        // Opening chat requires a created chat client. Otherwise a message box explains the
        // missing connection.
        if (false == UIMainChatSystem.Instance.m_bCreateClient)
        {
            m_maingame.OpenMessageBox(KeyTextReader.Instance.Get("NotConnectChatServer"));
            return;
        }

        go.SendMessage("onAnimActivityTriggerEvent");
        ShowObjectGetMsg();
    }

    void onClickUserLevel(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    void onClickSocialPoint(GameObject go)
    {
        // Opens with no sound. Update closes it on the next press.
        m_objSocialPointInfo.SetActive(true);
    }

    void onClickAdsCash(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    void onClickAdsGold(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    void OnProfileLoadComplete(WWWImageManager.WWWObject wwwObject)
    {
        // A failed load leaves the current picture unchanged and saves nothing.
        if (false == WWWImageManager.IsSuccessWWWObject(wwwObject))
            return;

        m_myProfile.mainTexture = wwwObject.Texture;
        Define.Instance.saveProfileImageToLocal(MuhanDefine.iLogin.Inst.profileURL, wwwObject.Texture);
    }

    void ShowObjectGetMsg()
    {
    }
}
