/// <summary>
/// Holds shared string constants, one per scene tag, so other code reads a field instead of
/// repeating the literal text. The fields are static readonly rather than const, so their values
/// are read from this class at run time and are not copied into calling code. NULL is a single
/// space, not null or an empty string, so it only matches a tag with that exact text. The empty
/// constructor is not needed to read any field.
/// </summary>
public class GameTag
{
	public GameTag()
	{
	}
	// Make sure these values match the tag names exactly
    public static readonly string NULL = " ";
    public static readonly string HUD_CTRL = "HUDCtrl";
	public static readonly string CHESS_BOARD = "ChessBoard";
    public static readonly string CHESS_CONTAINER = "ChessContainer";
    public static readonly string FX_CONTAINER = "FxContainer";
    public static readonly string SCORE = "Score";
    public static readonly string TIME = "Time";
    public static readonly string UI_CONTAINER = "UIContainer";
    public static readonly string TARGET_SCORE = "TargetScore";
    public static readonly string CURRENT_OBTAIN = "CurrentObtain";
    public static readonly string POSSIBLE_MOVE = "PossibleMove";
    public static readonly string AVAILABLE_MOVE = "AvailableMove";
    public static readonly string RESET_BTN = "ResetBtn";
    public static readonly string TASK_CONTAINER = "TaskContainer";
    public static readonly string BLOCK_CONTAINER = "BlockContainer";
    public static readonly string UNLOCKTIP = "UnLockTip";
    public static readonly string GAME_GUIDE = "GameGuide";
    public static readonly string BACKGROUND = "Background";
    public static readonly string BACKGROUND_CAMERA = "BackgroundCamera";
    public static readonly string EffectPanel = "EffectPanel";
    public static readonly string GameScene = "GameScene";
}
