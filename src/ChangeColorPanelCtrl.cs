/*
 * Runs the colour-choice panel as a single instance set in Start. Show places the panel above a
 * finger point and gives it input focus, and Hide hands input back to the chess container.
 * SetChoose records the picked colour in chessType for other code to read.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeColorPanelCtrl : MonoBehaviour
{
    public ChessType chessType;

    private static ChangeColorPanelCtrl _instance;

    public static ChangeColorPanelCtrl Instance
    {
        get 
        { 
            return _instance;
        }
    }

    private void Start()
    {
        // Instance stays null until Start runs, so callers must not use it before then.
        _instance = this;
        
        // The first six ChessType values are looked up as lowercase child names, so each colour
        // needs a child object named that way.
        for (int i = 0; i < 6; i++ )
        {
            string name = ((ChessType)i).ToString().ToLower();
            chessDir[name] = transform.FindChild(name).gameObject;
        }
        // Hiding here also sets the input layer back to the chess container.
        Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // The panel sits 80 units above finger point 7.
        transform.position = GameHUDView.uInstance.GetFingerPointPos(7, false) + Vector3.up * 80f;
        FingerEventController.Instance.SetLayer(GameLayer.ChangeColorPanelLayer);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        FingerEventController.Instance.SetLayer(GameLayer.ChessContainerLayer);
    }

    public void SetChoose(string name)
    {
        // A name matching none of the six cases leaves chessType unchanged.
        switch (name)
        {
            case "red":         
                chessType = ChessType.RED;
                break;

            case "blue":
                chessType = ChessType.BLUE;
                break;

            case "yellow":
                chessType = ChessType.YELLOW;
                break;

            case "purple":
                chessType = ChessType.PURPLE;
                break;

            case "green":
                chessType = ChessType.GREEN;
                break;

            case "cyan":
                chessType = ChessType.CYAN;
                break;
        }

    }

    private Dictionary<string, GameObject> chessDir = new Dictionary<string, GameObject>();

}
