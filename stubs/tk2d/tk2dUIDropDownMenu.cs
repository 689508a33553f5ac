// Stand-in for 2D Toolkit's tk2dUIDropDownMenu (own code, written from the game's calls).
using System;
using System.Collections.Generic;
using UnityEngine;

// A list of item names and the chosen Index; a change of Index shows the item on selectedTextMesh,
// fires OnSelectedItemChange and SendMessages SendMessageOnSelectedItemChangeMethodName.
public class tk2dUIDropDownMenu : MonoBehaviour
{
    public tk2dTextMesh selectedTextMesh;
    public GameObject sendMessageTarget;
    public string SendMessageOnSelectedItemChangeMethodName = "";
    public event Action OnSelectedItemChange;

    [SerializeField] List<string> itemList = new List<string>();
    [SerializeField] int index;

    public List<string> ItemList { get { return itemList; } set { itemList = value ?? new List<string>(); } }

    public int Index
    {
        get { return index; }
        set
        {
            if (value < 0 || value >= itemList.Count || value == index) return;
            index = value;
            UpdateSelectedItemLabel();
            if (OnSelectedItemChange != null) OnSelectedItemChange();
            if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnSelectedItemChangeMethodName))
                sendMessageTarget.SendMessage(SendMessageOnSelectedItemChangeMethodName, this);
        }
    }

    public string SelectedItem { get { return index >= 0 && index < itemList.Count ? itemList[index] : null; } }

    // Rebuilds the menu from ItemList: the index is kept in range and its item shown.
    public void UpdateList()
    {
        if (index >= itemList.Count) index = 0;
        UpdateSelectedItemLabel();
    }

    void UpdateSelectedItemLabel()
    {
        if (selectedTextMesh != null) selectedTextMesh.text = SelectedItem ?? "";
    }
}
