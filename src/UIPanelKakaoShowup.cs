/*
 * Lists the player's friends in a grid. Awake starts a coroutine that builds one entry per friend
 * across frames while the loading indicator shows. Closing the panel tells the stage result panel
 * to show its next popup, so this panel is one step in that panel's popup chain.
 */
using UnityEngine;
using System.Collections;

public class UIPanelKakaoShowup : UIPopupPanel {

    public GameObject m_BtnClose;
    public UIGrid m_Grid;

    public GameObject m_contents;

    private UIPanelGameResultStage m_panelResultStage = null;
    GameRuns m_maingame;

    void Awake() {
        OnAwake();
        m_maingame = GameRuns.GetGameRuns();
		m_panel_loading		= InGameSystem.Instance.m_InGameUI.GetPanelLoading;
		m_panel_msgbox		= InGameSystem.Instance.m_InGameUI.GetMessageBox;
        // The stage result panel is found by type in the scene, and onClickClose calls back into
        // it.
        m_panelResultStage  = (UIPanelGameResultStage)FindObjectOfType(typeof(UIPanelGameResultStage));

        MuhanDefine.Define.Instance.AddClickEventListener( m_BtnClose, onClickClose );

        StartCoroutine(CreateChildContents());
    }

	void Start () {
	
	}

    /// <summary>
    /// Yields one frame per entry and repositions the grid each time, so entries appear
    /// progressively; loading stops only after the last one.
    /// </summary>
    IEnumerator CreateChildContents() {

        StartNetworkLoading();

        if (MuhanDefine.iLogin.Inst.ArrKakaoFriends.Count == 0) {
            m_contents.SetActive(false);
        }

        for (int i = 0; i < MuhanDefine.iLogin.Inst.ArrKakaoFriends.Count; i++) {

            // The template itself becomes the first entry and copies are made for the rest, so
            // with an empty friend list the template is hidden.
            GameObject contents = (i == 0 ? m_contents : Instantiate(m_contents) as GameObject);
            // Zero-padded names keep a fixed width; for example, i = 3 gives "Contents0003".
            contents.name = "Contents" + i.ToString("D4");
            contents.transform.parent = m_Grid.transform;
            contents.transform.localPosition = Vector3.zero;
            contents.transform.localScale = Vector3.one;
            UIPanelKakaoShowupContents child = contents.GetComponent<UIPanelKakaoShowupContents>();

            if(child != null) {
                child.initialize( MuhanDefine.iLogin.Inst.ArrKakaoFriends[i] );
            }

            m_Grid.repositionNow = true;
            yield return null;
        }

        m_Grid.repositionNow = true;

        StopNetworkLoading();
    }

    public override void ReponseMessageBox( int clickType ) {
    }

    public override void EnterPanel() {
    }

    public override void ExitPanel() {
    }

    /// <summary>
    /// Resumes the stage result's popup chain before hiding this panel.
    /// </summary>
    void onClickClose(GameObject go) {
        m_maingame.playAudioClip("UI_Cancel.ogg");

        m_panelResultStage.NextShowPopup();

        this.gameObject.SetActive(false);        
    }
}
