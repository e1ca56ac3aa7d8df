// Stands in for 2D Toolkit's tk2dUILayoutContainer (a layout that holds layouts): it parents each added
// layout under itself and keeps the items in order. An index out of range is taken as the nearest end.
using System.Collections.Generic;
using UnityEngine;

public class tk2dUILayoutContainer : tk2dUILayout
{
	public List<tk2dUILayoutItem> layoutItems = new List<tk2dUILayoutItem>();

	public int ItemCount
	{
		get { return layoutItems.Count; }
	}

	public void AddLayoutAtIndex (tk2dUILayout layout, tk2dUILayoutItem item, int index)
	{
		item.layout = layout;
		layout.transform.parent = transform;
		layoutItems.Insert(Mathf.Clamp(index, 0, layoutItems.Count), item);
	}

	public void RemoveLayout (tk2dUILayout layout)
	{
		layoutItems.RemoveAll(item => item.layout == layout);
	}
}
