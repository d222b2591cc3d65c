using UnityEngine;
using MuhanDefine;
using SytaLin;

/// <summary>
/// Awakening material exchange (12Awake), opened from UIPanelCharacterOverEnchant: pick one owned
/// material (element and grade), and the server exchanges it.
/// </summary>
public class UIPanelAwake : UIPopupPanel
{
	public GameObject m_BtnClose;
	public GameObject m_BtnExchange;

	/// <summary>
	/// Button i shows the owned material iLogin.Inst.ArrAwakenMaterials[i]; buttons past the end of
	/// the list are hidden.
	/// </summary>
	public GameObject[] m_BtnMaterials;
	public GameObject[] m_objSelected;
	public UITexture[] m_texMaterials;
	public UILabel[] m_strMaterialsNum;

	private GameMain m_maingame;
	private int m_selected = -1;

	void Awake()
	{
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnExchange, onClickExchange);
		foreach (GameObject button in m_BtnMaterials)
		{
			Define.Instance.AddClickEventListener(button, onClickMaterial);
		}
	}

	public override void EnterPanel()
	{
		m_selected = -1;
		update_display();
		m_popuppanelEntered = true;
	}

	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}

	private void update_display()
	{
		for (int i = 0; i < m_BtnMaterials.Length; i++)
		{
			bool isOwned = i < iLogin.Inst.ArrAwakenMaterials.Count;
			m_BtnMaterials[i].SetActive(isOwned);
			if (isOwned)
			{
				iAwakenMaterial material = iLogin.Inst.ArrAwakenMaterials[i];
				m_texMaterials[i].mainTexture = Define.Instance.LoadTextureFromAssetBundle(string.Format("IconStance{0}{1}.png", material.ElementType, material.Grade), "equipmentData.ab");
				m_strMaterialsNum[i].text = material.Count.ToString();
				m_objSelected[i].SetActive(i == m_selected);
			}
		}
		Define.Instance.SetButtonEnable(m_BtnExchange, m_selected >= 0);
	}

	private void onClickMaterial(GameObject go)
	{
		m_maingame.playAudioClip("UI_Select.ogg", false);
		m_selected = System.Array.IndexOf(m_BtnMaterials, go);
		update_display();
	}

	private void onClickExchange(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);

		WebClient.Instance.EventDelegate.OnExchangeAwakeMaterial = ExchangeAwakeMaterialCallback;
		iAwakenMaterial material = iLogin.Inst.ArrAwakenMaterials[m_selected];
		CExchangeAwakeMaterialRequest request = new CExchangeAwakeMaterialRequest();
		request.eElementalType = (EELEMENTAL_TYPE)material.ElementType;
		request.u8Grade = (byte)material.Grade;
		WebClient.Instance.Command.ExchangeAwakeMaterial(request);

		StartNetworkLoading();
	}

	private void ExchangeAwakeMaterialCallback(CExChangeAwakeMaterialNotify notify)
	{
		StopNetworkLoading();
		if (notify.Result)
		{
			// Updated entries move to the end of the list, so the selection is dropped.
			GameMain.add_arrRewardAwakeMaterialInfo(ref notify.listRemainAwakeMaterialInfo, false);
			m_selected = -1;
			// A remaining gold of -1 or less leaves the amount unchanged, as in the awaken reply.
			if (notify.i32RemainGold > -1)
			{
				iLogin.Inst.GameMoney = notify.i32RemainGold;
			}
			GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);
			m_maingame.update_panelMainTopPanel();
			update_display();
		}
		else
		{
			OpenMessageBox(GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK);
		}
	}

	private void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
