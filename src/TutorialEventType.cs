/// <summary>
/// Tutorial pages stored when a tutorial event happens.
/// </summary>
public enum TutorialEventType
{
	ClickFacebookContractFlash = (int)UIPanelTutorial.EPage.Page_96_Logined,
}
