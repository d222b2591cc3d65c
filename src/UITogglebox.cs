/// <summary>
/// The project's name for the NGUI check box: isChecked, startsChecked and the radio group come
/// from UICheckbox.
/// </summary>
public class UITogglebox : UICheckbox
{
}
