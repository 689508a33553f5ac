/*
 * Runs the level-procedure editor scene. At start it loads level procedures and game guides from
 * XML, waits for sprite loading, and then opens a level on the ChessBoard. A game guide is linked
 * by its index either from the level procedure (move step 0) or from the current move procedure,
 * and edits to it are saved to disk at once. The currentGameGuide setter pushes the selected guide
 * into the five layer controllers, which call back through the static Instance. Button and toggle
 * handlers do nothing while isLoad is still true.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;


using System;

public class GameProcedureEditorMain : MonoBehaviour
{

	// 有关gameGuide的Editor部分
	private Transform gameGuideContainer;
	private LayerOneController layerOneCtrl;
	private LayerTwoController layerTwoCtrl;
	private LayerThreeController layerThreeCtrl;
	private LayerFourController layerFourCtrl;
	private LayerFiveController layerFiveCtrl;

	/// <summary>
	/// This list holds guides for every level; entries are matched by their index field, not by
	/// position in the list.
	/// </summary>
	public List<OneGameGuide> gameGuideList; //所有的gameGuide信息

	private OneGameGuide _currentGameGuide;

	public OneGameGuide currentGameGuide {
		get {
			return _currentGameGuide;
		}
		set {
			_currentGameGuide = value;
			// A null guide blanks every layer except the click/step radio group, which keeps its
			// last selection.
			if (value != null) {
				layerOneCtrl.RefreshIfHasGameGuide (true,value.index);
				layerTwoCtrl.RefreshFingerInfo (value.fromFingerPos,value.toFingerPos, value.fingerPointIndex);
				layerThreeCtrl.RefreshContentPosIndex (value.contentPosIndex);
				layerFourCtrl.RefreshShowBlockCount (value.showBlockList.Count);
				layerFiveCtrl.RefreshRadioBtnSelected (value.clickToClose);
				layerFiveCtrl.RefreshTouchableBlockCount (value.touchableBlockList.Count);
			} else {
				layerOneCtrl.RefreshIfHasGameGuide (		false,-1);
				layerTwoCtrl.EmptyFingerInfo ();
				layerThreeCtrl.EmptyContentPosIndex ();
				layerFourCtrl.EmptyShowBlockCount ();
				layerFiveCtrl.EmptyTouchableBlockCount ();
			}
		}
	}

	/// <summary>
	/// Returns the first guide whose index equals the current move procedure's guideIndex, or null
	/// when none matches. For example, a guideIndex of -1 finds nothing as long as every stored
	/// index is 0 or more.
	/// </summary>
	public OneGameGuide GetGameGuide()
	{
		for(int i = 0;i < gameGuideList.Count;i++)
		{
			if(gameGuideList[i].index == moveProcedure.guideIndex)
			{
				return gameGuideList[i];
			}
		}

		return null;
	}
	public void InitFirstGameGuide(int index)
	{
		// The loop does not stop at a match, so with duplicate indexes the last one wins. If no
		// guide matches, the current selection is left unchanged rather than set to null.
		if (index != -1) {
			for (int m = 0; m < gameGuideList.Count; m++) {
				if (gameGuideList [m].index == index) {
					currentGameGuide = gameGuideList [m];
				}
			}
		} else {
			currentGameGuide = null;
		}
	}
	// --------------- private method for game guide -------------------
	private void GameGuideEditorAwake()
	{
		// The layer controllers are found by the child names "GameGuide" and "Layer1" to "Layer5".
		// This must run before the currentGameGuide setter is used, which is why Awake calls it
		// before StartGame.
		gameGuideContainer = this.transform.FindChild ("GameGuide");
		layerOneCtrl = gameGuideContainer.FindChild ("Layer1").GetComponent<LayerOneController> ();
		layerTwoCtrl = gameGuideContainer.FindChild ("Layer2").GetComponent<LayerTwoController> ();
		layerThreeCtrl = gameGuideContainer.FindChild ("Layer3").GetComponent<LayerThreeController> ();
		layerFourCtrl = gameGuideContainer.FindChild ("Layer4").GetComponent<LayerFourController> ();
		layerFiveCtrl = gameGuideContainer.FindChild ("Layer5").GetComponent<LayerFiveController> ();
	}

	public void AddOneGameGuide()
	{
		// A new guide is only created when none is selected, so each step links to at most one
		// guide.
		if (currentGameGuide == null) {
			
			// The post-increment hands out the current free index and then advances it. For
			// example, if the highest stored index is 4, GetGameGuideIndex sets 5, this guide gets
			// 5 and the next gets 6. The values -Vector2.one and -1 mean "unset", which the layers
			// display as blank.
			currentGameGuide = new OneGameGuide (gameGuideIndex++,level,moveStep, -Vector2.one, -Vector2.one, -1, -1, true, false, null, null);
			gameGuideList.Add (currentGameGuide);
			// Step 0 links the guide to the level procedure itself; any other step links it to the
			// current move procedure.
			if (moveStep == 0) {
				levelProcedure.guideIndex = currentGameGuide.index;
			} else {
				moveProcedure.guideIndex = currentGameGuide.index;
			}
			SaveData ();
		}
	}

	public void DeleteOneGameGuide()
	{
		if (currentGameGuide != null) {
			// Removing the guide, clearing the selection and resetting the owner's guideIndex to
			// -1 keep the link and the list in step.
			gameGuideList.Remove (currentGameGuide);
			currentGameGuide = null;
			if (moveStep == 0) {
				levelProcedure.guideIndex = -1;
			} else {
				moveProcedure.guideIndex = -1;
			}
			SaveData();
		}
	}

	public void DeleteOneGameGuide(int index)
	{
		for(var i = 0 ;i < gameGuideList.Count;i++)
		{
			if(gameGuideList[i].index == index)
			{
				// The i-- makes the element that shifts into slot i get checked next, so every
				// guide with this index is removed.
				gameGuideList.RemoveAt(i--);
			}
		}
	}
	// --------------- game guide button click ------------------

	public void OnGameGuideClickBtn(tk2dUIItem btn)
	{
		if (btn.name == "AddGuideButton") {
			AddOneGameGuide ();
		} else if(btn.name == "DeleteGuideButton")
		{
			DeleteOneGameGuide();
		}
	}

	public int gameGuideIndex = -1;

	public void GetGameGuideIndex()
	{
		// Sets the next free index to the largest stored index plus one; an empty list gives 0.
		int maxIndex = -1;
		for(int i = 0 ;i < gameGuideList.Count;i++)
		{
			if(gameGuideList[i].index > maxIndex)
			{
				maxIndex = gameGuideList[i].index;
			}
		}

		gameGuideIndex = maxIndex + 1;
	}

	public void ClearGameGuide(List<OneMoveProcedure> moveInfoList)
	{
		for (int i = 0; i < moveInfoList.Count; i++) {
			// Each move procedure drops its own guide through DeleteGameGuide.
			moveInfoList [i].DeleteGameGuide ();
		}
	}

	public void ClickOrStepRBGChange(tk2dUIToggleButtonGroup tbg)
	{
		if (currentGameGuide == null) {
			return;
		}
		string name = tbg.SelectedToggleButton.name;
		// The two close flags are kept mutually exclusive. Any other button name changes nothing
		// but still saves.
		if (name == "ClickToCloseRB") {
			currentGameGuide.clickToClose = true;
			currentGameGuide.nextStepToClose = false;
		} else if(name == "NextStepCloseRB") {
			currentGameGuide.clickToClose = false;
			currentGameGuide.nextStepToClose = true;
		}
		SaveData ();
	}

	public bool SetContentPosIndex(int num) 
	{
		// Returns false with no guide selected, so the calling layer leaves its display alone.
		if (currentGameGuide == null) {
			return false;
		}
		currentGameGuide.contentPosIndex = num;
		SaveData ();
		return true;
	}

	public bool SetFingerPointIndex(int num)
	{
		if (currentGameGuide == null) {
			return false;
		}
		currentGameGuide.fingerPointIndex = num;
		SaveData ();
		return true;
	}


	/// <summary>
	/// Names the list whose board picker is open; an empty string means no picker is open.
	/// </summary>
	private string showPosListName = string.Empty;
	/// <summary>
	/// Works as a toggle. The first click opens the picker seeded with that field and returns true,
	/// so the button reads "Hide". A second click with the same name reads the picked cells back,
	/// stores them, hides the picker, saves and returns false. A click with another name while a
	/// picker is open does nothing and returns false.
	/// </summary>
	public bool ShowBtnClicked(string name)
	{
		if (currentGameGuide == null) {
			return false;
		}
		if (showPosListName == string.Empty) { // 显示，选择或未选择目标
			showPosListName = name;
			if (name == "From") {  
				ChessBoardPosEditor.Instance.RefreshChessBoard(currentGameGuide.fromFingerPos);
			}
			if(name == "ShowBlockCountTM")
			{
				ChessBoardPosEditor.Instance.RefreshChessBoard(currentGameGuide.showBlockList);
			}
			if(name == "TouchableBlockCountTM")
			{
				ChessBoardPosEditor.Instance.RefreshChessBoard(currentGameGuide.touchableBlockList);
			}
			if(name == "To")
			{
				ChessBoardPosEditor.Instance.RefreshChessBoard(currentGameGuide.toFingerPos);
			}
			return true;
		}else if(showPosListName == name) { // 关闭,将结果取回，为当前对象赋值
			if(name == "ShowBlockCountTM")
			{
				List<Vector2> tempList = ChessBoardPosEditor.Instance.GetResult();
				currentGameGuide.showBlockList = tempList;
				layerFourCtrl.RefreshShowBlockCount(tempList.Count);
			}
			if(name == "TouchableBlockCountTM")
			{
				List<Vector2> tempList = ChessBoardPosEditor.Instance.GetResult();
				currentGameGuide.touchableBlockList = tempList;
				layerFiveCtrl.RefreshTouchableBlockCount(tempList.Count);
			}
			if(name == "From")
			{
				List<Vector2> tempList = ChessBoardPosEditor.Instance.GetResult();
				// From and To keep only the first picked cell; none picked leaves it unset.
				currentGameGuide.fromFingerPos = tempList.Count > 0 ? tempList[0] : -Vector2.one;
				layerTwoCtrl.RefreshFingerInfo(currentGameGuide.fromFingerPos,currentGameGuide.toFingerPos,currentGameGuide.fingerPointIndex);
			}
			if(name == "To")
			{
				List<Vector2> tempList = ChessBoardPosEditor.Instance.GetResult();
				currentGameGuide.toFingerPos = tempList.Count > 0 ? tempList[0] : -Vector2.one;
				layerTwoCtrl.RefreshFingerInfo(currentGameGuide.fromFingerPos,currentGameGuide.toFingerPos,currentGameGuide.fingerPointIndex);
			}
			// Every close, whatever the name, hides the picker and clears the open-list name so
			// the next click opens again.
			ChessBoardPosEditor.Instance.Hide();
			showPosListName = string.Empty;
			SaveData();
		}

		return false;
	}

	// ------------- singleton for game procedure editor main -------
	private static GameProcedureEditorMain _instance;
	public static GameProcedureEditorMain Instance {
		get {
			return _instance;
		}
	}

	public GameObject gameManager;
	public List<OneLevelProcedure> levelProcedures; 

	public static PossibleMoveContainerCtrl possibleMoveContianerCtrl;
	public static EditOrGameRBC radioBtnCtrl;
	private ChessTypeGuideCtrl chessTypeCtrl;
	private PosGuideCtrl posGuideCtrl;

	private tk2dTextMesh scoreTM;
	private tk2dTextMesh possibleMoveTM;
	private tk2dTextMesh moveTM;
	private tk2dTextMesh levelTM;
	private tk2dTextMesh loadingTM;
	private tk2dTextMesh moveCompleteTM;

	private tk2dUITextInput levelTI;
	private tk2dUITextInput rowTI;
	private tk2dUITextInput columnTI;
	private tk2dUIToggleButton ifBombTB;
	private tk2dUIToggleButton ifInitRandomTB;

	private OneLevelProcedure levelProcedure;
	private OneMoveProcedure moveProcedure;
	private StaticLevelVO levelVO;

	/// <summary>
	/// moveStep stays -1 until SetMove is called; 0 is the level's opening state.
	/// </summary>
	private int moveStep = -1;
	private int level = -1;private int column = -1;private int row = -1;

	/// <summary>
	/// Stays true until StartGame has finished loading; the UI handlers return early while it is
	/// set.
	/// </summary>
	private bool isLoad = true; 

	void Awake()
	{
		// Each tag below must exist in the scene, or GetComponent is called on a null object.
		_instance = this;
		scoreTM = GameObject.FindGameObjectWithTag (GameGuideEditorTag.EDITOR_SCORE_TM).GetComponent<tk2dTextMesh>();
		possibleMoveTM = GameObject.FindGameObjectWithTag (GameGuideEditorTag.EDITOR_POSSIBLE_MOVE_TM).GetComponent<tk2dTextMesh>();
		moveTM = GameObject.FindGameObjectWithTag (GameGuideEditorTag.EDITOR_MOVE_TM).GetComponent<tk2dTextMesh>();
		levelTM = GameObject.FindGameObjectWithTag (GameGuideEditorTag.EDITOR_LEVEL_TM).GetComponent<tk2dTextMesh>();
		loadingTM = GameObject.FindGameObjectWithTag (GameGuideEditorTag.EDITOR_LOADING_TM).GetComponent<tk2dTextMesh>();
		moveCompleteTM = GameObject.FindGameObjectWithTag (GameGuideEditorTag.EDITOR_MOVE_COMPLETE_TM).GetComponent<tk2dTextMesh>();
		radioBtnCtrl = GameObject.FindGameObjectWithTag (GameGuideEditorTag.EDITOR_RBC).GetComponent<EditOrGameRBC>();
		possibleMoveContianerCtrl = GameObject.FindGameObjectWithTag (GameGuideEditorTag.EDITOR_POSSIBLE_MOVE_CONTAINER).GetComponent<PossibleMoveContainerCtrl>();
		levelTI = GameObject.FindGameObjectWithTag (GameGuideEditorTag.EDITOR_LEVEL_TI).GetComponent<tk2dUITextInput>();
		ifBombTB = GameObject.FindGameObjectWithTag (GameGuideEditorTag.EDITOR_IFBOMB_TB).GetComponent<tk2dUIToggleButton>();
		ifInitRandomTB = GameObject.FindGameObjectWithTag (GameGuideEditorTag.EDITOR_IFRANDOM_TB).GetComponent<tk2dUIToggleButton>();
		GameGuideEditorAwake ();
		StartCoroutine (StartGame());
	}

	IEnumerator StartGame()
	{
		// Data is loaded before the wait. Because the wait is a do-while that polls once a second,
		// at least one second passes even if loading has already finished.
		LoadData ();
		do
		{
			yield return new WaitForSeconds(1);
		} while (!LoadingSpriteCollection.Instance.isLoadCompeleted);
		loadingTM.gameObject.SetActive (false);
		isLoad = false;
		// Editor mode is set and the game manager is activated before the level opens. With no
		// level VO configured, level -1 opens with 7 columns and 6 rows.
		Config.mode = GameMode.EditorMode;
		gameManager.SetActive (true);
		if (GameEditorConfig.levelVO == null) {
			EditLevelProcedure(-1,7,6);
		} else {
			EditLevelProcedure(GameEditorConfig.levelVO);
		}
	}

	// ------------------ game play stage -------------------
	public void EditLevelProcedure(StaticLevelVO levelVO)
	{
		this.levelVO = levelVO;
		EditLevelProcedure(levelVO.level,levelVO.xNum,levelVO.yNum);
	}
	
	/// <summary>
	/// There are three cases: a missing level is created and saved, an existing level of the same
	/// size is kept as is, and a size change resets it. Afterwards the level label, the first
	/// guide, the position picker and the board are initialised in that order.
	/// </summary>
	public void EditLevelProcedure(int level,int column,int row)
	{
		this.level = level;this.column = column;this.row = row;
		levelProcedure = GetLevelProcedure (level);
		//如果编辑的关卡不存在就新建一个
		if (levelProcedure == null) {
			// A new level starts with bombs on, no guide, an empty layout and no first steps.
			levelProcedure = new OneLevelProcedure ();
			levelProcedure.level = level;
			levelProcedure.column = column;
			levelProcedure.row = row;
			levelProcedure.ifBomb = true;
			levelProcedure.guideIndex = -1;
			levelProcedure.layout = new List<List<int>> ();
			levelProcedure.firstStep = new List<OneMoveProcedure> ();
			levelProcedures.Add (levelProcedure);
			SaveData ();
		} else { 
		//如果关卡已存在，但是行和列有变化
			if(levelProcedure.column != column || levelProcedure.row != row)
			{
				levelProcedure.column = column;
				levelProcedure.row = row;
				levelProcedure.ifBomb = true;
				// The guide is deleted by its index before guideIndex is reset to -1, which would
				// otherwise lose the index.
				DeleteOneGameGuide(levelProcedure.guideIndex);
				levelProcedure.guideIndex = -1;
				levelProcedure.layout = new List<List<int>>();
				// The old move procedures drop their guides before the firstStep list is replaced.
				ClearGameGuide(levelProcedure.firstStep);
				levelProcedure.firstStep = new List<OneMoveProcedure>();
				SaveData();
			}
		}
		SetLevel (level);
		// 初始化第一个GameGuide
		InitFirstGameGuide (levelProcedure.guideIndex);
		// 初始化layout编辑器
		ChessBoardPosEditor.Instance.InitPosEditor (column, row);
		//开始游戏
		ChessBoard.Instance.InitChessBoard (column, row, levelProcedure, levelVO);
	}

	public bool DeleteLevelProcedure(int level)
	{
		OneLevelProcedure deletePocedure = GetLevelProcedure (level);
		if (deletePocedure != null) {
			//删除时要将该关卡的gameguide一并删除
			DeleteOneGameGuide(deletePocedure.guideIndex);
			ClearGameGuide(deletePocedure.firstStep);
			levelProcedures.Remove (deletePocedure);
			SaveData ();
			return true;
		}
		return false;
	}

	public bool ChangeLevelProcedureLevel(int fromLevel ,int toLevel) 
	{
		// Refuses when the target number is already used, and also fails when the source level
		// does not exist.
		if (GetLevelProcedure (toLevel) != null) {
			return false;
		}
		OneLevelProcedure levelProcedure = GetLevelProcedure (fromLevel);
		if(levelProcedure != null)
		{
			levelProcedure.level = toLevel;
			SaveData();
			return true;
		}
		return false;
	}

	public void SetScore(int num)
	{
		scoreTM.text = "score: " + num;
	}

	public void SetPossibleMove(int num)
	{
		possibleMoveTM.text = "possible: " + num;
	}
	
	public void SetMove(int num)
	{
		moveTM.text = "move: " + num;
		// moveStep decides whether AddOneGameGuide and DeleteOneGameGuide work on the level
		// procedure or on the move procedure.
		moveStep = num;
	}

	public void SetLevel(int num)
	{
		
		levelTM.text = "level: " + num;
		if (currentGameGuide != null) {
			currentGameGuide.level  = num; 
		}
	}

	public void SetCurrentPorcedure(OneMoveProcedure moveProcedure)
	{
		// Setting the move procedure first lets GetGameGuide find its guide. The setter then
		// refreshes the layers, or blanks them when there is none.
		this.moveProcedure = moveProcedure;
		currentGameGuide = GetGameGuide ();
	}
	public void OnBtnClick(tk2dUIItem item)
	{
		if (isLoad) {
			return;
		}
		if (item.name == "SaveButton") {
			SaveData();
		} else if (item.name == "ResetButton")  {
			ResetEdit();
		} else if(item.name == "CompleteButton") {
			ChessBoard.Instance.SetCompelte (true);
			SaveData();
		} else if(item.name == "UnCompleteButton") {
			ChessBoard.Instance.SetCompelte (false);
			SaveData ();
		} else if(item.name == "ChangeToLevelButton"){
			if(levelTI.Text != string.Empty)
			{
				// int.Parse throws a FormatException if the text is not an integer.
				int newLevel = int.Parse (levelTI.Text);
				if(ChangeLevelProcedureLevel(level,newLevel))
				{
					SetLevel(newLevel);
					// Both the label and the stored level number change only on success, so later
					// edits go to the renamed level.
					level = newLevel;
					SaveData();
				}
			}
		} else if (item.name == "BackButton") {
			BackToLevelEditor();
		} else if(item.name == "DeleteLevelButton") {
			if(levelTI.Text != string.Empty) {
				int deleteLevel = int.Parse (levelTI.Text);
				if(DeleteLevelProcedure(deleteLevel))
				{
					// The board is cleared only when the deleted level is the one currently open.
					if(deleteLevel == level)
					{
						ChessBoard.Instance.ClearChessBoard();
					}
				}
			}
		}
	}

	public void OnRatioBtnChange(tk2dUIToggleButtonGroup tbg)
	{
		if (isLoad) {
			return;
		}
		string name = tbg.SelectedToggleButton.name;
		if (name == "EditRB") {
			ChessBoard.Instance.SetEditable(true);
		}else if (name == "GameRB") {
			ChessBoard.Instance.SetEditable(false);
			if(!ChessBoard.Instance.IsLocked)
			{
				// Switching to game mode runs ProcessSuck once and stores its result as the lock.
				// Once the board is locked, the edit/game radio group is disabled and this branch
				// does not run ProcessSuck again.
				ChessBoard.Instance.IsLocked = ChessBoard.Instance.ProcessSuck(null);
				if(ChessBoard.Instance.IsLocked)
				{
					radioBtnCtrl.EnableSelect(false);
				}
			}
		}
	}

	public void LoadData()
	{
		levelProcedures = DataUtil.LoadEditorData<List<OneLevelProcedure>> ("LevelProceduresData.xml");
		// A missing or unreadable file yields null, which becomes an empty list.
		if(levelProcedures == null) {
			levelProcedures = new List<OneLevelProcedure>();
		}

		gameGuideList = DataUtil.LoadEditorData<List<OneGameGuide>> ("GameGuideData.xml");
		if(gameGuideList == null)
		{
			gameGuideList= new List<OneGameGuide>();
			// Both branches recompute the next free index, so new guides continue after the
			// largest loaded index.
			GetGameGuideIndex();
		} else {
			GetGameGuideIndex();
		}

		// ResourceManager and URLLoader are added only when ResourceManager is absent, so repeated
		// calls from ResetEdit do not add duplicates.
		if (GetComponent<ResourceManager> () == null) {
			gameObject.AddComponent<ResourceManager> ();
			gameObject.AddComponent<URLLoader> ();
		}
		SingletonO<StaticDataService>.instance.LoadData ();
	}
		
	public void SaveData()
	{
		// Each list is written to its own XML file, and a null list is skipped.
		if (levelProcedures != null) {
			DataUtil.SaveEditorData<List<OneLevelProcedure>> ("LevelProceduresData.xml", levelProcedures);
		}
		if (gameGuideList != null) {
			DataUtil.SaveEditorData<List<OneGameGuide>> ("GameGuideData.xml", gameGuideList);
		}
	}

	private void ResetEdit()
	{
		Debug.Log ("Reset");
		LoadData ();
		// Writing the field directly skips the setter, so the layers are not refreshed here.
		// Nothing is reinitialised when the board is locked or the level is not found.
		_currentGameGuide = null;
		if (levelProcedures != null && levelProcedures.Count > 0 && !ChessBoard.Instance.IsLocked) {
			levelProcedure = GetLevelProcedure(level);
			if(levelProcedure != null)
			{
				InitFirstGameGuide(levelProcedure.guideIndex);
				ChessBoard.Instance.InitChessBoard (column,row,levelProcedure,levelVO);
			}
		}
	}
	public OneLevelProcedure GetLevelProcedure(int level)
	{
		// Linear search that returns the first procedure with this level number.
		for(var i = 0; i < levelProcedures.Count;i ++)
		{
			if(levelProcedures[i].level == level)
			{
				return levelProcedures[i];
			}
		}
		return null;
	}
	public int GetLevelProcedureIndex(int level)
	{
		// Same search as GetLevelProcedure, but it returns the list position, or -1 when the level
		// is not found.
		for(var i = 0; i < levelProcedures.Count;i ++)
		{
			if(levelProcedures[i].level == level)
			{
				return i;
			}
		}
		return -1;
	}
		
	public void ShowIfComplete(bool isCompelted)
	{
		if (isCompelted) {
			moveCompleteTM.text = "Complete";
		}else {
			moveCompleteTM.text = "Not Complete";
		}
	}

	#region bombable or init random

	public void OnChangeBombable(tk2dUIToggleButton tb)
	{
		if (isLoad) {
			return;
		}
		ChessBoard.Instance.ChangeIfBomb (tb.IsOn);
	}

	public void OnChangeRandomable(tk2dUIToggleButton tb)
	{
		if (isLoad) {
			return;
		}
		ChessBoard.Instance.ChangeLayoutRandomable (tb.IsOn);
	}

	public void SetChangeBombable(bool enable)
	{
		ifBombTB.IsOn = enable;
	}

	public void SetChangeInitRandom(bool enable)
	{
		ifInitRandomTB.IsOn = enable;
	}
	#endregion

	#region Back To Editor
	public void BackToLevelEditor()
	{
		// SaveData still runs, because LoadLevel switches scenes only after the current frame.
		Application.LoadLevel ("LevelEditor");
		SaveData ();
	}
	#endregion
	

}
