// Stands in for 2D Toolkit's tk2dSpriteAnimationFrame: one frame of a clip; a non-empty eventInfo makes
// the animator raise AnimationEventTriggered when the frame is reached.
public class tk2dSpriteAnimationFrame
{
	public string eventInfo = "";
}
