/*
 * Quit-confirmation popup: OK exits the application, while Cancel or the escape key starts the
 * close animation on the cancel button.
 */
using UnityEngine;
using MuhanDefine;

public class UIPanelQuit : MonoBehaviour
{	
	public GameObject m_BtnOK;
	public GameObject m_BtnCancel;
	
	void Awake()
	{
		Define.Instance.AddClickEventListener(m_BtnOK, onClickOK);
		Define.Instance.AddClickEventListener(m_BtnCancel, onClickCancel);
	}
	
	void onClickOK(GameObject go)
	{
		Application.Quit();
	}

    void Update()
    {
        if (GameMain.isEscapeKey())
        {
            CloseWindow();
        }
    }
	
	void onClickCancel(GameObject go)
	{
        go.SendMessage("onAnimActivityTriggerEvent");
	}

    public void CloseWindow()
    {
        // Messages the cancel button so that escape closes the popup the same way a Cancel click
        // does.
        m_BtnCancel.SendMessage("onAnimActivityTriggerEvent");
    }
}
