/*
 * One row of the special act list, showing the act's localized name and remaining time. A click on
 * its unselected button asks the parent panel to make this act the selection, while the selected
 * button only plays a sound.
 */
using UnityEngine;

public class UIPanelSPDropItemInfoContents : UICustomCell
{
	public GameObject m_BtnSelect;
	public GameObject m_BtnUnSelect;

	public UILabel m_strRemainTime;
	public UISprite m_RemainTimeBack;
	public GameObject m_objRemainTime;

	private GameMain m_maingame;
	private MuhanDefine.iActData m_ActData;
	private UIPanelSPDropItemInfo m_parent;

    private void Awake()
	{
		m_maingame = GameMain.GetGameMain();

		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnSelect, onClickSelected);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnUnSelect, onClickUnSelected);
    }

	public int GetActID()
	{
		return m_ActData.ActID;
	}
			
	/// <summary>
	/// Runs on every binding, so a reused row returns to unselected until the parent selects it
	/// again.
	/// </summary>
	public void initialize(MuhanDefine.iActData ActData, UIPanelSPDropItemInfo parent)
	{
		m_ActData		= ActData;
		m_parent		= parent;
		m_strName.text	= Localization.instance.Get(m_ActData.CodeName);
		GameMain.SetSpecialActTimeInfo(m_ActData.ActID, m_strRemainTime, m_RemainTimeBack);

		m_BtnUnSelect.SetActive(true);
		m_BtnSelect.SetActive(false);
	}

	private void onClickSelected(GameObject go)
	{
		m_maingame.playAudioClip("UI_Select.ogg", false);
	}

	private void onClickUnSelected(GameObject go)
	{
		m_maingame.playAudioClip("UI_Select.ogg", false);
		m_parent.unselectedCell(m_ActData, this);
	}
}
