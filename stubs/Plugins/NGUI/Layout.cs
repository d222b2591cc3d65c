// Stands in for NGUI 2.x's layout scripts UIGrid and UITable.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;
	public bool sorted;
	public bool hideInactive = true;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// Puts the children on cells of cellWidth by cellHeight, going right (or down) and wrapping after
	/// maxPerLine; sorted by name when sorting is on, otherwise in child order.
	/// </summary>
	public void Reposition()
	{
		int x = 0;
		int y = 0;
		foreach (Transform child in NGUITools.Children(transform, sorted, hideInactive))
		{
			float depth = child.localPosition.z;
			child.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding = Vector2.zero;
	public bool repositionNow;
	public bool sorted;
	public bool hideInactive = true;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// Puts the children in rows of the given number of columns (one column when 0), each row as high
	/// and each column as wide as its largest child; a child's size is that of its widgets, whose scale
	/// is their size in NGUI 2.x.
	/// </summary>
	public void Reposition()
	{
		List<Transform> children = NGUITools.Children(transform, sorted, hideInactive);
		int perLine = columns > 0 ? columns : 1;
		float[] widths = new float[perLine];
		float[] heights = new float[(children.Count + perLine - 1) / perLine];
		for (int i = 0; i < children.Count; ++i)
		{
			Vector2 size = SizeOf(children[i]);
			widths[i % perLine] = Mathf.Max(widths[i % perLine], size.x);
			heights[i / perLine] = Mathf.Max(heights[i / perLine], size.y);
		}
		float y = 0f;
		for (int i = 0; i < children.Count; ++i)
		{
			int column = i % perLine;
			if (column == 0 && i > 0)
			{
				y += heights[i / perLine - 1] + padding.y * 2f;
			}
			float x = 0f;
			for (int c = 0; c < column; ++c)
			{
				x += widths[c] + padding.x * 2f;
			}
			children[i].localPosition = new Vector3(x + padding.x, -y - padding.y, children[i].localPosition.z);
		}
	}

	static Vector2 SizeOf(Transform child)
	{
		Vector2 size = Vector2.zero;
		foreach (UIWidget widget in child.GetComponentsInChildren<UIWidget>())
		{
			Vector3 scale = widget.cachedTransform.localScale;
			size = new Vector2(Mathf.Max(size.x, scale.x), Mathf.Max(size.y, scale.y));
		}
		return size;
	}
}
