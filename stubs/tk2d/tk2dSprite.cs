// Stand-in for 2D Toolkit's tk2dSprite (own code, written from the game's calls).
public class tk2dSprite : tk2dBaseSprite
{
}
