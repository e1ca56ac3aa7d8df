// Stands in for 2D Toolkit's tk2dUILayoutItem: one entry of a layout container.
public class tk2dUILayoutItem
{
	public bool fixedSize;
	public tk2dUILayout layout;

	public static tk2dUILayoutItem FixedSizeLayoutItem ()
	{
		tk2dUILayoutItem item = new tk2dUILayoutItem();
		item.fixedSize = true;
		return item;
	}
}
