/*
 * A UIOrderContainer subclass that adds no members of its own.
 */
using UnityEngine;

public class PassConditionSpriteHelper : UIOrderContainer
{
}
