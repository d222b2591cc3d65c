/*
 * Lays out one chat row from left to right: a clickable user name, an optional "whos" label, an
 * optional grade sprite with a clickable object name, and the message text. Each layout method
 * measures a label's width, moves the next piece past it by a fixed gap, resizes the two buttons'
 * BoxColliders so clicks match the text, and adds every width and gap to m_iObjectLength as the
 * row's total width. Widths come either from NGUI UILabel measurements or, for system-font labels,
 * from estimates made by calculatePrintedStringWidth. Clicks on the two buttons go to
 * m_delegate_object, which receives this row, so the labels' text should be set before a layout
 * method is called.
 */
using SytaLin;
using MuhanDefine;
using UnityEngine;

public class UIChatContents : MonoBehaviour
{
    /// <summary>
    /// Kinds of chat row; after Message = 0 the members take consecutive values 1 to 4. The layout
    /// methods here do not branch on it.
    /// </summary>
    public enum ChatObjectType
    {
        Message = 0,
        CharacterGet, 
        EquipGet,
        Notic,
        LattoGet,
    }

    public GameObject       m_BtnUser;
    public GameObject       m_BtnObjectName;

    public UILabel          m_strMessage;
    public UILabel          m_strUser;	
    public UILabel          m_strObjectName;	
    public UILabel          m_strWhos;	

    /// <summary>
    /// Receives both button clicks along with this row; while it is null, clicks do nothing.
    /// </summary>
    public UIPanelChat      m_delegate_object;

    public int              m_iCharID;
    public string           m_strUserID;

    public ChatObjectType   m_type = ChatObjectType.Message;

    public UISprite			m_spriteGrade;
    /// <summary>
    /// Total row width built up by the layout methods, gaps included. Start sets it to 0, so a
    /// width computed before this object's Start runs is cleared.
    /// </summary>
    public int              m_iObjectLength = 0;

    public UISysFontLabel   m_strUserSysFont;
    public UISysFontLabel   m_strMessageSysFont;

    public eCharacterMaxedOutResult m_eType;
    public int              m_iGrade;

    /// <summary>
    /// Registering in Awake puts both listeners in place before the first frame. Each handler
    /// ignores the clicked GameObject and reports this row instead.
    /// </summary>
    void Awake()
    {
        Define.Instance.AddClickEventListener(m_BtnUser, onClickUserName);
        Define.Instance.AddClickEventListener(m_BtnObjectName, onClickObjectName);
    }

    void Start()
    {
        m_iObjectLength = 0;
    }

    void onClickUserName(GameObject go)
    {
        if (null != m_delegate_object)
        {
            m_delegate_object.onClickUserName(this);
        }
    }

    void onClickObjectName(GameObject go)
    {
        if (null != m_delegate_object)
        {
            m_delegate_object.onClickObjectName(this);
        }
    }

