// Stands in for the SysFont plug-in's labels drawn with the device's fonts (SysFontText, UISysFontLabel).
using UnityEngine;

public class SysFontText : MonoBehaviour
{
	public enum PivotAlignment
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

	string mText = string.Empty;

	public int FontSize = 20;
	public PivotAlignment Pivot = PivotAlignment.Center;

	public string Text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}
}

public class UISysFontLabel : UIWidget
{
	string mText = string.Empty;

	public int FontSize = 20;
	public int MaxWidthPixels = 2048;

	public string Text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}

	public override Vector2 relativeSize
	{
		// The size is counted in characters and lines. The plug-in measures the text that the
		// device's font renders.
		get { return UIFont.Measure(mText, false); }
	}
}
