// Stands in for 2D Toolkit's tk2dUIScrollableArea (a scrolling list): holds the container of its items.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
	public tk2dUILayoutContainer ContentLayoutContainer;
}
