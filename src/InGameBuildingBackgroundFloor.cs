/*
 * Shows the selected building floor, one-based and padded to two digits (index 4 shows "05"), in a
 * label at start.
 */
using UnityEngine;

public class InGameBuildingBackgroundFloor : MonoBehaviour 
{
	public UILabel Floor;

	// Use this for initialization
	void Start () 
	{
		Floor.text = string.Format("{0:00}" , (MuhanDefine.StartGameInfo.SelectedMuhanBuildingFloor + 1));
	}
}
