// Stand-in for 2D Toolkit's tk2dSlicedSprite (own code, written from the game's calls).
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
}
