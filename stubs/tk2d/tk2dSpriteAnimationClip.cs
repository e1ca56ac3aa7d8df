// Stands in for 2D Toolkit's tk2dSpriteAnimationClip: a named list of frames played at fps frames a second.
public class tk2dSpriteAnimationClip
{
	public string name;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30;

	public tk2dSpriteAnimationFrame GetFrame (int frame)
	{
		return frames[frame];
	}
}
