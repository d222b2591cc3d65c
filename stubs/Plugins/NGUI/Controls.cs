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
	public delegate void OnDragFinished();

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
	/// <summary>
	/// Called when the finger on the panel lifts.
	/// </summary>
	public OnDragFinished onDragFinished;
	bool mPressed;
	Vector2 mLastPos;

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
	/// The finger as NGUI's UICamera hands it to the panel through its contents: the stand-in has no geometry, so a held finger is on
	/// the panel when it is inside the panel's clip area (the screen's centre at the clip centre). While held it drags the
	/// panel; lifting it ends the drag.
	/// </summary>
	void Update()
	{
		bool held = Input.touchCount > 0 && Input.GetTouch(0).phase != TouchPhase.Ended && Input.GetTouch(0).phase != TouchPhase.Canceled;
		if (held && mPressed)
		{
			Drag();
		}
		else if (held && Holds(Input.GetTouch(0).position))
		{
			Press(true);
		}
		else if (!held && mPressed)
		{
			Press(false);
		}
	}

	bool Holds(Vector2 point)
	{
		Vector4 clip = panel != null ? panel.clipRange : Vector4.zero;
		Vector3 centre = transform.localPosition + new Vector3(clip.x, clip.y, 0f);
		return Mathf.Abs(point.x - Screen.width * 0.5f - centre.x) < clip.z * 0.5f && Mathf.Abs(point.y - Screen.height * 0.5f - centre.y) < clip.w * 0.5f;
	}

	/// <summary>
	/// The finger goes down on the panel's contents (the drag starts from its point) or lifts (the drag is finished).
	/// </summary>
	public void Press(bool pressed)
	{
		mPressed = pressed && Input.touchCount > 0;
		if (mPressed)
		{
			mLastPos = Input.GetTouch(0).position;
		}
		else if (!pressed && onDragFinished != null)
		{
			onDragFinished();
		}
	}

	/// <summary>
	/// Moves the contents by the finger's movement on the movable axes, as NGUI 2.x does: the panel's transform moves and its
	/// clip range the other way, so the clip area stays where it is on the screen.
	/// </summary>
	public void Drag()
	{
		if (!mPressed || Input.touchCount == 0)
		{
			return;
		}
		Vector2 position = Input.GetTouch(0).position;
		Vector3 offset = Vector3.Scale(position - mLastPos, scale);
		mLastPos = position;
		transform.localPosition += offset;
		if (panel != null)
		{
			Vector4 clip = panel.clipRange;
			clip.x -= offset.x;
			clip.y -= offset.y;
			panel.clipRange = clip;
		}
	}

	public void Scroll(float delta)
	{
	}
}
