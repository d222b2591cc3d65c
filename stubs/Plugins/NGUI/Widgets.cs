// Stands in for NGUI 2.x's widgets (UIWidget, UILabel, UISprite, UITexture, UIFont, UIPanel, UIRoot, UIViewport).
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public Texture mainTexture { get; set; }

	public Transform cachedTransform
	{
		get { return transform; }
	}

	/// <summary>
	/// The widget's size in units of its scale, as NGUI 2.x measures it; one unit for a plain widget.
	/// </summary>
	public virtual Vector2 relativeSize
	{
		get { return Vector2.one; }
	}

	/// <summary>
	/// Makes the scale match the texture's pixel size, as NGUI does for a texture widget.
	/// </summary>
	public void MakePixelPerfect()
	{
		if (mainTexture != null)
		{
			transform.localScale = new Vector3(mainTexture.width, mainTexture.height, 1f);
		}
	}
}

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle
	{
		None,
		Uncolored,
		Colored,
	}

	static readonly Regex Markup = new Regex(@"\[([0-9A-Fa-f]{6}|-)\]");

	public int size = 20;

	/// <summary>
	/// Printed size in units of the font size: each character is one unit wide and each line one unit
	/// high, and the colour markup prints nothing when encoding is on.
	/// </summary>
	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		return Measure(text, encoding);
	}

	internal static Vector2 Measure(string text, bool encoding)
	{
		if (string.IsNullOrEmpty(text))
		{
			return Vector2.zero;
		}
		if (encoding)
		{
			text = Markup.Replace(text, string.Empty);
		}
		string[] lines = text.Split('\n');
		int width = 0;
		foreach (string line in lines)
		{
			width = Mathf.Max(width, line.Length);
		}
		return new Vector2(width, lines.Length);
	}
}

public class UILabel : UIWidget
{
	public static bool _isRuntime = true;

	public UIFont font;
	public int lineWidth;
	public bool supportEncoding = true;
	string mText = string.Empty;

	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}

	public override Vector2 relativeSize
	{
		get { return UIFont.Measure(mText, supportEncoding); }
	}
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UITexture : UIWidget
{
}

public class UIPanel : MonoBehaviour
{
	/// <summary>
	/// Clipping centre (x, y) and size (z, w).
	/// </summary>
	public Vector4 clipRange;
}

public class UIRoot : MonoBehaviour
{
	static readonly List<UIRoot> mRoots = new List<UIRoot>();

	void OnEnable()
	{
		mRoots.Add(this);
	}

	void OnDisable()
	{
		mRoots.Remove(this);
	}

	/// <summary>
	/// Sends the message to every script under every active UI root.
	/// </summary>
	public static void Broadcast(string funcName, object param)
	{
		foreach (UIRoot root in mRoots.ToArray())
		{
			root.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
}
