/// <summary>
/// String names of role animations, such as the jump clip that the board reshuffle plays on
/// refreshed pieces.
/// </summary>
public class RoleAnimType
{
    public static readonly string IDLE = "idle";
    public static readonly string SHAKE = "shake";
    public static readonly string JUMP = "jump";
    public static readonly string SEE = "see";
    public static readonly string GROW = "grow";
    public static readonly string BOMB_LOOP = "bomb_loop";
    public static readonly string FLY = "fly";
}