    /// <summary>
    /// Lays out a row built with NGUI labels, measuring each label from its relativeSize and font
    /// size.
    /// </summary>
    public void InitializeSizePos()
    {
		
		// A row with no NGUI user label is built from system-font labels, so it is laid out by
		// estimate instead.
		if (null == m_strUser) 
		{
            resizePositionBySysFont();
            return;
		}

        // Without a user button nothing is laid out, and m_iObjectLength keeps its previous value.
        if (null != m_BtnUser)
        {
            m_iObjectLength = 0;
            // Clearing lineWidth first lets relativeSize report the text unwrapped, so its x times
            // the font size gives the full width: for example 4.5 × 20 = 90 units.
            m_strUser.lineWidth = 0;

            Vector2 vSize   = m_strUser.relativeSize;
            int iFontSize   = m_strUser.font.size;
            float fWidth    = vSize.x * (float)iFontSize;

            // The collider becomes as wide as the text, and its center sits half a width right of
            // the label's position, so it covers the span from the label's x to x plus its width.
            m_strUser.lineWidth = (int)fWidth;
            ((BoxCollider)m_BtnUser.collider).size = new Vector3(m_strUser.lineWidth, ((BoxCollider)m_BtnUser.collider).size.y, ((BoxCollider)m_BtnUser.collider).size.z);
            ((BoxCollider)m_BtnUser.collider).center = new Vector3(m_strUser.transform.localPosition.x + (float)m_strUser.lineWidth / 2, m_strUser.transform.localPosition.y, m_strUser.transform.localPosition.z);
            m_iObjectLength += m_strUser.lineWidth;

            // When the whos label is missing, the message follows the user name directly, in the
            // else branch.
            if ((bool)m_strWhos)
            {
                m_strWhos.lineWidth = 0;
                Vector2 wSize   = m_strWhos.relativeSize;
                int iwSize      = m_strWhos.font.size;
                float fwSize    = wSize.x * (float)iwSize;

                m_strWhos.lineWidth = (int)fwSize;
                // The whos label sits 10 units past the user name and takes its y and z from the
                // message label, so m_strMessage must be assigned here.
                m_strWhos.transform.localPosition = new Vector3(m_BtnUser.transform.localPosition.x + m_strUser.lineWidth + 10, m_strMessage.transform.localPosition.y, m_strMessage.transform.localPosition.z);
                m_iObjectLength += m_strWhos.lineWidth + 10;

                // Without both the object button and the grade sprite, the message is neither
                // moved nor counted in this branch.
                if ((bool)m_BtnObjectName && (bool)m_spriteGrade)
                {

                    // 계급 아이콘 크기
                    float fSpriteWidth = m_spriteGrade.transform.localScale.x;
                    float fObjectNameWidth = 0;
                    m_strObjectName.lineWidth = 0;
                    Vector2 oSize   = m_strObjectName.relativeSize;
                    int ioSize      = m_strObjectName.font.size;
                    fObjectNameWidth= oSize.x * (float)ioSize;
                    // Collider width is sprite scale + 10 + name width: a 30-wide sprite and a
                    // 60-wide name give 100.
                    m_strObjectName.lineWidth = (int)fObjectNameWidth;
                    ((BoxCollider)m_BtnObjectName.collider).size = new Vector3(m_spriteGrade.transform.localScale.x + 10 + m_strObjectName.lineWidth, ((BoxCollider)m_BtnObjectName.collider).size.y, ((BoxCollider)m_BtnObjectName.collider).size.z);
                    // Centers the button after user, whos and a 20-unit gap. With user 90, whos
                    // 40, sprite 30 and name 60, its x is the user button's x + 20 + 90 + 40 + 15
                    // + 30 = x + 195.
                    m_BtnObjectName.transform.localPosition = new Vector3(m_BtnUser.transform.localPosition.x + 20 + m_strUser.lineWidth + m_strWhos.lineWidth + fSpriteWidth / 2 + fObjectNameWidth / 2, m_BtnObjectName.transform.localPosition.y, m_BtnObjectName.transform.localPosition.z);
                    // Minus half the collider width is the collider's left edge in the button's
                    // space, e.g. −50 for a 100-wide collider; the name then starts just past the
                    // sprite, at −50 + 30 = −20.
                    m_spriteGrade.transform.localPosition = new Vector3(-((BoxCollider)m_BtnObjectName.collider).size.x / 2, m_spriteGrade.transform.localPosition.y, m_spriteGrade.transform.localPosition.z);
                    m_strObjectName.transform.localPosition = new Vector3(m_spriteGrade.transform.localPosition.x + m_spriteGrade.transform.localScale.x, m_strObjectName.transform.localPosition.y, m_strObjectName.transform.localPosition.z);
                    // With the numbers above the total is now 90 + 50 + 120 = 260.
                    m_iObjectLength += 20 + (int)m_spriteGrade.transform.localScale.x + 10 + m_strObjectName.lineWidth;

                    // 메세지
                    m_strMessage.lineWidth = 0;
                    Vector2 mSize   = m_strMessage.relativeSize;
                    int imSize      = m_strMessage.font.size;
                    float fmSize    = mSize.x * imSize;
                    m_strMessage.lineWidth = (int)fmSize;
                    // The message begins 10 units past the object button's right edge, and adding
                    // its width plus 30 gives 440 for a 150-wide message.
                    m_strMessage.transform.localPosition = new Vector3(m_BtnObjectName.transform.localPosition.x + ((BoxCollider)m_BtnObjectName.collider).size.x / 2 + 10, m_strMessage.transform.localPosition.y, m_strMessage.transform.localPosition.z);
                    m_iObjectLength += m_strMessage.lineWidth + 10 + 20;
                }
            }
            else
            {
                if (null != m_strMessage)
                {
                    m_strMessage.lineWidth = 0;
                    Vector2 mSize   = m_strMessage.relativeSize;
                    int imSize      = m_strMessage.font.size;
                    float fmSize    = mSize.x * imSize;
                    m_strMessage.lineWidth = (int)fmSize;
                    // Without whos, the message starts 20 units after the user name, and the total
                    // adds its width plus 40.
                    m_strMessage.transform.localPosition = new Vector3(m_BtnUser.transform.localPosition.x + m_strUser.lineWidth + 20, m_strMessage.transform.localPosition.y, m_strMessage.transform.localPosition.z);
                    m_iObjectLength += m_strMessage.lineWidth + 20 + 20;
                }
            }
        }
    }

