using UnityEngine;

/// <summary>
/// Also runs in edit mode, so Awake fires in the editor too.
/// </summary>
[ExecuteInEditMode]
public class YToggle : UIBaseView
{
    //点击后确认选中状态
    public UIButton[] btns;//按钮数组

    /// <summary>
    /// goToggles[i] holds the objects shown for btns[i]. Unity does not serialize jagged arrays, so
    /// this is not set from the Inspector.
    /// </summary>
    public GameObject[][] goToggles;//对应不同按钮的数组


    void Awake()
    {
        // A length mismatch is only logged; setup continues. goToggles may still be unset here and
        // assigned by code before the first click.
        if (goToggles != null && btns.Length != goToggles.Length)
        {
            Debug.LogError("button num must be equal to toggle num!");
        }

        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].onClick.Add(new EventDelegate(this, "OnClick"));
        }

    }

    void OnClick()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            // Only the pressed button's group is shown; all others are hidden.
            if (btns[i] == UIButton.current)
            {
                foreach (var item in goToggles[i])
                {
                    item.SetActive(true);
                }
            } 
            else
            {
                foreach (var item in goToggles[i])
                {
                    item.SetActive(false);
                }
            }
        }
        
    }


    


}
