/// <summary>
/// Only the static name strings matter; instances carry no state.
/// </summary>
public class GameLayer
{
	public GameLayer()
	{
	}
	// Make sure these values match the layer names exactly
	public static readonly string ChessContainerLayer		= "ChessContainerLayer";
    public static readonly string ChangeColorPanelLayer = "ChangeColorPanelLayer";
    public static readonly string PositionEditorLayer = "PositionEditorLayer";
}
