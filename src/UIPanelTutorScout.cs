/*
 * Tutorial popup. The close button is wired in Awake and the image is loaded from the common asset
 * bundle in Start. Close plays a button sound and hides the popup.
 */
using UnityEngine;
using MuhanDefine;

public class UIPanelTutorScout : MonoBehaviour 
{
	public GameObject m_BtnClose;
	private GameRuns m_maingame;
	public UITexture m_tex = null;

	void Awake ()
	{
		m_maingame = GameRuns.GetGameRuns();
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
	}

	void Start ()
	{
		m_tex.mainTexture = Define.Instance.LoadTextureFromAssetBundle("Popup01.png", "commonData.ab");
	}

	void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		gameObject.SetActive(false);
	}

}
