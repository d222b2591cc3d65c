/*
 * Sends the player character's current combat stats to the server for a validity check and records
 * the outcome in m_clientModified, opening a message box when the server rejects them. Awake
 * caches the GameRuns instance that the handlers use for message boxes, and Start creates the
 * result panel under the in-game UI root only when none was assigned in the inspector. SetTimer
 * clears the flag without contacting the server.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;

public class UIInfinityPVEBattleSystem : MonoBehaviour
{	
	public GameRuns m_maingame;
	/// <summary>
	/// Set to true only by a failed validation reply, and cleared by a successful one or by
	/// SetTimer.
	/// </summary>
	public bool m_clientModified;
	public bool m_validationEnable;
	public GameObject m_infinityPVEResultPanel;

	void Awake()
	{
		m_maingame = GameRuns.GetGameRuns();
	}

	void Start()
	{
		if (m_infinityPVEResultPanel == null)
		{
			m_infinityPVEResultPanel = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelResultGacha", InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform, new Vector3(0f, 0f, -150f));
		}
	}

	void Update()
	{

	}

	public void SetTimer()
	{
		m_clientModified = false;
	}

	/// <summary>
	/// Does nothing when there is no player character, so no request goes out and the flag keeps
	/// its previous value.
	/// </summary>
	public void checkUserDataValidation(int round)
	{
		if (InGameSystem.Instance.PlayerCharacter != null)
		{
			int iCharSlot = InGameSystem.Instance.PlayerCharacter.GetCharacterInfo.Slot;
			int iCharID = InGameSystem.Instance.PlayerCharacter.GetCharacterInfo.CharID;
			int iAttackPower = CContentsFormular.GetFinalCharAttackPower((float)InGameSystem.Instance.PlayerCharacter.NormalAttackPower, InGameSystem.Instance.PlayerCharacter.m_iEquipItemAttackPower, null, null);
			int iDefencePower = InGameSystem.Instance.PlayerCharacter.m_NormalDefensePower + InGameSystem.Instance.PlayerCharacter.m_iEquipItemDefensePower;
			int iCriticalPower = InGameSystem.Instance.PlayerCharacter.m_iCriticalAttackPower;
			int iCriticalRate = InGameSystem.Instance.PlayerCharacter.m_iCriticalRate;
			float fAttackSpeed = InGameSystem.Instance.PlayerCharacter.AccessoryEquipItemAttackSpeed;

			CCheckValidContentsDataRequest request = new CCheckValidContentsDataRequest();
			request.eGameType = StartGameInfo.GameType;
			request.i16CharSlot = (short)iCharSlot;
			request.i32AttackPower = iAttackPower;
			// Attack speed is sent as a fixed-point integer scaled by 10000 and truncated, so 1.25
			// is sent as 12500.
			request.i32AttackSpeed = (int)(fAttackSpeed * 10000f);
			request.i32CharID = iCharID;
			request.i32CriticalPower = iCriticalPower;
			request.i32CriticalRate = iCriticalRate;
			request.i32DefencePower = iDefencePower;

			// The handler is assigned before the request is sent, and it replaces whatever
			// OnCheckValidContentsData handler was set before.
			WebClient.Instance.EventDelegate.OnCheckValidContentsData = oncheckUserDataValidationEventHandler;
			WebClient.Instance.Command.CheckValidContentsData(request);
		}
	}

	private void oncheckUserDataValidationEventHandler(NoneNotify notify)
	{
		if (notify.Result)
		{
			m_clientModified = false;
		}
		else
		{
			m_clientModified = true;
			// Error code 146 gets its own localized message box with the main game object passed
			// in; any other code shows the generic error text for that code.
			if (notify.ErrorCode == 146)
			{
				m_maingame.OpenMessageBox(Localization.instance.Get("DetectedModifyError"), UIPanelMessageBox.MsgType.MB_OK, 2000, m_maingame.gameObject);
			}
			else
			{
				m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
			}
		}
	}

	private void checkUserDataValidationCallback(bool bIsSucceeded, int iErrorCode, string responseData)
	{
		if (bIsSucceeded)
		{
			m_clientModified = false;
		}
		else
		{
			m_clientModified = true;
			if (iErrorCode == 146)
			{
				m_maingame.OpenMessageBox(Localization.instance.Get("DetectedModifyError"), UIPanelMessageBox.MsgType.MB_OK, 2000, m_maingame.gameObject);
			}
			else
			{
				m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(iErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
			}
		}
	}
}
