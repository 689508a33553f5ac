/*
 * Labels one clickable entry with a ChessType name and keeps its type and number. Init forwards
 * the entry's clicks to the given controller's OnChoose, and ShowChoose paints the label yellow
 * when chosen and white otherwise.
 */
using UnityEngine;

public class ChessTypeGuide : MonoBehaviour
{
    private tk2dUIItem uiItem;

    private tk2dTextMesh tm;

    public ChessType type;

    public int index;

    void Awake()
    {
        tm = GetComponentInChildren<tk2dTextMesh>();
        uiItem = GetComponentInChildren<tk2dUIItem>();
    }

    public void Init(ChessTypeGuideCtrl ctrl, int num, ChessType tp)
    {
        index = num;
        type = tp;
        tm.text = tp.ToString();
        // Each Init call adds another handler, so calling Init twice on one entry makes a single
        // click run OnChoose twice.
        uiItem.OnClickUIItem += ctrl.OnChoose;
    }

    public void ShowChoose(bool isChosse)
    {
        if (isChosse)
        {
            tm.color = Color.yellow;
        }
        else
        {
            tm.color = Color.white;
        }
    }
}
