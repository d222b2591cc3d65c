/// <summary>
/// UIPanelMessageBox.m_attribute values for the login and hot-deal questions, kept clear of the
/// numbers of UIPanelMessageBox.iAttribute and the other panels.
/// </summary>
public enum PopupAttributes
{
	LOGIN_LOAD = 4001,
	LOGIN_REPLACE = 4002,
	BUY_HOT_DEAL = 4003,
}
