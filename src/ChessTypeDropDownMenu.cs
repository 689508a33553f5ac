/*
 * Fills a tk2d drop-down with the names of ChessType values 0 to 4 and copies the chosen position
 * into the static index, so other code can read the last selection without holding the menu.
 */
using UnityEngine;
using System.Collections.Generic;
public class ChessTypeDropDownMenu : MonoBehaviour
{
    private tk2dUIDropDownMenu menu;
    public static int index = 0;
    void Awake()
    {
        menu = GetComponent<tk2dUIDropDownMenu>();
        menu.OnSelectedItemChange += OnSelectedItemChange;
        Init();
    }

    public void OnSelectedItemChange()
    {
        index = menu.Index;
    }

    public void Init()
    {
        List<string> strlist = new List<string>();
        for (int i = 0; i < 5; i++)
        {
            strlist.Add(((ChessType)i).ToString());
        }
        menu.ItemList = strlist;
        menu.UpdateList();
    }
}
