// The editors' scenes (level editor, procedure editor, level-map tool, tween test), built in code.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Each name is a key of Engine.Scenes, the value Program checks --scene against before
    /// Engine.LoadScene builds it.
    /// </summary>
    static void RegisterEditors()
    {
        Engine.RegisterScene("LevelEditor", LevelEditor);
        Engine.RegisterScene("ProcedureEditor", ProcedureEditor);
        Engine.RegisterScene("TestLevelMap", LevelMapTool);
        Engine.RegisterScene("TestGroupMove", TweenTest);
    }

    // ---- form helpers: an input (its text shown on a label under it), a list with its items (its first item chosen), a label ----
    static UIInput Field(GameObject parent, string name) { var i = Add<UIInput>(parent, name); i.label = Label(i.gameObject, "text", ""); return i; }
    /// <summary>
    /// The items are appended to the list and the first becomes the value; an empty item set leaves
    /// the value unset. With a target, each change calls the named method on it.
    /// </summary>
    static UIPopupList Popup(GameObject parent, string name, System.Collections.Generic.IEnumerable<string> items, MonoBehaviour target = null, string method = null)
    {
        var p = Add<UIPopupList>(parent, name);
        p.items.AddRange(items);
        if (p.items.Count > 0) p.value = p.items[0];
        if (target != null) p.onChange.Add(new EventDelegate(target, method));
        return p;
    }
    static UILabel Label(GameObject parent, string name, string text) { var l = Add<UILabel>(parent, name); l.text = text; return l; }

    /// <summary>An editor's "UI Root" on the UI layer, with its UI camera; returned inactive.</summary>
    static GameObject UIRoot()
    {
        // The root is made inactive. Its camera sees only UILayer, so Commands.ScreenPoint uses it
        // for objects on that layer; the board and map cameras here exclude UILayer.
        GameObject root = Child(null, "UI Root", false);
        root.layer = UILayer;
        Camera uiCam = Add<Camera>(root, "Camera");
        uiCam.orthographic = true; uiCam.orthographicSize = 1; uiCam.cullingMask = 1 << UILayer;
        uiCam.gameObject.AddComponent<UICamera>();
        return root;
    }

    // ---- LevelEditor: the form (UI layer), the board's cell colliders and markers (ChessContainerLayer, seen by the main camera) ----
    static void LevelEditor()
    {
        // The board layer is looked up by name. It is shared by the cell prefab, the GameManager
        // root and the main camera's culling mask.
        int board = LayerMask.NameToLayer("ChessContainerLayer");
        // The prefabs are registered first, while every object of the scene is still inactive.
        LevelEditorPrefabs(board);

        GameObject root = UIRoot();
        Child(root, "Tips").tag = "Tips"; // GUIUtil.ShowText puts its tip under it

        // global:: is required because, inside this class, the name LevelEditor refers to this
        // builder method rather than the component type.
        var le = Add<global::LevelEditor>(root, "LevelEditor");
        GameObject f = le.gameObject;
        // Each panel is assigned to the editor's field and used as the parent in one step. The
        // Normal panel is active; the Branch panel starts inactive.
        GameObject normal = le.goNormalLevel = Child(f, "Normal");
        le.iptLoadLevel = Field(normal, "iptLoadLevel"); Button(normal, "btnLoad", le, "OnClickLoad");
        le.iptInsertLevel = Field(normal, "iptInsertLevel"); Button(normal, "btnInsert", le, "OnClickInsert");
        le.iptDeleteLevel = Field(normal, "iptDeleteLevel"); Button(normal, "btnDelete", le, "OnClickDelete");
        le.iptChangeLevel = Field(normal, "iptChangeLevel"); Button(normal, "btnChange", le, "OnClickChange");
        Button(normal, "btnNew", le, "OnClickNew");
        Button(normal, "btnSave", le, "OnClickSave");
        GameObject branch = le.goBranchLevel = Child(f, "Branch", false);
        le.iptNewBranch = Field(branch, "iptNewBranch"); Button(branch, "btnNewBranch", le, "OnClickNewBranch");
        // Starts empty, so no branch is chosen. OnBranchValueChange runs on each later change.
        le.plBranches = Popup(branch, "plBranches", new string[0], le, "OnBranchValueChange");
        le.iptChangeBranch = Field(branch, "iptChangeBranch"); Button(branch, "btnChangeBranch", le, "OnClickChangeBranch");
        Button(branch, "btnDeleteBranch", le, "OnClickDeleteBranch");
        Button(branch, "btnSaveBranch", le, "OnClickSaveBranch");
        Button(f, "btnBranch", le, "OnToggleBranch");

        le.lbLevel = Label(f, "lbLevel", "?");
        le.iptXNum = Field(f, "iptXNum"); le.iptYNum = Field(f, "iptYNum"); Button(f, "btnNumChange", le, "ClickOnNumChange");
        le.iptColor = Field(f, "iptColor"); le.iptMove = Field(f, "iptMove");
        le.iptOneStar = Field(f, "iptOneStar"); le.iptTwoStar = Field(f, "iptTwoStar"); le.iptThreeStar = Field(f, "iptThreeStar");
        // Each list starts with one fixed entry, followed by the keys of itemTypeDic. Popup copies
        // the array into each list, so the four lists do not share storage.
        var itemNames = new[] { "无" }.Concat(global::LevelEditor.itemTypeDic.Keys).ToArray();
        // The four lists are named plItem0 to plItem3, and each starts on the fixed first entry.
        le.plItems = Enumerable.Range(0, 4).Select(i => Popup(f, "plItem" + i, itemNames)).ToArray();
        le.passConditionContainer = Child(f, "PassConditions").transform; Button(f, "btnAddPass", le, "OnClickAddPassCondition");
        le.limitConditionContainer = Child(f, "LimitConditions").transform; Button(f, "btnAddLimit", le, "OnClickAddLimitCondition");
        Button(f, "btnGuide", le, "OnClickJumpToGuideScene");

        // The board: the cell grid under "BlockCollider", the markers under the picker; shrunk as one by LevelEditor.OnNumChange.
        GameObject gm = Child(null, "GameManager", false);
        gm.layer = board;
        le.tranGameManager = gm.transform;
        le.tranBlockCollider = Child(gm, "BlockCollider").transform;
        // The editor and its LevelEditorColliderPos point at each other, both set here rather than
        // looked up at run time.
        le.lecp = Add<LevelEditorColliderPos>(gm, "LevelEditorColliderPos");
        le.lecp.le = le;
        GameObject camObj = Child(null, "Main Camera", false);
        camObj.tag = "MainCamera";
        Camera cam = camObj.AddComponent<Camera>();
        // The camera is orthographic with size 1200, so it views 2400 world units tall, centred at
        // (750, 800). It sees only the board layer. Its MainCamera tag makes Commands.ScreenPoint
        // prefer it for board objects.
        cam.orthographic = true; cam.orthographicSize = 1200; cam.cullingMask = 1 << board;
        camObj.transform.position = new Vector3(750, 800, -5000);

        // Each root was built inactive and is given to Activate only once all its fields have been
        // set.
        Activate(camObj); Activate(gm); Activate(root);
    }

    /// <summary>The prefabs the editor instantiates: a cell collider, the tip, a cell marker, a condition row, a limit row.</summary>
    static void LevelEditorPrefabs(int board)
    {
        GameObject cell = Child(null, "BlockCollider", false);
        cell.layer = board;
        // The collider is ten units smaller than a board cell in width and height, which leaves a
        // gap between neighbouring cells; it is ten units deep.
        cell.AddComponent<BoxCollider>().size = new Vector3(BoardPosHelper.BOARD_WIDTH - 10, BoardPosHelper.BOARD_HEIGHT - 10, 10);
        // Each template stays inactive and is registered under the name given, separately from the
        // scene's live objects.
        Engine.Prefab(cell, "BlockCollider");

        // The tip GUIUtil.ShowText shows: its text and the fade it plays.
        GameObject tip = Child(null, "UITip", false);
        var tips = tip.AddComponent<UITips>();
        tip.AddComponent<TweenAlpha>();
        tips.commonlabel = Label(tip, "text", "");
        tips.sprite = Add<UISprite>(tip, "bg");
        Engine.Prefab(tip, "UITip");

        GameObject tag = Child(null, "LevelEditorTag", false);
        // The cell marker has only a renderer and a tk2dSprite.
        tag.AddComponent<MeshRenderer>(); tag.AddComponent<tk2dSprite>();
        Engine.Prefab(tag, "LevelEditorTag");

        // A pass/trigger row: its number, type list, select and delete buttons, and a panel per kind of type.
        var colors = global::LevelEditor.colorTypeDic.Keys.ToArray();
        var skills = global::LevelEditor.skillTypeDic.Keys.ToArray();
        // The condition type names are the values of passStringDic; the limit row below uses the
        // same list.
        var types = global::LevelEditor.passStringDic.Values.ToArray();
        GameObject pass = Child(null, "PassCondition", false);
        var pc = pass.AddComponent<PassConditionCtrl>();
        pc.lbIndex = Label(pass, "index", "");
        pc.plPassConditions = Popup(pass, "type", types, pc, "OnValueChange");
        GameObject sel = Button(pass, "select", pc, "ClickOnSelect").gameObject;
        pc.lbSelect = Label(sel, "label", "选择"); pc.lbSelectBg = Add<UISprite>(sel, "bg");
        Button(pass, "delete", pc, "OnClickDelete");
        // Each kind panel starts inactive, with its own inputs under it.
        pc.score = Child(pass, "score", false); Field(pc.score, "count");
        pc.posChooser = Child(pass, "posChooser", false); Field(pc.posChooser, "boxCount"); Field(pc.posChooser, "count");
        pc.colorBall = Child(pass, "colorBall", false);
        pc.skillChooser = Child(pass, "skillChooser", false);
        // Three pairs in each panel: color0–color2 with count0–count2, and skill0–skill2 with
        // count0–count2.
        for (int i = 0; i < 3; i++)
        {
            Popup(pc.colorBall, "color" + i, colors); Field(pc.colorBall, "count" + i);
            Popup(pc.skillChooser, "skill" + i, skills); Field(pc.skillChooser, "count" + i);
        }
        pc.goBoss = Child(pass, "goBoss", false);
        // The boss list starts empty.
        Popup(pc.goBoss, "bosses", new string[0]); Field(pc.goBoss, "bossId"); Field(pc.goBoss, "count");
        Button(pc.goBoss, "btnAddBoss", pc, "OnClickAddBoss");
        Engine.Prefab(pass, "PassCondition");

        // A limit row: the random-box panel (item list, count, the row's list, cell picking) or the other types' panel (count, cell picking).
        GameObject limit = Child(null, "LimitCondition", false);
        var lc = limit.AddComponent<LimitConditionCtrl>();
        lc.popup = Popup(limit, "type", types, lc, "OnValueChange");
        lc.deleteBtn = Button(limit, "delete", lc, "OnDelete");
        lc.goRB = Child(limit, "goRB", false);
        // A fixed list of fifteen entries for the random-box panel.
        Popup(lc.goRB, "items", new[] { "怒气", "彩虹", "黑泥", "栅栏", "分数", "连爆", "吸收", "爆炸", "金币", "BOSS", "冰块", "石头", "网", "气泡", "空" });
        Field(lc.goRB, "count"); Popup(lc.goRB, "list", new string[0]);
        Button(lc.goRB, "btnAddItem", lc, "OnAddItem"); Button(lc.goRB, "btnDeleteItem", lc, "OnDeleteItem");
        lc.goOther = Child(limit, "goOther", false);
        Field(lc.goOther, "count");
        // Both panels get the same ChooseLimitCondition button, calling OnSelected, with its own
        // label and background.
        foreach (GameObject panel in new[] { lc.goRB, lc.goOther })
        {
            GameObject choose = Button(panel, "ChooseLimitCondition", lc, "OnSelected").gameObject;
            Label(choose, "label", "选择"); Add<UISprite>(choose, "bg");
        }
        Engine.Prefab(limit, "LimitCondition");
    }

    /// <summary>A tk2d button: its click sends method(tk2dUIItem) to target's object; a text under it shows its caption.</summary>
    static tk2dUIItem TkButton(GameObject parent, string name, MonoBehaviour target, string method)
    {
        var i = Add<tk2dUIItem>(parent, name);
        // A default-sized BoxCollider gives the button something for a touch raycast to hit.
        i.gameObject.AddComponent<BoxCollider>();
        i.sendMessageTarget = target.gameObject; i.SendMessageOnClickMethodName = method;
        // The caption is the button's own name, so dump shows the button by that text.
        Add<tk2dTextMesh>(i.gameObject, "text").text = name;
        return i;
    }
    static tk2dTextMesh TkText(GameObject parent, string name, string tag = null)
    {
        var t = Add<tk2dTextMesh>(parent, name);
        // The tag is optional; it lets game code find this text by tag.
        if (tag != null) t.gameObject.tag = tag;
        return t;
    }
    static tk2dUITextInput TkInput(GameObject parent, string name, string tag = null)
    {
        var t = Add<tk2dUITextInput>(parent, name);
        // The input's label is a child text mesh named "text".
        t.inputLabel = TkText(t.gameObject, "text");
        if (tag != null) t.gameObject.tag = tag;
        return t;
    }
    static tk2dUIToggleButton TkToggle(GameObject parent, string name, MonoBehaviour target = null, string method = null)
    {
        var b = Add<tk2dUIToggleButton>(parent, name);
        b.gameObject.AddComponent<BoxCollider>();
        // Each toggle has inactive "on" and "off" children. Without a target, it sends no message
        // of its own.
        b.onStateObject = Child(b.gameObject, "on", false); b.offStateObject = Child(b.gameObject, "off", false);
        if (target != null) { b.sendMessageTarget = target.gameObject; b.SendMessageOnToggleMethodName = method; }
        return b;
    }
    static tk2dUIToggleButtonGroup TkRadio(GameObject parent, string name, MonoBehaviour target, string method, params string[] buttons)
    {
        GameObject g = Child(parent, name);
        var group = g.AddComponent<tk2dUIToggleButtonGroup>();
        // Each toggle is built without its own target, so only the group reports a change, by
        // calling method on target.
        group.toggleBtns = buttons.Select(b => TkToggle(g, b)).ToArray();
        group.sendMessageTarget = target.gameObject; group.SendMessageOnChangeMethodName = method;
        return group;
    }

    // ---- ProcedureEditor: the board in editor mode (GameScene's objects), the editor's tk2d panels, the guide layers ----
    static void ProcedureEditor()
    {
        // As in GameScene: the cameras, the board's tagged containers, the background, sounds, curves.
        GameObject board = Board("GuideContainer");
        // The position editor's cover (a SpriteModel put on PositionEditorLayer) is touched: FingerEventController raycasts that layer.
        var cover = (GameObject)Resources.Load("SpriteModel");
        // A collider is added only when the loaded object has none, so a repeated pass leaves the
        // existing collider and its size as they are.
        if (cover.GetComponents<BoxCollider>().Length == 0) cover.AddComponent<BoxCollider>().size = new Vector3(BoardPosHelper.BOARD_WIDTH, BoardPosHelper.BOARD_HEIGHT, 1);
        var lsc = Child(null, "LoadingSpriteCollection", false);
        lsc.AddComponent<tk2dSpriteAnimator>();
        lsc.AddComponent<LoadingSpriteCollection>();
        // Activated at once, before the board.
        Activate(lsc);
        // GameManager.Start shows the HUD in editor mode (its calls do nothing there).
        Add<GameHUDView>(null, "GameHUDView");
        // The position editor's covers lie over the pieces, in the board's frame.
        var pe = Add<ChessBoardPosEditor>(board, "PosEditor");
        // The position editor uses its own transform as its container.
        pe.container = pe.transform;
        // The board is live before the editor panel below exists.
        Activate(board);

        // The editor's panel: the tagged labels, inputs and toggles GameProcedureEditorMain.Awake finds, its buttons, the guide layers.
        GameObject root = Child(null, "ProcedureEditor", false);
        GameObject mainObj = Child(root, "GameProcedureEditorMain", false);
        var main = mainObj.AddComponent<GameProcedureEditorMain>();
        TkText(root, "Score", GameGuideEditorTag.EDITOR_SCORE_TM); TkText(root, "PossibleMove", GameGuideEditorTag.EDITOR_POSSIBLE_MOVE_TM);
        TkText(root, "Move", GameGuideEditorTag.EDITOR_MOVE_TM); TkText(root, "Level", GameGuideEditorTag.EDITOR_LEVEL_TM);
        TkText(root, "Loading", GameGuideEditorTag.EDITOR_LOADING_TM).text = "loading..."; TkText(root, "MoveComplete", GameGuideEditorTag.EDITOR_MOVE_COMPLETE_TM);
        // The chain adds EditOrGameRBC to the radio group's object, then sets that object's tag.
        TkRadio(root, "EditOrGame", main, "OnRatioBtnChange", "EditRB", "GameRB").gameObject.AddComponent<EditOrGameRBC>().tag = GameGuideEditorTag.EDITOR_RBC;
        var moves = Add<PossibleMoveContainerCtrl>(root, "PossibleMoves");
        moves.tag = GameGuideEditorTag.EDITOR_POSSIBLE_MOVE_CONTAINER;
        TkInput(root, "LevelInput", GameGuideEditorTag.EDITOR_LEVEL_TI);
        TkToggle(root, "IfBomb", main, "OnChangeBombable").tag = GameGuideEditorTag.EDITOR_IFBOMB_TB;
        TkToggle(root, "IfInitRandom", main, "OnChangeRandomable").tag = GameGuideEditorTag.EDITOR_IFRANDOM_TB;
        // All seven buttons call the one handler OnBtnClick, and each is captioned with its own
        // name.
        foreach (string b in new[] { "SaveButton", "ResetButton", "CompleteButton", "UnCompleteButton", "ChangeToLevelButton", "BackButton", "DeleteLevelButton" })
            TkButton(root, b, main, "OnBtnClick");
        GameObject gg = Child(mainObj, "GameGuide");
        TkButton(gg, "AddGuideButton", main, "OnGameGuideClickBtn"); TkButton(gg, "DeleteGuideButton", main, "OnGameGuideClickBtn");
        GameObject l1 = Child(gg, "Layer1"); l1.AddComponent<LayerOneController>();
        TkText(l1, "ifHasGameGuideTM"); TkText(l1, "IdTM");
        GameObject l2 = Child(gg, "Layer2"); var c2 = l2.AddComponent<LayerTwoController>();
        // The "From" and "To" texts each get a ShowButton child.
        foreach (string n in new[] { "From", "To" }) TkButton(TkText(l2, n).gameObject, "ShowButton", c2, "ShowBtnClicked");
        TkText(l2, "Point"); TkInput(l2, "PointIndexTI"); TkButton(l2, "ConfirmPointIndexButton", c2, "OnLayerButtonClicked");
        GameObject l3 = Child(gg, "Layer3"); var c3 = l3.AddComponent<LayerThreeController>();
        TkText(l3, "ContentPosTM"); TkInput(l3, "ContentPosTI"); TkButton(l3, "ConfirmContentPosButton", c3, "OnLayerButtonClicked");
        GameObject l4 = Child(gg, "Layer4"); var c4 = l4.AddComponent<LayerFourController>();
        TkButton(TkText(l4, "ShowBlockCountTM").gameObject, "ShowButton", c4, "ShowBtnClicked");
        GameObject l5 = Child(gg, "Layer5"); var c5 = l5.AddComponent<LayerFiveController>();
        TkRadio(l5, "ClickOrStepRGB", main, "ClickOrStepRBGChange", "ClickToCloseRB", "NextStepCloseRB");
        TkButton(TkText(l5, "TouchableBlockCountTM").gameObject, "ShowButton", c5, "ShowBtnClicked");
        // A recorded move's button (PossibleMoveContainerCtrl lists them).
        GameObject mv = Child(null, "one_move_procedure_btn", false);
        mv.AddComponent<PossibleMoveEditorCtrl>(); TkText(mv, "text");
        // The registered template becomes the model the container copies for each recorded move.
        moves.model = Engine.Prefab(mv, "one_move_procedure_btn");

        // The board's GameManager wakes when the editor has loaded (GameProcedureEditorMain.StartGame).
        GameObject gm = Child(null, "GameManager", false);
        gm.AddComponent<GameManager>();
        // The GameManager stays inactive: its unset fields are filled, but nothing here activates
        // it.
        Engine.FillUnsetFields(gm);
        main.gameManager = gm;
        // Runs only after every child of root exists, so all of them are covered.
        Engine.FillUnsetFields(root);
        // mainObj was made inactive in its own right, so activating root does not wake it.
        // Activating it second means GameProcedureEditorMain.Awake runs only after the tagged
        // objects under root are active.
        root.SetActive(true);
        mainObj.SetActive(true);
    }

    // ---- TestLevelMap: the map tiles (Map layer, touched through the main camera), the markers, the form (number, buttons) ----
    static void LevelMapTool()
    {
        int map = LayerMask.NameToLayer("Map");
        // The tile object and its prefab both take the name from PrefabConfig.Level_Map_Bg.
        GameObject tile = Child(null, PrefabConfig.Level_Map_Bg, false);
        tile.layer = map;
        tile.AddComponent<MeshRenderer>(); tile.AddComponent<tk2dSprite>();
        tile.AddComponent<BoxCollider>().size = new Vector3(768, 1024, 1); // a 1536 x 2048 tile at the tool's scale 2
        Engine.Prefab(tile, PrefabConfig.Level_Map_Bg);
        GameObject marker = Child(null, "LevelTest", false);
        var tlc = marker.AddComponent<TestLevelCtrl>();
        // The marker holds two sprites, "selected" and "normal", plus a text label.
        tlc.isSelected = Add<tk2dSprite>(marker, "selected"); tlc.normal = Add<tk2dSprite>(marker, "normal"); tlc.label = TkText(marker, "label");
        Engine.Prefab(marker, "LevelTest");

        GameObject camObj = Child(null, "Main Camera", false);
        camObj.tag = "MainCamera";
        Camera cam = camObj.AddComponent<Camera>();
        // The camera is orthographic with size 1024 and positioned at y 1024, so it views world y
        // from 0 to 2048. It sees only the map layer.
        cam.orthographic = true; cam.orthographicSize = 1024; cam.cullingMask = 1 << map;
        camObj.transform.position = new Vector3(0, 1024, -10);
        Activate(camObj);

        GameObject root = UIRoot();
        var tool = Add<TestLevelMap>(root, "TestLevelMap");
        tool.input = Field(tool.gameObject, "input");
        // Each button is named after the TestLevelMap method it calls, and calls that method.
        foreach (string m in new[] { "ClickToLoad", "ClickToChange", "ClickToDelete", "ClickToClear", "ClickToSave" }) Button(tool.gameObject, m, tool, m);
        // The map root sits on the map layer, with separate containers for background tiles and
        // level markers.
        GameObject mapObj = Child(null, "Map", false);
        mapObj.layer = map;
        tool.mapBgContainer = Child(mapObj, "MapBg").transform;
        tool.levelContainer = Child(mapObj, "Levels").transform;
        Activate(mapObj); Activate(root);
    }

    // ---- TestGroupMove: TestGroupMoveMain with its piece model; its on-screen button ("btn", drawn in OnGUI) calls OnTap ----
    static void TweenTest()
    {
        GameObject piece = Child(null, "TestChess", false);
        piece.AddComponent<MeshRenderer>(); piece.AddComponent<tk2dSprite>();
        Engine.Prefab(piece, "TestChess");
        GameObject camObj = Child(null, "Main Camera", false);
        camObj.tag = "MainCamera";
        Camera cam = camObj.AddComponent<Camera>();
        // No culling mask is set, so this camera keeps its default mask. Size 1024 centred at y
        // 1024 again spans y from 0 to 2048.
        cam.orthographic = true; cam.orthographicSize = 1024;
        camObj.transform.position = new Vector3(768, 1024, -10);
        Activate(camObj);
        GameObject main = Child(null, "TestGroupMoveMain", false);
        // The inactive, registered piece becomes the model the test copies.
        main.AddComponent<TestGroupMoveMain>().objModel = piece;
        Activate(main);
    }
}
