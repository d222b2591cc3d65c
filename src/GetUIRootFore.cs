using UnityEngine;

/// <summary>
/// The in-game fore UI root: the panels drawn above the battle (loading, message boxes, login
/// confirm, ads, mission reward and stage clear).
/// </summary>
public class GetUIRootFore : MonoBehaviour
{
	public UIPanel PanelLoading;
	public UIPanelMessageBox PanelMessageBox;
	public UIPanelLoginConfirm PanelLoginConfirm;
	public UIPanelAD PanelAD;
	public UIPanelMissionReward PanelMissionReward;
	public UIPanelStageClearMsgBox PanelStageClearMsgBox;

	public UIPanelMissionReward GetMissionReward()
	{
		return PanelMissionReward;
	}

	public UIPanelStageClearMsgBox GetStageClearMsgBox()
	{
		return PanelStageClearMsgBox;
	}
}
