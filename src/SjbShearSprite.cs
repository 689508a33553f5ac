/*
 * A tk2dSprite subclass that adds no members of its own.
 */
using UnityEngine;

public class SjbShearSprite : tk2dSprite
{
}
