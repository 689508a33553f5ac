/*
 * Names the objects of the procedure editor's UI as string constants. Each value repeats the field
 * name in mixed case, so code can refer to it without repeating the literal.
 */
using UnityEngine;

public class GameGuideEditorTag {
	public static readonly string EDITOR_SCORE_TM = "EditorScoreTM";
	public static readonly string EDITOR_POSSIBLE_MOVE_TM = "EditorPossibleMoveTM";
	public static readonly string EDITOR_MOVE_TM = "EditorMoveTM";
	public static readonly string EDITOR_LEVEL_TM = "EditorLevelTM";
	public static readonly string EDITOR_LOADING_TM = "EditorLoadingTM";
	
	public static readonly string EDITOR_LEVEL_TI = "EditorLevelTI";
	public static readonly string EDITOR_IFBOMB_TB = "EditorIfbombTB";
	public static readonly string EDITOR_IFRANDOM_TB = "EditorIfRandomTB";
	public static readonly string EDITOR_ROW_TI = "EditorRowTI";
	public static readonly string EDITOR_COLUMN_TI = "EditorColumnTI";
	
	/// <summary>
	/// PosGuideCtrl looks this value up with FindGameObjectWithTag, so it must equal an existing
	/// tag in the project.
	/// </summary>
	public static readonly string EDITOR_CHESS_TYPE_CONTAINER = "EditorChessTypeContainer";
	public static readonly string EDITOR_POSITION_CONTAINER = "EditorPositionContainer";
	public static readonly string EDITOR_RBC = "EditorRBC";
	public static readonly string EDITOR_POSSIBLE_MOVE_CONTAINER = "EditorPossibleMoveContainer";
	
	public static readonly string EDITOR_MOVE_COMPLETE_TM = "EditorMoveCompleteTM";
}
