/*
 * Records which board cells the level editor has marked for each condition type, and puts a tagged
 * sprite on each marked cell. A tap is handled only while the editor reports a selection. It is
 * raycast against the chess container layer, and the hit collider's name, split on '_', gives the
 * cell x and y. Each cell is added at most once to the current type's list. Pond cells hide the
 * board block instead of getting a marker. SetPos rebuilds markers and positions from saved data,
 * GetPos hands out the live list for a type, and ClearOne and DeleteAllChildren remove data and
 * markers. The type property has to be set before tapping, because it picks both the list and the
 * sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelEditorColliderPos : MonoBehaviour
{
	Ray _ray;
	RaycastHit _hit;

	public LevelEditor le;
   
    public List<Vector2> poses;
	Vector2 tmpPos;
    /// <summary>
    /// goDic holds the marker objects for each type and posesDic holds the cell coordinates; Start
    /// fills both with the same 18 keys as picNames. For pond, positions are added with no markers,
    /// so the two lists for a type need not line up by index.
    /// </summary>
    Dictionary<int, List<GameObject>> goDic = new Dictionary<int, List<GameObject>>();
    Dictionary<int, List<Vector2>> posesDic = new Dictionary<int, List<Vector2>>();
    /// <summary>
    /// Maps a condition type to the sprite name used for its markers; the type setter only updates
    /// the sprite name for keys listed here.
    /// </summary>
    Dictionary<int, string> picNames = new Dictionary<int, string>()
    {
        {13,"editor_clay"},//粘液
        {14,"editor_ice"},//冰块
        {28,"editor_box"},//箱子
        {39,"editor_boss_big"},//boss大
        {15,"editor_barrier"},//障碍
        {12,"editor_block"},//格子
        {18,"editor_big"},//消除大范围
        {38,"editor_boss_middle"},//boss中
        {19,"editor_pillar"},//消除直线
        {25,"editor_bubble"},//气泡
        {26,"editor_net"},//网
        {37,"editor_boss_small"},//boss小
        {17,"editor_pond"},//池子
        {20,"editor_npc"},//npc
        {31,"editor_chess_box"},//赛车道具
        {32,"editor_treature_box"},//宝箱
        {34,"editor_limit_box"},//限制箱子
        {35,"editor_rainbow"},//彩虹
    };

    void Start()
    {
        // Subscribed here and removed in OnDestroy.
        EasyTouch.On_SimpleTap += OnTapCell;
        poses = new List<Vector2>();
		tmpPos = new Vector2 ();

        posesDic.Add(13, new List<Vector2>());//粘液
        posesDic.Add(14, new List<Vector2>());//冰块
        posesDic.Add(28, new List<Vector2>());//箱子
        posesDic.Add(15, new List<Vector2>());//障碍
        posesDic.Add(12, new List<Vector2>());//格子
        posesDic.Add(17, new List<Vector2>());//池子
        posesDic.Add(35, new List<Vector2>());//彩虹
        posesDic.Add(18, new List<Vector2>());//消除大范围
        posesDic.Add(19, new List<Vector2>());//消除直线
        posesDic.Add(25, new List<Vector2>());//气泡
        posesDic.Add(26, new List<Vector2>());//网
        posesDic.Add(37, new List<Vector2>());//boss 小
        posesDic.Add(38, new List<Vector2>());//boss 中
        posesDic.Add(39, new List<Vector2>());//boss 大
        posesDic.Add(31, new List<Vector2>());//赛车道具
        posesDic.Add(32, new List<Vector2>());//宝箱
		posesDic.Add(20, new List<Vector2>());//npc
        posesDic.Add(34, new List<Vector2>());//限制箱子

        goDic.Add(13, new List<GameObject>());//粘液
        goDic.Add(14, new List<GameObject>());//冰块
        goDic.Add(28, new List<GameObject>());//箱子
        goDic.Add(15, new List<GameObject>());//障碍
        goDic.Add(12, new List<GameObject>());//格子
        goDic.Add(17, new List<GameObject>());//池子
        goDic.Add(35, new List<GameObject>());//彩虹
        goDic.Add(18, new List<GameObject>());//消除大范围
        goDic.Add(19, new List<GameObject>());//消除直线
        goDic.Add(25, new List<GameObject>());//气泡
        goDic.Add(37, new List<GameObject>());//boss 小
        goDic.Add(38, new List<GameObject>());//boss 中
        goDic.Add(39, new List<GameObject>());//boss 大
        goDic.Add(26, new List<GameObject>());//网
        goDic.Add(31, new List<GameObject>());//赛车道具
        goDic.Add(32, new List<GameObject>());//宝箱
		goDic.Add(20, new List<GameObject>());//npc
        goDic.Add(34, new List<GameObject>());//限制箱子
    }

    void OnDestroy()
    {
        EasyTouch.On_SimpleTap -= OnTapCell;
    }

    /// <summary>
    /// For a type missing from picNames, mType still changes but mTmpSpriteName keeps the previous
    /// type's sprite. For example, setting 12 and then 99 leaves "editor_block" as the sprite name.
    /// </summary>
    public int type
    {
        get
        {
            return mType;
        }
        set
        {
            mType = value;
            if (!picNames.ContainsKey(mType))
            {
                return;
            }
            mTmpSpriteName = picNames[mType];
        }
    }
    int mType;
    string mTmpSpriteName;

    /// <summary>
    /// Uses Input.mousePosition rather than the gesture's position. Collider names must have the
    /// form "x_y"; for example, "3_5" gives cell (3,5), and a non-numeric part makes int.Parse
    /// throw.
    /// </summary>
    void OnTapCell(Gesture gesture)
    {
        if (!le.IsSelected)
            return;
        _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(_ray,out _hit,float.PositiveInfinity,1<<LayerMask.NameToLayer("ChessContainerLayer")))
		{
            //保存位置数据
			string[] result = _hit.collider.name.Split('_');
			int cellx = int.Parse(result[0]);
			int celly = int.Parse(result[1]);
			tmpPos = new Vector2(cellx,celly);
            Debug.Log(mType);
            // Vector2 equality makes a second tap on the same cell for the same type hit the else
            // branch, so no duplicate position or marker is added.
            if (!posesDic[mType].Contains(tmpPos ))
			{
                //保存坐标
                posesDic[mType].Add(tmpPos);
                // Pond cells only hide the board block, so goDic for the pond type stays empty.
                if (mType == (int)Condition.POND)
                {
                    le.HideBlock(cellx, celly);
                }
                else
                {
                    //实例化一个标记
                    GameObject go = Instance.InitByLP("LevelEditorTag", "Tag", transform,
                        new Vector3(BoardPosHelper.cellxToPosX(cellx),
                            BoardPosHelper.cellyToPosY(celly, cellx % 2), -ChessBoard.GetSortingOrder(cellx, celly, 1)));
                    //设置精灵图片
                    go.GetComponent<tk2dSprite>().SetSprite(mTmpSpriteName);
                    //保存实例物体
                    goDic[mType].Add(go);
                }
			}
			else
			{
				print("it has pos,so return");
			}

		}
	}

    /// <summary>
    /// Rebuilds markers from saved positions. The poses are placed into posesDic by CopyTo, which
    /// clears the type's list and appends them, so they replace what that type held.
    /// </summary>
    public void SetPos(List<Vector2> poses, int type)
    {
        // Markers are made before the positions are copied in, and float coordinates are cast to
        // int for HideBlock.
        foreach (Vector2 v in poses)
        {
            if (type == (int)Condition.POND)//池子
            {
                le.HideBlock((int)v.x, (int)v.y);
            }
            else
            {
                GameObject go = Instance.InitByLP("LevelEditorTag", "Tag", transform,
                    BoardPosHelper.cellXYToPos(v, -ChessBoard.GetSortingOrder(v.x, v.y, 1)));
                go.GetComponent<tk2dSprite>().SetSprite(picNames[type]);
                goDic[type].Add(go);
            }
        }
        Debug.Log((Condition)type);
        // The parameter named poses hides the field of the same name, so the field is left as it
        // was here.
        poses.CopyTo(posesDic[type]);
    }

    /// <summary>
    /// Returns the live list, not a copy, so a caller holding it sees later taps and clears. Types
    /// without a list give null, which callers check.
    /// </summary>
    public List<Vector2> GetPos(int type)
    {
        if (!posesDic.ContainsKey(type))
        {
            Debug.Log("not contain the type :" + (Condition)type);
            return null;
        }
        else
        {
            return posesDic[type];
        }
    }

    /// <summary>
    /// Empties every list but keeps the keys, so later taps and SetPos still find a list for each
    /// type.
    /// </summary>
    public void DeleteAllChildren()
    {
        poses.Clear();
        foreach(int key in posesDic.Keys)
        {
            posesDic[key].Clear();
        }

        foreach (int key in goDic.Keys)
        {
            goDic[key].Clear();
        }

        transform.DestroyAllChildren();
    }

    /// <summary>
    /// An unknown type returns quietly. Blocks hidden for a pond are not shown again here; only
    /// positions and marker objects are removed.
    /// </summary>
    public void ClearOne(int type)
    {
        if (!posesDic.ContainsKey(type))
            return;
        posesDic[type].Clear();
        for (int i = 0; i < goDic[type].Count; i++)
        {
            Destroy(goDic[type][i]);
        }
        goDic[type].Clear();
    }
}
