/// <summary>
/// Who lost a duel, carried as the int of ChessBoardEventType.MODE_LOSE.
/// </summary>
public enum LoseType
{
    BOSS = 1,
    SELF = 2,
}