    /// <summary>
    /// Estimates how wide a string of the given length prints. It uses the NGUI label's font when
    /// one is given, the system-font label's size otherwise, and returns 0 when both are null.
    /// </summary>
    public int calculatePrintedStringWidth(int stringlength, UILabel goLabel, UISysFontLabel goSysFontLabel = null)
    {
        int temp = 0;
        // The test string holds stringlength + 1 copies of "Q", since it starts with one before
        // the loop adds more.
        string label = "Q";
        for (int i = 0; i < stringlength; ++i)
        {
            label += "Q";
        }

        float ratioForLanguage = 1.0f;
        // Only the exact language name "English" scales the result down to 70%.
        if (Localization.instance.currentLanguage == "English")
            ratioForLanguage = 0.7f;

        if (goLabel != null)
        {
            // The NGUI width is the font's printed width of the test string times the label's x
            // scale times the language ratio.
            temp = (int)(goLabel.font.CalculatePrintedSize(label, true, UIFont.SymbolStyle.None).x * goLabel.cachedTransform.localScale.x * ratioForLanguage);
        }
        else if (goSysFontLabel != null)
        {
            // A system-font width is just length × font size × ratio: 5 characters at size 20 give
            // 100, or 70 in English.
            temp = (int)((float)(stringlength * goSysFontLabel.FontSize) * ratioForLanguage);
        }

        return temp;
    }

