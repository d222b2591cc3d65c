/*
 * Hides the main info popup whenever the escape key is detected.
 */
using UnityEngine;

public class UIPopupCommentCtrl : MonoBehaviour
{
	void Update()
	{
	    if(GameMain.isEscapeKey())
		{
	        GameMain.GetGameMain().hide_info_popupwindow();
	    }
	}
}
