/// <summary>
/// NormalMode, TutorialMode and Level are aliases that equal LevelMode (0).
/// </summary>
public enum GameMode
{
    LevelMode = 0,
    BattleMode = 1,
    DeathMode = 2,
    TimeMode = 3,
    MoveMode = 4,
	EditorMode = 5,
    NormalMode = LevelMode,
    TutorialMode = LevelMode,
    Level = LevelMode,
}
