// The game scene (the board, its controllers, the HUD's containers and cameras), built in code.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void GameScene()
    {
        GameObject board = Board("GameGuide");
        Activate(board);

        // Animation art the board is read by (blank libraries end a clip at once): a reshuffled piece (RefreshLayout) shows its
        // new colour through its "jump", one frame of its own sprite; the idle hint's "move_tip" stays up a second on its cells.
        tk2dSpriteCollectionData pudding = SpriteCollectionHelper.Instance.puddingSpCollection;
        foreach (string c in new[] { "red", "green", "blue", "yellow", "cyan", "purple", "effect" })
        {
            var lib = ((GameObject)Resources.Load("GameAnimation_" + c)).GetComponent<tk2dSpriteAnimation>();
            string clip = c == "effect" ? "move_tip" : RoleAnimType.JUMP, sprite = c == "effect" ? "move_tip" : "static_chess_" + c;
            if (lib.GetClipByName(clip) != null) continue;
            var frame = new tk2dSpriteAnimationFrame { spriteCollection = pudding, spriteId = pudding.GetSpriteIdByName(sprite) };
            var frames = Enumerable.Repeat(frame, c == "effect" ? 30 : 1).ToArray();
            lib.clips = lib.clips.Concat(new[] { new tk2dSpriteAnimationClip { name = clip, frames = frames, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once } }).ToArray();
        }

        // The paint item's colour panel (ItemCtrl shows it): a button per colour, named as its ChessType in lower case, with a collider
        // on the layer FingerEventController raycasts while the panel is up.
        GameObject colours = Child(null, "ChangeColorPanel", false);
        for (int i = 0; i < 6; i++)
        {
            GameObject c = Child(colours, ((ChessType)i).ToString().ToLower());
            c.layer = LayerMask.NameToLayer(GameLayer.ChangeColorPanelLayer);
            c.AddComponent<BoxCollider>().size = new Vector3(150, 150, 1);
            c.transform.localPosition = new Vector3(200 + i * 200, 0, 0);
        }
        colours.AddComponent<ChangeColorPanelCtrl>();
        Activate(colours);

        // GameManager last: its Awake adds ChessBoard and the controllers, which find the objects above.
        GameObject gm = Child(null, "GameManager", false);
        gm.AddComponent<GameManager>();
        Activate(gm);
    }

    /// <summary>The cameras, the board and its tagged containers (found by ChessBoard, FxController, GameGuideController), the UI
    /// and guide containers, the backgrounds, the chess prefab, sounds and curves: the objects the game scene and the procedure
    /// editor share. The board is returned inactive.</summary>
    static GameObject Board(string guideName)
    {
        // The board camera (tk2d: a world unit is a design pixel; 1536 wide) and the background camera PosHelper converts with.
        float half = 1536f * Screen.height / Screen.width / 2;
        GameObject camObj = Child(null, "Main Camera", false);
        camObj.tag = "MainCamera";
        Camera cam = camObj.AddComponent<Camera>();
        cam.orthographic = true; cam.orthographicSize = half; cam.cullingMask = ~(1 << UILayer);
        camObj.transform.position = new Vector3(768, half, -10);
        camObj.AddComponent<tk2dCamera>();
        Activate(camObj);
        GameObject backCam = Child(null, "BackgroundCamera", false);
        backCam.tag = GameTag.BACKGROUND_CAMERA;
        Camera bc = backCam.AddComponent<Camera>();
        bc.orthographic = true; bc.orthographicSize = half; bc.cullingMask = 0; bc.depth = -1;
        backCam.transform.position = camObj.transform.position;
        Activate(backCam);
        GameObject board = Child(null, "ChessBoard", false);
        board.tag = GameTag.CHESS_BOARD;
        Child(board, "AttachContainer");
        Child(board, "BlockContainer").tag = GameTag.BLOCK_CONTAINER;
        Child(board, "ChessContainer").tag = GameTag.CHESS_CONTAINER;
        Child(board, "FxContainer").tag = GameTag.FX_CONTAINER;
        GameObject ui = Child(null, "UIContainer", false);
        ui.tag = GameTag.UI_CONTAINER;
        ui.AddComponent<UIController>();
        Activate(ui);
        GameObject guide = Child(null, guideName, false);
        guide.tag = GameTag.GAME_GUIDE;
        Activate(guide);
        GameObject bg = Child(null, "Background", false);
        bg.tag = GameTag.BACKGROUND;
        foreach (string n in new[] { "bottom", "middle", "front" }) Add<tk2dSprite>(bg, n);
        bg.AddComponent<BackgroundController>();
        Activate(bg);
        GameObject bottom = Child(null, "BottomBackground", false);
        bottom.AddComponent<MeshRenderer>(); bottom.AddComponent<tk2dSprite>();
        bottom.AddComponent<BottomBackgroundController>();
        Activate(bottom);
        // The board's models (blank prefabs, children made when asked) carry the sprite parts that code reaches from a parent.
        if (!Engine.Assets.ContainsKey("Chess"))
        {
            foreach (string m in new[] { "AnimationModel", "SpriteModel" })
            {
                var model = (GameObject)Resources.Load(m);
                model.GetComponent<MeshRenderer>(); model.GetComponent<tk2dSprite>();
                if (m == "AnimationModel") model.GetComponent<tk2dSpriteAnimator>();
            }
            var chess = (GameObject)Resources.Load("Chess");
            // A chess piece's touch collider: FingerEventController raycasts the chess layer and reads the Chess on the hit's parent.
            GameObject touch = new GameObject("touch");
            touch.transform.parent = chess.transform;
            touch.layer = LayerMask.NameToLayer(GameLayer.ChessContainerLayer);
            touch.AddComponent<BoxCollider>().size = new Vector3(BoardPosHelper.BOARD_WIDTH, BoardPosHelper.BOARD_HEIGHT, 1);
            Engine.Prefab(chess, "Chess");
        }
        // The board's sounds (SoundManager.Instance: the menu's is gone) and the tween curves (AnimCurveHelper.Instance), plain 0..1 ramps.
        GameObject sound = Child(null, "SoundManager", false);
        sound.AddComponent<SoundManager>();
        Activate(sound);
        GameObject curves = Child(null, "AnimCurveHelper", false);
        var ach = curves.AddComponent<AnimCurveHelper>();
        ach.animCurve1 = AnimationCurve.Linear(0, 0, 1, 1); ach.animCurve2 = AnimationCurve.Linear(0, 0, 1, 1); ach.animCurve3 = AnimationCurve.Linear(0, 0, 1, 1);
        Activate(curves);
        return board;
    }
}
