/// <summary>
/// Pairs a level number with a required star count.
/// </summary>
public struct LevelLimit
{
    public int level;
    public int star;
}