    /// <summary>
    /// Same layout as InitializeSizePos, except the user name width is estimated from the
    /// system-font user label, so m_strUserSysFont must be set; the whos, object name and message
    /// parts still measure NGUI labels.
    /// </summary>
    public void InitializeSizePosOld()
    {
        if (null != m_BtnUser)
        {
            m_iObjectLength = 0;
            m_strUserSysFont.MaxWidthPixels = 0;

            Vector2 vSize = m_strUserSysFont.relativeSize;
            int iFontSize = m_strUserSysFont.FontSize;

            // The estimate drives both the label's MaxWidthPixels and the user collider, so the
            // collider follows the estimate rather than a measured size.
            float fWidth = this.calculatePrintedStringWidth(m_strUserSysFont.Text.Length, null, m_strUserSysFont);
            m_strUserSysFont.MaxWidthPixels = (int)fWidth;
            ((BoxCollider)m_BtnUser.collider).size = new Vector3(fWidth, ((BoxCollider)m_BtnUser.collider).size.y, ((BoxCollider)m_BtnUser.collider).size.z);
            ((BoxCollider)m_BtnUser.collider).center = new Vector3(m_strUserSysFont.transform.localPosition.x + (float)fWidth / 2, m_strUserSysFont.transform.localPosition.y, m_strUserSysFont.transform.localPosition.z);
            m_iObjectLength += (int)fWidth;

            if ((bool)m_strWhos)
            {
                m_strWhos.lineWidth = 0;
                Vector2 wSize = m_strWhos.relativeSize;
                int iwSize = m_strWhos.font.size;
                float fwSize = wSize.x * (float)iwSize;

                m_strWhos.lineWidth = (int)fwSize;
                // It takes its y and z from the message label the row has, NGUI or system font.
                Transform messageTransform = (null != m_strMessage) ? m_strMessage.transform : m_strMessageSysFont.transform;
                m_strWhos.transform.localPosition = new Vector3(m_BtnUser.transform.localPosition.x + fWidth + 10, messageTransform.localPosition.y, messageTransform.localPosition.z);
                m_iObjectLength += m_strWhos.lineWidth + 10;

                // As in InitializeSizePos, the message is left in place here unless both the
                // object button and the grade sprite exist.
                if ((bool)m_BtnObjectName && (bool)m_spriteGrade)
                {

                    // 계급 아이콘 크기
                    float fSpriteWidth = m_spriteGrade.transform.localScale.x;
                    float fObjectNameWidth = 0;
                    m_strObjectName.lineWidth = 0;
                    Vector2 oSize = m_strObjectName.relativeSize;
                    int ioSize = m_strObjectName.font.size;
                    fObjectNameWidth = oSize.x * (float)ioSize;

                    m_strObjectName.lineWidth = (int)fObjectNameWidth;

                    ((BoxCollider)m_BtnObjectName.collider).size = new Vector3(m_spriteGrade.transform.localScale.x + 10 + m_strObjectName.lineWidth, ((BoxCollider)m_BtnObjectName.collider).size.y, ((BoxCollider)m_BtnObjectName.collider).size.z);
                    // Positioned as in InitializeSizePos, with the estimated user width in place
                    // of the measured one.
                    m_BtnObjectName.transform.localPosition = new Vector3(m_BtnUser.transform.localPosition.x + 20 + fWidth + m_strWhos.lineWidth + fSpriteWidth / 2 + fObjectNameWidth / 2, m_BtnObjectName.transform.localPosition.y, m_BtnObjectName.transform.localPosition.z);
                    m_spriteGrade.transform.localPosition = new Vector3(-((BoxCollider)m_BtnObjectName.collider).size.x / 2, m_spriteGrade.transform.localPosition.y, m_spriteGrade.transform.localPosition.z);
                    m_strObjectName.transform.localPosition = new Vector3(m_spriteGrade.transform.localPosition.x + m_spriteGrade.transform.localScale.x, m_strObjectName.transform.localPosition.y, m_strObjectName.transform.localPosition.z);
                    m_iObjectLength += 20 + (int)m_spriteGrade.transform.localScale.x + 10 + m_strObjectName.lineWidth;

                    // 메세지
                    m_strMessage.lineWidth = 0;
                    Vector2 mSize = m_strMessage.relativeSize;
                    int imSize = m_strMessage.font.size;
                    float fmSize = mSize.x * imSize;

                    m_strMessage.lineWidth = (int)fmSize;
                    m_strMessage.transform.localPosition = new Vector3(m_BtnObjectName.transform.localPosition.x + ((BoxCollider)m_BtnObjectName.collider).size.x / 2 + 10, m_strMessage.transform.localPosition.y, m_strMessage.transform.localPosition.z);
                    m_iObjectLength += m_strMessage.lineWidth + 10 + 20;
                }
            }
            else
            {
                // Without whos, only an NGUI message is moved and counted; a system-font message
                // is left as it is.
                if (null != m_strMessage)
                {
                    m_strMessage.lineWidth = 0;
                    Vector2 mSize = m_strMessage.relativeSize;
                    int imSize = m_strMessage.font.size;
                    float fmSize = mSize.x * imSize;

                    m_strMessage.lineWidth = (int)fmSize;
                    m_strMessage.transform.localPosition = new Vector3(m_BtnUser.transform.localPosition.x + fWidth + 20, m_strMessage.transform.localPosition.y, m_strMessage.transform.localPosition.z);
                    m_iObjectLength += m_strMessage.lineWidth + 20 + 20;
                }
            }
        }
    }

