/// <summary>
/// Displays one server (shard) row in the server-select list, with a recommended or normal state
/// marker, the shard number, a level-grade label, the player's nickname and a check mark on the
/// current server. Clicking the check box stores this shard's ID on the parent UIPanelServerSelect.
/// If the row is not already checked, the click also calls that panel's DeselectAll.
/// </summary>
public class UIServerInfoContent : UICustomCell
{
	public int m_ServerNo;
	public UnityEngine.GameObject[] m_arrServerStateObject;
	public UnityEngine.GameObject m_objCkeckBox;
	public UILabel m_strServerNo;
	public SysFontText m_strCharName;
	public UILabel m_strGradeName;
	public UISprite m_Checked;
    public UnityEngine.GameObject m_parentPanel;

    public SytaLin.CPlayerBaseInfo m_info;
    private int m_FontSize;
    private void Awake()
    {
        MuhanDefine.Define.Instance.AddClickEventListener(m_objCkeckBox, onClickChcked);
        m_strCharName.Text = string.Empty;

        // The font size is cached once, before any nickname is set, so later resizing always
        // starts from the original size and never compounds.
        m_FontSize = m_strCharName.FontSize;

    }
    // Use this for initialization
    void Start ()
    {
        
	}


	// Update is called once per frame
	void Update ()
    {
        
	}

	public void initialize( SytaLin.CPlayerBaseInfo info )
	{
	    // Every state marker is hidden first. The lines that follow then use indices 0 and 1, so
	    // the array needs at least two entries.
	    foreach (UnityEngine.GameObject obj in this.m_arrServerStateObject) {
	        if (obj != null) {
	            obj.SetActive( false);
	        }
	    }
	    
		this.m_info = info;
        m_arrServerStateObject[0].SetActive(!m_info.bIsRecommendShard);
        m_arrServerStateObject[1].SetActive(m_info.bIsRecommendShard);
		this.m_strServerNo.text = m_info.i32ShardID.ToString();
        // Level 0 shows an empty grade label. Any other level looks up the key UserLevelDescKey_
        // followed by the level number.
        this.m_strGradeName.text = (m_info.u8Lvl > 0) ? Localization.instance.Get("UserLevelDescKey_" + m_info.u8Lvl) : "";
        this.m_strCharName.Text = m_info.strNickName;

        // At or above 9 characters the font drops to 80%, e.g. 30 becomes 24.
        if (m_strCharName.Text.Length >= 9)
        {
            m_strCharName.FontSize = (int)(m_FontSize * 0.8);
        }
        else
        {
            m_strCharName.FontSize = m_FontSize;
        }

        // The check mark starts visible only on the row whose shard matches the player's current
        // server.
        this.m_Checked.gameObject.SetActive(info.i32ShardID == MuhanDefine.iLogin.Inst.CurrentServerNo);
	}

    public void Deselect()
    {
        m_Checked.gameObject.SetActive(false);
    }
    
    public void Select()
    {
        m_Checked.gameObject.SetActive(true);
    }

    void onClickChcked(UnityEngine.GameObject go)
    {
        // An already checked row only records its shard ID. An unchecked row records its ID and
        // then calls the parent's DeselectAll.
        if (m_Checked.gameObject.activeSelf == true) {
            m_parentPanel.GetComponent<UIPanelServerSelect>().m_selectedID = m_info.i32ShardID;
            return;
        }
        m_parentPanel.GetComponent<UIPanelServerSelect>().m_selectedID = m_info.i32ShardID;
        m_parentPanel.GetComponent<UIPanelServerSelect>().DeselectAll();
    }
}
