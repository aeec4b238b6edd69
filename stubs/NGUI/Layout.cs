// Stands in for the NGUI widget library: layout and scrolling (grids, tables, scroll views) and
// the UI camera. Nothing is laid out or drawn; a grid sorted by name puts its children in name order.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
		Custom,
	}

	public Sorting sorting = Sorting.None;
	public bool repositionNow = false;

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

	public void Reposition()
	{
		if (sorting != Sorting.Alphabetic) return;
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++) children.Add(transform.GetChild(i));
		children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		foreach (Transform child in children) child.SetAsLastSibling();
	}
}

public class UITable : MonoBehaviour
{
	public bool repositionNow = false;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition() { }
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

/// <summary>
/// With useMouse off on every UI camera (the game does this during its fades), UICommands refuses clicks.
/// </summary>
public class UICamera : MonoBehaviour
{
	public bool useMouse = true;
}
