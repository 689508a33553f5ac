// The editors' scenes (level editor, procedure editor, level-map tool, tween test), built in code.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void RegisterEditors()
    {
        Engine.RegisterScene("LevelEditor", LevelEditor);
    }

    // ---- form helpers: an input (its text shown on a label under it), a list with its items (its first item chosen), a label ----
    static UIInput Field(GameObject parent, string name) { var i = Add<UIInput>(parent, name); i.label = Label(i.gameObject, "text", ""); return i; }
    static UIPopupList Popup(GameObject parent, string name, System.Collections.Generic.IEnumerable<string> items, MonoBehaviour target = null, string method = null)
    {
        var p = Add<UIPopupList>(parent, name);
        p.items.AddRange(items);
        if (p.items.Count > 0) p.value = p.items[0];
        if (target != null) p.onChange.Add(new EventDelegate(target, method));
        return p;
    }
    static UILabel Label(GameObject parent, string name, string text) { var l = Add<UILabel>(parent, name); l.text = text; return l; }

    // ---- LevelEditor: the form (UI layer), the board's cell colliders and markers (ChessContainerLayer, seen by the main camera) ----
    static void LevelEditor()
    {
        int board = LayerMask.NameToLayer("ChessContainerLayer");
        LevelEditorPrefabs(board);

        GameObject root = Child(null, "UI Root", false);
        root.layer = UILayer;
        Camera uiCam = Add<Camera>(root, "Camera");
        uiCam.orthographic = true; uiCam.orthographicSize = 1; uiCam.cullingMask = 1 << UILayer;
        uiCam.gameObject.AddComponent<UICamera>();
        Child(root, "Tips").tag = "Tips"; // GUIUtil.ShowText puts its tip under it

        var le = Add<global::LevelEditor>(root, "LevelEditor");
        GameObject f = le.gameObject;
        GameObject normal = le.goNormalLevel = Child(f, "Normal");
        le.iptLoadLevel = Field(normal, "iptLoadLevel"); Button(normal, "btnLoad", le, "OnClickLoad");
        le.iptInsertLevel = Field(normal, "iptInsertLevel"); Button(normal, "btnInsert", le, "OnClickInsert");
        le.iptDeleteLevel = Field(normal, "iptDeleteLevel"); Button(normal, "btnDelete", le, "OnClickDelete");
        le.iptChangeLevel = Field(normal, "iptChangeLevel"); Button(normal, "btnChange", le, "OnClickChange");
        Button(normal, "btnNew", le, "OnClickNew");
        Button(normal, "btnSave", le, "OnClickSave");
        GameObject branch = le.goBranchLevel = Child(f, "Branch", false);
        le.iptNewBranch = Field(branch, "iptNewBranch"); Button(branch, "btnNewBranch", le, "OnClickNewBranch");
        le.plBranches = Popup(branch, "plBranches", new string[0], le, "OnBranchValueChange");
        le.iptChangeBranch = Field(branch, "iptChangeBranch"); Button(branch, "btnChangeBranch", le, "OnClickChangeBranch");
        Button(branch, "btnDeleteBranch", le, "OnClickDeleteBranch");
        Button(branch, "btnSaveBranch", le, "OnClickSaveBranch");
        Button(f, "btnBranch", le, "OnToggleBranch");

        le.lbLevel = Label(f, "lbLevel", "?");
        le.iptXNum = Field(f, "iptXNum"); le.iptYNum = Field(f, "iptYNum"); Button(f, "btnNumChange", le, "ClickOnNumChange");
        le.iptColor = Field(f, "iptColor"); le.iptMove = Field(f, "iptMove");
        le.iptOneStar = Field(f, "iptOneStar"); le.iptTwoStar = Field(f, "iptTwoStar"); le.iptThreeStar = Field(f, "iptThreeStar");
        var itemNames = new[] { "无" }.Concat(global::LevelEditor.itemTypeDic.Keys).ToArray();
        le.plItems = Enumerable.Range(0, 4).Select(i => Popup(f, "plItem" + i, itemNames)).ToArray();
        le.passConditionContainer = Child(f, "PassConditions").transform; Button(f, "btnAddPass", le, "OnClickAddPassCondition");
        le.limitConditionContainer = Child(f, "LimitConditions").transform; Button(f, "btnAddLimit", le, "OnClickAddLimitCondition");
        Button(f, "btnGuide", le, "OnClickJumpToGuideScene");

        // The board: the cell grid under "BlockCollider", the markers under the picker; shrunk as one by LevelEditor.OnNumChange.
        GameObject gm = Child(null, "GameManager", false);
        gm.layer = board;
        le.tranGameManager = gm.transform;
        le.tranBlockCollider = Child(gm, "BlockCollider").transform;
        le.lecp = Add<LevelEditorColliderPos>(gm, "LevelEditorColliderPos");
        le.lecp.le = le;
        GameObject camObj = Child(null, "Main Camera", false);
        camObj.tag = "MainCamera";
        Camera cam = camObj.AddComponent<Camera>();
        cam.orthographic = true; cam.orthographicSize = 1200; cam.cullingMask = 1 << board;
        camObj.transform.position = new Vector3(750, 800, -5000);

        Activate(camObj); Activate(gm); Activate(root);
    }

    /// <summary>The prefabs the editor instantiates: a cell collider, the tip, a cell marker, a condition row, a limit row.</summary>
    static void LevelEditorPrefabs(int board)
    {
        GameObject cell = Child(null, "BlockCollider", false);
        cell.layer = board;
        cell.AddComponent<BoxCollider>().size = new Vector3(BoardPosHelper.BOARD_WIDTH - 10, BoardPosHelper.BOARD_HEIGHT - 10, 10);
        Engine.Prefab(cell, "BlockCollider");

        // The tip GUIUtil.ShowText shows: its text and the fade it plays.
        GameObject tip = Child(null, "UITip", false);
        var tips = tip.AddComponent<UITips>();
        tip.AddComponent<TweenAlpha>();
        tips.commonlabel = Label(tip, "text", "");
        tips.sprite = Add<UISprite>(tip, "bg");
        Engine.Prefab(tip, "UITip");

        GameObject tag = Child(null, "LevelEditorTag", false);
        tag.AddComponent<MeshRenderer>(); tag.AddComponent<tk2dSprite>();
        Engine.Prefab(tag, "LevelEditorTag");

        // A pass/trigger row. The boss panel comes first: OnClickAddBoss takes the row's first active list.
        var colors = global::LevelEditor.colorTypeDic.Keys.ToArray();
        var skills = global::LevelEditor.skillTypeDic.Keys.ToArray();
        var types = global::LevelEditor.passStringDic.Values.ToArray();
        GameObject pass = Child(null, "PassCondition", false);
        var pc = pass.AddComponent<PassConditionCtrl>();
        pc.goBoss = Child(pass, "goBoss", false);
        Popup(pc.goBoss, "bosses", new string[0]); Field(pc.goBoss, "bossId"); Field(pc.goBoss, "count");
        Button(pc.goBoss, "btnAddBoss", pc, "OnClickAddBoss");
        pc.lbIndex = Label(pass, "index", "");
        pc.plPassConditions = Popup(pass, "type", types, pc, "OnValueChange");
        GameObject sel = Button(pass, "select", pc, "ClickOnSelect").gameObject;
        pc.lbSelect = Label(sel, "label", "选择"); pc.lbSelectBg = Add<UISprite>(sel, "bg");
        Button(pass, "delete", pc, "OnClickDelete");
        pc.score = Child(pass, "score", false); Field(pc.score, "count");
        pc.posChooser = Child(pass, "posChooser", false); Field(pc.posChooser, "boxCount"); Field(pc.posChooser, "count");
        pc.colorBall = Child(pass, "colorBall", false);
        pc.skillChooser = Child(pass, "skillChooser", false);
        for (int i = 0; i < 3; i++)
        {
            Popup(pc.colorBall, "color" + i, colors); Field(pc.colorBall, "count" + i);
            Popup(pc.skillChooser, "skill" + i, skills); Field(pc.skillChooser, "count" + i);
        }
        Engine.Prefab(pass, "PassCondition");

        // A limit row: the random-box panel (item list, count, the row's list, cell picking) or the other types' panel (count, cell picking).
        GameObject limit = Child(null, "LimitCondition", false);
        var lc = limit.AddComponent<LimitConditionCtrl>();
        lc.popup = Popup(limit, "type", types, lc, "OnValueChange");
        lc.deleteBtn = Button(limit, "delete", lc, "OnDelete");
        lc.goRB = Child(limit, "goRB", false);
        Popup(lc.goRB, "items", new[] { "怒气", "彩虹", "黑泥", "栅栏", "分数", "连爆", "吸收", "爆炸", "金币", "BOSS", "冰块", "石头", "网", "气泡", "空" });
        Field(lc.goRB, "count"); Popup(lc.goRB, "list", new string[0]);
        Button(lc.goRB, "btnAddItem", lc, "OnAddItem"); Button(lc.goRB, "btnDeleteItem", lc, "OnDeleteItem");
        lc.goOther = Child(limit, "goOther", false);
        Field(lc.goOther, "count");
        foreach (GameObject panel in new[] { lc.goRB, lc.goOther })
        {
            GameObject choose = Button(panel, "ChooseLimitCondition", lc, "OnSelected").gameObject;
            Label(choose, "label", "选择"); Add<UISprite>(choose, "bg");
        }
        Engine.Prefab(limit, "LimitCondition");
    }
}