    /// <summary>
    /// Lays out a row whose total width starts at the object name. The user collider is still
    /// resized, but its width is not counted, and the object button is resized without being moved.
    /// </summary>
    public void resizePosition2ndLine()
    {
        if (null != m_BtnUser)
        {
            m_iObjectLength = 0;

            // m_strUserSysFont must be set, because its text length is read whenever the user
            // button exists.
            float fWidth = this.calculatePrintedStringWidth(m_strUserSysFont.Text.Length, null, m_strUserSysFont);

            ((BoxCollider)m_BtnUser.collider).size = new Vector3(fWidth, ((BoxCollider)m_BtnUser.collider).size.y, ((BoxCollider)m_BtnUser.collider).size.z);
            ((BoxCollider)m_BtnUser.collider).center = new Vector3(m_strUserSysFont.transform.localPosition.x + (float)fWidth / 2, m_strUserSysFont.transform.localPosition.y, m_strUserSysFont.transform.localPosition.z);

            if (null != m_BtnObjectName && null != m_spriteGrade)
            {
                // 계급 아이콘 크기
                float fSpriteWidth = m_spriteGrade.transform.localScale.x;
                float fObjectNameWidth = 0;

                m_strObjectName.lineWidth = 0;
                Vector2 oSize = m_strObjectName.relativeSize;
                int ioSize = m_strObjectName.font.size;
                // The name width is estimated from its character count rather than measured, so
                // the collider follows the estimate.
                fObjectNameWidth = this.calculatePrintedStringWidth(m_strObjectName.text.Length, m_strObjectName);
                m_strObjectName.lineWidth = (int)fObjectNameWidth;
                m_strObjectName.transform.localPosition = new Vector3(m_spriteGrade.transform.localPosition.x + m_spriteGrade.transform.localScale.x, m_strObjectName.transform.localPosition.y, m_strObjectName.transform.localPosition.z);
                ((BoxCollider)m_BtnObjectName.collider).size = new Vector3(m_spriteGrade.transform.localScale.x + 10 + m_strObjectName.lineWidth, ((BoxCollider)m_BtnObjectName.collider).size.y, ((BoxCollider)m_BtnObjectName.collider).size.z);
                // The object collider's center is then placed at half the total so far, e.g. (20 +
                // 30 + 10 + 60) / 2 = 60, at z = −10, measured from the button's own origin.
                m_iObjectLength += 20 + (int)m_spriteGrade.transform.localScale.x + 10 + m_strObjectName.lineWidth;

                ((BoxCollider)m_BtnObjectName.collider).center = new Vector3((float)m_iObjectLength / (float)2, 0, -10);

                if (null != m_strMessage)
                {
                    // 메세지
                    m_strMessage.lineWidth = 0;
                    Vector2 mSize = m_strMessage.relativeSize;
                    // This path measures the message with the font size raised by 2, so 4.5
                    // relative units at size 20 give 99 instead of 90.
                    int imSize = m_strMessage.font.size + 2;
                    float fmSize = mSize.x * imSize;
                    m_strMessage.lineWidth = (int)fmSize;

                    // The message starts 200 units past the object button's right edge, a wider
                    // gap than the other layouts use.
                    m_strMessage.transform.localPosition = new Vector3(m_BtnObjectName.transform.localPosition.x + ((BoxCollider)m_BtnObjectName.collider).size.x / 2 + 200, m_strMessage.transform.localPosition.y, m_strMessage.transform.localPosition.z);
                    m_iObjectLength += m_strMessage.lineWidth + 10 + 20;
                }
                else
                {
                    // 메세지
                    Vector2 mSize = m_strMessageSysFont.cachedTransform.localScale;
                    // A system-font message's width is estimated from its transform's x scale
                    // times FontSize + 2, and that estimate only feeds the total.
                    int imSize = m_strMessageSysFont.FontSize + 2;
                    float fmSize = mSize.x * imSize;
                    m_strMessageSysFont.transform.localPosition = new Vector3(m_BtnObjectName.transform.localPosition.x + ((BoxCollider)m_BtnObjectName.collider).size.x / 2 + 200, m_strMessageSysFont.transform.localPosition.y, m_strMessageSysFont.transform.localPosition.z);
                    m_iObjectLength += (int)fmSize + 10 + 20;
                }
            }
            else
            {
                // Without the object button and sprite, the message is measured and counted but
                // not moved.
                if (null != m_strMessage)
                {
                    m_strMessage.lineWidth = 0;
                    Vector2 mSize = m_strMessage.relativeSize;
                    int imSize = m_strMessage.font.size;
                    float fmSize = mSize.x * imSize;
                    m_strMessage.lineWidth = (int)fmSize;
                    m_iObjectLength += m_strMessage.lineWidth + 20 + 20;
                }
                else
                {
                    Vector2 mSize = m_strMessageSysFont.cachedTransform.localScale;
                    int imSize = m_strMessageSysFont.FontSize;
                    float fmSize = mSize.x * imSize;
                    m_iObjectLength += (int)fmSize + 20 + 20;
                }
            }
        }
        else
        {
            // With no user button, m_iObjectLength is not zeroed, so the message width plus 40 is
            // added to its current value.
            if (null != m_strMessage)
            {
                m_strMessage.lineWidth = 0;
                Vector2 mSize = m_strMessage.relativeSize;
                int imSize = m_strMessage.font.size;
                float fmSize = mSize.x * imSize;
                m_strMessage.lineWidth = (int)fmSize;
                m_iObjectLength += m_strMessage.lineWidth + 20 + 20;
            }
        }
    }

