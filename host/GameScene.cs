// The game scene (the board, its controllers, the HUD's containers and cameras), built in code.
using UnityEngine;

public static partial class Scenes
{
    static void GameScene()
    {
    }
}
