/*
 * Shows a modal dialog with a coloured header, a message and one of several button groups, and
 * reports which button was pressed. Awake takes the first child as the dialog root and hides it.
 * Every Show overload ends in the four-argument Show, which colours the header by type, shows one
 * button group and then makes the root visible. The click handlers hide the dialog first and then
 * report the result through OnResult and, if configured, SendMessage on Target.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour {

	public enum DialogResult
	{
		/// <summary>
		/// OK and Yes share this value, so a listener learns only that the choice was affirmative,
		/// not which button was pressed.
		/// </summary>
		OkYes = 0,
		No = 1,
		Cancel = 2
	}

	public enum Buttons
	{
		/// <summary>
		/// With None, HideAllBtns leaves every group hidden and no button group is shown.
		/// </summary>
		None,
		Ok,
		OkCancel,
		YesNo,
		YesNoCancel
    }

    public enum Type
    {
        Normal,
        Warning,
        Error
    }
	
	public UILabel HeaderLbl;
	public UILabel MessageLbl ;
	public Transform OkBtn;
	public Transform OkCancelBtns;
	public Transform YesNoBtns;
	public Transform YesNoCancelBtns;
	
	/// <summary>
	/// Optional receiver: RaiseEvent calls the method named in Function on this object, passing the
	/// DialogResult.
	/// </summary>
	public GameObject Target;
	public string Function;
	
    public Color NormalColor = Color.green;
    public Color WarningColor = Color.yellow;
    public Color ErrorColor = Color.red;
    public Color TextColor = Color.white;
	
	Transform _gui;
	
	public delegate void EventDialgoResult( DialogResult result );
	public event EventDialgoResult OnResult;

    private void Awake()
    {
		// Requires at least one child. Until Awake has run, _gui is null and Show returns without
		// doing anything.
		_gui = transform.GetChild(0);
        _gui.gameObject.SetActive(false);
    }

    public void Show(string message, Buttons btn = Buttons.Ok)
    {
		Show("Message", message, Type.Normal, btn);
    }
	
	public void Show(string message, Type type, Buttons btn = Buttons.Ok)
	{
		// The header is the enum name, so Type.Error gives the header "Error".
		string header = type.ToString();
		Show(header, message, type, btn);
	}

    public void Show(string header, string message, Buttons btn = Buttons.Ok) 
    {
        Show(header, message, Type.Normal, btn);
    }

    public void Show(string header, string message, Type type, Buttons btn = Buttons.Ok)
    {
        if (_gui == null)
            return;

        switch (type)
        {
            case Type.Normal:
                // Prefixes NGUI colour markup, so the label draws the header in the colour chosen
                // for this type.
                header = string.Format("[{0}]{1}", NGUITools.EncodeColor(NormalColor), header);
                break;
            case Type.Warning:
                header = string.Format("[{0}]{1}", NGUITools.EncodeColor(WarningColor), header);
                break;
            case Type.Error:
                header = string.Format("[{0}]{1}", NGUITools.EncodeColor(ErrorColor), header);
                break;
        }

        // Clears the groups left visible by a previous Show before one group is turned on.
        HideAllBtns();

        switch (btn)
        {
            case Buttons.Ok:
			    OkBtn.gameObject.SetActive(true);
			    break;
		    case Buttons.OkCancel:
			    OkCancelBtns.gameObject.SetActive(true);
			    break;
		    case Buttons.YesNo:
			    YesNoBtns.gameObject.SetActive(true);
			    break;
		    case Buttons.YesNoCancel:
                YesNoCancelBtns.gameObject.SetActive(true);
                break;
        }
		
		HeaderLbl.text = header;
		MessageLbl.text = string.Format("[{0}]{1}", NGUITools.EncodeColor(TextColor), message);
		
		_gui.gameObject.SetActive(true);
    }
	
	public void Hide()
	{
		_gui.gameObject.SetActive(false);
	}
	
	private void HideAllBtns()
	{
		OkBtn.gameObject.SetActive(false);
		OkCancelBtns.gameObject.SetActive(false);
		YesNoBtns.gameObject.SetActive(false);
		YesNoCancelBtns.gameObject.SetActive(false);
	}
	
	private void RaiseEvent(DialogResult result)
	{
		if(OnResult != null)
		{
			OnResult(result);
		}
		
		// The message is sent only when Function is not empty and Target is set.
		// DontRequireReceiver avoids an error if Target has no such method.
		if(Function != string.Empty && Target != null)
		{
			Target.SendMessage(this.Function, result, SendMessageOptions.DontRequireReceiver);
        }
    }

	private void OnOk_Clicked()
	{
		// Hiding before raising the event means a handler that calls Show again leaves the new
		// dialog visible.
		this.Hide();
		this.RaiseEvent(DialogResult.OkYes);
	}
	
	private void OnCancel_Clicked()
	{
		this.Hide();
		this.RaiseEvent(DialogResult.Cancel);
	}
	
	private void OnNo_Clicked()
	{
		this.Hide();
		this.RaiseEvent(DialogResult.No);
	}
}