    /// <summary>
    /// Lays out a system-font row, estimating the user, whos and object name widths with
    /// calculatePrintedStringWidth. The message may be either an NGUI or a system-font label, and
    /// the placements match InitializeSizePos.
    /// </summary>
    private void resizePositionBySysFont()
    {
        if (null != m_BtnUser)
        {
            m_iObjectLength = 0;
            // Reached only when m_strUser is null, but m_strUserSysFont must be set here.
            float fWidth = this.calculatePrintedStringWidth(m_strUserSysFont.Text.Length, null, m_strUserSysFont);

            ((BoxCollider)m_BtnUser.collider).size = new Vector3(fWidth, ((BoxCollider)m_BtnUser.collider).size.y, ((BoxCollider)m_BtnUser.collider).size.z);
            ((BoxCollider)m_BtnUser.collider).center = new Vector3(m_strUserSysFont.transform.localPosition.x + (float)fWidth / 2, m_strUserSysFont.transform.localPosition.y, m_strUserSysFont.transform.localPosition.z);
            m_iObjectLength += (int)fWidth;
            if ((bool)m_strWhos)
            {
                m_strWhos.lineWidth = 0;
                // The whos width is estimated from its text length, which keeps it in line with
                // the estimated user width before the 10-unit gap.
                m_strWhos.lineWidth = this.calculatePrintedStringWidth(m_strWhos.text.Length, m_strWhos);
                // It takes its y and z from the message label the row has, NGUI or system font.
                Transform messageTransform = (null != m_strMessage) ? m_strMessage.transform : m_strMessageSysFont.transform;
                m_strWhos.transform.localPosition = new Vector3(m_BtnUser.transform.localPosition.x + fWidth + 10, messageTransform.localPosition.y, messageTransform.localPosition.z);
                m_iObjectLength += m_strWhos.lineWidth + 10;

                if ((bool)m_BtnObjectName && (bool)m_spriteGrade)
                {

                    // 계급 아이콘 크기
                    float fSpriteWidth = m_spriteGrade.transform.localScale.x;
                    float fObjectNameWidth = 0;

                    m_strObjectName.lineWidth = 0;
                    Vector2 oSize = m_strObjectName.relativeSize;
                    int ioSize = m_strObjectName.font.size;
                    // With whos and both the object button and grade sprite present, the message
                    // is placed 10 units past the object button's right edge.
                    fObjectNameWidth = this.calculatePrintedStringWidth(m_strObjectName.text.Length, m_strObjectName);

                    m_strObjectName.lineWidth = (int)fObjectNameWidth;
                    ((BoxCollider)m_BtnObjectName.collider).size = new Vector3(m_spriteGrade.transform.localScale.x + 10 + m_strObjectName.lineWidth, ((BoxCollider)m_BtnObjectName.collider).size.y, ((BoxCollider)m_BtnObjectName.collider).size.z);
                    m_BtnObjectName.transform.localPosition = new Vector3(m_BtnUser.transform.localPosition.x + 20 + fWidth + m_strWhos.lineWidth + fSpriteWidth / 2 + fObjectNameWidth / 2, m_BtnObjectName.transform.localPosition.y, m_BtnObjectName.transform.localPosition.z);
                    m_spriteGrade.transform.localPosition = new Vector3(-((BoxCollider)m_BtnObjectName.collider).size.x / 2, m_spriteGrade.transform.localPosition.y, m_spriteGrade.transform.localPosition.z);
                    m_strObjectName.transform.localPosition = new Vector3(m_spriteGrade.transform.localPosition.x + m_spriteGrade.transform.localScale.x, m_strObjectName.transform.localPosition.y, m_strObjectName.transform.localPosition.z);
                    m_iObjectLength += 20 + (int)m_spriteGrade.transform.localScale.x + 10 + m_strObjectName.lineWidth;
                    if (null != m_strMessage)
                    {
                        // 메세지
                        m_strMessage.lineWidth = 0;
                        Vector2 mSize = m_strMessage.relativeSize;
                        // An NGUI message is measured here at font size + 2, as in
                        // resizePosition2ndLine.
                        int imSize = m_strMessage.font.size + 2;
                        float fmSize = mSize.x * imSize;
                        m_strMessage.lineWidth = (int)fmSize;

                        m_strMessage.transform.localPosition = new Vector3(m_BtnObjectName.transform.localPosition.x + ((BoxCollider)m_BtnObjectName.collider).size.x / 2 + 10, m_strMessage.transform.localPosition.y, m_strMessage.transform.localPosition.z);
                        m_iObjectLength += m_strMessage.lineWidth + 10 + 20;
                    }
                    else
                    {
                        // 메세지
                        Vector2 mSize = m_strMessageSysFont.cachedTransform.localScale ;
                        // A system-font message width is its x scale × (FontSize + 2); with scale
                        // 1 and size 20 the total grows by 22 + 30.
                        int imSize = m_strMessageSysFont.FontSize + 2;
                        float fmSize = mSize.x * imSize;

                        m_strMessageSysFont.transform.localPosition = new Vector3(m_BtnObjectName.transform.localPosition.x + ((BoxCollider)m_BtnObjectName.collider).size.x / 2 + 10, m_strMessageSysFont.transform.localPosition.y, m_strMessageSysFont.transform.localPosition.z);
                        m_iObjectLength += (int)fmSize + 10 + 20;
                    }
                }
            }
            else
            {
                // With no whos label, the message follows the user name 20 units later, and the
                // total adds its width plus 40.
                if (null != m_strMessage)
                {
                    m_strMessage.lineWidth = 0;
                    Vector2 mSize = m_strMessage.relativeSize;
                    int imSize = m_strMessage.font.size;
                    float fmSize = mSize.x * imSize;
                    m_strMessage.lineWidth = (int)fmSize;

                    m_strMessage.transform.localPosition = new Vector3(m_BtnUser.transform.localPosition.x + fWidth + 20, m_strMessage.transform.localPosition.y, m_strMessage.transform.localPosition.z);
                    m_iObjectLength += m_strMessage.lineWidth + 20 + 20;
                }
                else
                {
                    // The unwrapped system-font width here uses FontSize without the +2 of the
                    // object-name path.
                    Vector2 mSize = m_strMessageSysFont.cachedTransform.localScale;
                    int imSize = m_strMessageSysFont.FontSize;
                    float fmSize = mSize.x * imSize;

                    m_strMessageSysFont.transform.localPosition = new Vector3(m_BtnUser.transform.localPosition.x + fWidth + 20, m_strMessageSysFont.transform.localPosition.y, m_strMessageSysFont.transform.localPosition.z);
                    m_iObjectLength += (int)fmSize + 20 + 20;
                }
            }
        }
    }
}
