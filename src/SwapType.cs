/// <summary>
/// Swap kinds numbered 1 to 7; the default value, 0, matches no member.
/// </summary>
public enum SwapType
{
    NORMAL          = 1,
    DOUBLE          = 2,
    RAINBOW_CLICK   = 3,
    RAINBOW_SWAP    = 4,
    NORMAL_BOMB     = 5,
    ADVANCED_BOMB   = 6,
    BEST_COMBO      = 7,
}
