/*
 * Builds a grid of cover sprites over the chess board and lets the player select cells on it,
 * either a single cell or any set of cells. Each cell has a sprite in gameObjList and a matching
 * flag in boolList, both indexed [column][row]; the sprite's colour mirrors the flag, showColor
 * when selected and hideColor when not. The static edit mode decides what a click does, and
 * switching it also moves finger input between the position-editor layer and the chess container
 * layer. InitPosEditor must run before the other methods, and GetResult reads the selection back.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChessBoardPosEditor : MonoBehaviour {

    /// <summary>
    /// Holds the last instance to run Awake; IfCanEdit reads it together with the static edit mode.
    /// </summary>
    public static ChessBoardPosEditor _instance;

    public static ChessBoardPosEditor Instance
    {
        get { return _instance; }
        set { _instance = value; }
    }

    public Transform container;
    GameObject coverModel;

    List<List<GameObject>> gameObjList = new List<List<GameObject>>();
    List<List<bool>> boolList = new List<List<bool>>();

    int xNum;
    int yNum;

    enum EditModel
    {
        EditOne,
        EditMulti,
        EditNull,
    }

    /// <summary>
    /// Static so that IfCanEdit can read it without an instance; EditNull means no selection is in
    /// progress.
    /// </summary>
    static EditModel editModel;
    Vector2 onePos;

    void Awake()
    {
        _instance = this;
        coverModel = Resources.Load("SpriteModel") as GameObject;

        editModel = EditModel.EditNull;
    }

    public static bool IfCanEdit
    {
        get
        {
            return _instance != null && editModel == EditModel.EditNull;
        }
    }

    public void InitPosEditor(int xNum, int yNum)
    {
        this.xNum = xNum;
        this.yNum = yNum;

        // Clearing and rebuilding lets a board of a new size replace the previous grid's lists.
        gameObjList.Clear();
        boolList.Clear();

        for (int i = 0; i < xNum; i++)
        {
            List<GameObject> yList = new List<GameObject>();
            List<bool> boolYList = new List<bool>();

            for (int j = 0; j < yNum; j++)
            {
                GameObject sprite_parent = new GameObject();
                sprite_parent.name = "container_" + i + "_" + j;
                sprite_parent.transform.parent = container;
                sprite_parent.transform.localScale = Vector3.one;
                // The cell position comes from BoardPosHelper, with the column parity i % 2 passed
                // to the row conversion.
                sprite_parent.transform.localPosition = new Vector3(BoardPosHelper.cellxToPosX(i), BoardPosHelper.cellyToPosY(j, i % 2), 0);

                GameObject sprite_model = Instantiate(coverModel) as GameObject;
                sprite_model.name = "posEditorCover";
                // The cover sits on the position-editor layer, which is the layer SetEditModel
                // hands to finger input while editing.
                sprite_model.layer = LayerMask.NameToLayer(GameLayer.PositionEditorLayer);
                sprite_model.transform.parent = sprite_parent.transform;
                sprite_model.transform.localScale = Vector3.one;
                sprite_model.transform.localPosition = Vector3.zero;
                tk2dSprite sprite = sprite_model.GetComponent<tk2dSprite>();
                sprite.SortingOrder = 12000;
                sprite.color = GameConfig.hideColor;
                yList.Add(sprite_model);

                sprite.SetSprite(SpriteCollectionHelper.Instance.uiAndBackgroundSpCollection, "ui_cover_2");

                boolYList.Add(false);
            }

            gameObjList.Add(yList);
            boolList.Add(boolYList);
        }

        // A new grid starts hidden, with editing turned off.
        Hide();
    }

	public void Hide()
	{
		for (int i = 0; i < xNum; i++)
		{
			for (int j = 0; j < yNum; j++)
			{
				gameObjList[i][j].SetActive(false);
			}
		}
        SetEditModel(EditModel.EditNull);
	}

	public void Show()
	{
		for (int i = 0; i < xNum; i++)
		{
			for (int j = 0; j < yNum; j++)
			{
				gameObjList[i][j].SetActive(true);
			}
		}
	}

    public void RefreshChessBoard(List<Vector2> showList)
    {
        Show();
        SetEditModel(EditModel.EditMulti);

        for (int i = 0; i < xNum; i++)
        {
            for (int j = 0; j < yNum; j++)
            {
                tk2dSprite sprite = gameObjList[i][j].GetComponent<tk2dSprite>();
                // Matching uses Vector2 equality on the cell index, so entries outside the grid
                // match no cell and are ignored.
                if (showList.Contains(new Vector2(i, j)))
                {
                    sprite.color = GameConfig.showColor;
                    boolList[i][j] = true;
                }
                else
                {
                    sprite.color = GameConfig.hideColor;
                    boolList[i][j] = false;
                }
            }
        }
    }

    public void RefreshChessBoard(Vector2 pos)
    {
        Show();
        SetEditModel(EditModel.EditOne);

        for (int i = 0; i < xNum; i++)
        {
            for (int j = 0; j < yNum; j++)
            {
                tk2dSprite sprite = gameObjList[i][j].GetComponent<tk2dSprite>();
                // Selects only the cell equal to pos and clears any earlier selection.
                if (pos == new Vector2(i, j))
                {
                    sprite.color = GameConfig.showColor;
                    boolList[i][j] = true;
                }
                else
                {
                    sprite.color = GameConfig.hideColor;
                    boolList[i][j] = false;
                }
            }
        }
    }

    private void SetEditModel(EditModel model)
    {
        editModel = model;

        if (editModel == EditModel.EditNull)
        {
            FingerEventController.Instance.SetLayer(GameLayer.ChessContainerLayer);
        }
        else
        {
            FingerEventController.Instance.SetLayer(GameLayer.PositionEditorLayer);
        }
    }

    public void ClickPosEditorCover(Vector2 pos)
    {
        // Casting truncates, so (2.7, 1.2) picks cell (2, 1); in multi mode, indices outside the
        // grid make the list indexer throw, while in single mode they clear every cell, and with
        // editing off only onePos is stored.
        int xPos = (int)pos.x;
        int yPos = (int)pos.y;
        onePos = pos;

        if (editModel == EditModel.EditOne)
        {
            for (int i = 0; i < xNum; i++)
            {
                for (int j = 0; j < yNum; j++)
                {
                    tk2dSprite sprite = gameObjList[i][j].GetComponent<tk2dSprite>();
                    if (i == xPos && j == yPos)
                    {
                        sprite.color = GameConfig.showColor;
                        boolList[i][j] = true;
                    }
                    else
                    {
                        sprite.color = GameConfig.hideColor;
                        boolList[i][j] = false;
                    }
                }
            }
        }
        else if (editModel == EditModel.EditMulti)
        {
            // Multi mode toggles only the clicked cell, so a second click on it restores its
            // earlier state.
            boolList[xPos][yPos] = !boolList[xPos][yPos];
            tk2dSprite sprite = gameObjList[xPos][yPos].GetComponent<tk2dSprite>();
            if (boolList[xPos][yPos])
            {
                sprite.color = GameConfig.showColor;
            }
            else
            {
                sprite.color = GameConfig.hideColor;
            }
        }
    }

    public List<Vector2> GetResult()
    {
        List<Vector2>  list = new List<Vector2>();
        // Walks columns, then rows, so with cells (1,0) and (0,1) selected the list comes back as
        // (0,1), (1,0).
        for (int i = 0; i < xNum; i++)
        {
            for (int j = 0; j < yNum; j++)
            {
                if (boolList[i][j])
                {
                    list.Add(new Vector2(i, j));
                }
            }
        }

        return list;
    }
}
