// The editors' scenes (level editor, procedure editor, level-map tool, tween test), built in code.
using UnityEngine;

public static partial class Scenes
{
    static void RegisterEditors()
    {
    }
}
