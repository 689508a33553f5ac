/*
 * Shows a task-record row with intro text; PlayCheck shows the check animation and recolors the
 * text once, and later calls return early because isChecked stays true.
 */
using UnityEngine;

public class TaskRecordUnit : UIGridUnit 
{
    public UILabel lbIntro;
    public UISpriteAnimation saCheck;
    public GameObject goCheck;

    public bool isChecked;

    void Awake()
    {
      
    }
    public void InitTask(string text)
    {
        lbIntro.text = text;
    }

    public void PlayCheck()
    {
        if (isChecked)
        {
            return;
        }
        saCheck.gameObject.SetActive(true);
        lbIntro.color = new Color(0.9843137f, 0.80784315f, 0.5294118f, 1f);

        isChecked = true;
    }
}
