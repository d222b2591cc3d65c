// Stands in for NGUI 2.x's input and control scripts (UIEventListener, UICamera, UICheckbox, UISlider, UIScrollBar, UIDraggablePanel and their kin).
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
}

public class SpringPosition : IgnoreTimeScale
{
}

public class UIDraggableCamera : IgnoreTimeScale
{
}

public class UIButtonPlayAnimation : MonoBehaviour
{
	public static bool _isToolAnimation;
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	/// <summary>
	/// While above zero, clicks are ignored; the game counts it down after fades and panel animations.
	/// </summary>
	public static float _OnClickEnabledTime;

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick()
	{
		if (_OnClickEnabledTime <= 0f && onClick != null)
		{
			onClick(gameObject);
		}
	}

	void OnPress(bool isPressed)
	{
		if (onPress != null)
		{
			onPress(gameObject, isPressed);
		}
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
		{
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}
}

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// The camera of the UI that handles the current touch.
	/// </summary>
	public static Camera currentCamera;

	void OnEnable()
	{
		currentCamera = GetComponent<Camera>();
	}

	/// <summary>
	/// Delivers a touch event to an active object as NGUI does: every script on it that has the method
	/// gets it (UIEventListener passes OnClick to its onClick, UICheckbox toggles). The host clicks with
	/// Notify(go, "OnClick", null); a press is Notify(go, "OnPress", true) and then false.
	/// </summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null)
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UICheckbox : MonoBehaviour
{
	public UISprite checkSprite;
	public bool startsChecked = true;
	/// <summary>
	/// Checkboxes under the same root form a radio group: checking one clears the others.
	/// </summary>
	public Transform radioButtonRoot;
	public bool optionCanBeNone;
	bool mChecked = true;
	bool mStarted;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (radioButtonRoot == null || value || optionCanBeNone || !mStarted)
			{
				Set(value);
			}
		}
	}

	void Awake()
	{
		mChecked = startsChecked;
	}

	void Start()
	{
		mChecked = startsChecked;
		if (checkSprite != null)
		{
			checkSprite.alpha = mChecked ? 1f : 0f;
		}
		mStarted = true;
	}

	void OnClick()
	{
		if (enabled)
		{
			isChecked = !isChecked;
		}
	}

	void Set(bool state)
	{
		if (!mStarted)
		{
			mChecked = state;
			startsChecked = state;
		}
		else if (mChecked != state)
		{
			if (radioButtonRoot != null && state)
			{
				foreach (UICheckbox checkbox in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				{
					if (checkbox != this && checkbox.radioButtonRoot == radioButtonRoot)
					{
						checkbox.Set(false);
					}
				}
			}
			mChecked = state;
		}
		if (checkSprite != null)
		{
			checkSprite.alpha = mChecked ? 1f : 0f;
		}
	}
}

public class UISlider : IgnoreTimeScale
{
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UIScrollBar : MonoBehaviour
{
	public delegate void OnScrollBarChange(UIScrollBar sb);
	public delegate void OnDragFinished();

	public OnScrollBarChange onChange;
	public OnDragFinished onDragFinished;
	public float alpha = 1f;
	float mScroll;

	public float scrollValue
	{
		get { return mScroll; }
		set
		{
			float scroll = Mathf.Clamp01(value);
			if (mScroll != scroll)
			{
				mScroll = scroll;
				ForceUpdate();
			}
		}
	}

	/// <summary>
	/// Tells the listeners the current value.
	/// </summary>
	public void ForceUpdate()
	{
		if (onChange != null)
		{
			onChange(this);
		}
	}
}

public class UIDraggablePanel : IgnoreTimeScale
{
	/// <summary>
	/// The axes along which the panel moves (1 for a movable axis).
	/// </summary>
	public Vector3 scale = Vector3.one;
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;
	/// <summary>
	/// Where ResetPosition leaves the content, 0 to 1 on each axis.
	/// </summary>
	public Vector2 relativePositionOnReset = Vector2.zero;

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	public void ResetPosition()
	{
		if (horizontalScrollBar != null)
		{
			horizontalScrollBar.scrollValue = relativePositionOnReset.x;
		}
		if (verticalScrollBar != null)
		{
			verticalScrollBar.scrollValue = relativePositionOnReset.y;
		}
	}

	/// <summary>
	/// Touch dragging: the host's touches carry no movement, so the content stays where it is.
	/// </summary>
	public void Press(bool pressed)
	{
	}

	public void Drag()
	{
	}

	public void Scroll(float delta)
	{
	}
}
