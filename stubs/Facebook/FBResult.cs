// Stands in for the Facebook SDK's FBResult: the answer to an FB call (JSON text, or an error; a picture's texture).
using UnityEngine;

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }
	public Texture2D Texture { get; set; }

	public FBResult (string text, string error = null)
	{
		Text = text;
		Error = error;
	}
}
