// Stands in for 2D Toolkit's tk2dSprite (a sprite renderer); everything is in tk2dBaseSprite.
public class tk2dSprite : tk2dBaseSprite
{
}
