// Stands in for Prime31's Utils: logObject writes an object (a list item by item) to the log.
using System.Collections;
using UnityEngine;

namespace Prime31
{
	public class Utils
	{
		public static void logObject (object obj)
		{
			IEnumerable list = obj as IEnumerable;
			if (list == null || obj is string) {
				Debug.Log(obj);
				return;
			}
			string text = "[";
			foreach (object item in list) {
				text += (text.Length > 1 ? ", " : "") + item;
			}
			Debug.Log(text + "]");
		}
	}
}
