/*
 * Level-mode HUD that adds nothing to BaseHUD's shared behavior.
 */
using UnityEngine;

public class LevelHUD : BaseHUD
{

}
