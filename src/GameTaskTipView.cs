/*
 * Shows a game's task list as TaskRecord units. Each Add method appends one unit with its intro
 * text, and ShowTask shows the view and ticks units off.
 */
using UnityEngine;



public class GameTaskTipView : UIGridContainer
{
    public void ShowTask(int overNum)
    {
        Show();       
        // Only the first overNum - 1 units are checked: overNum 3 ticks units 0 and 1, and overNum
        // 0 or 1 ticks none.
        for (int i = 0; i < overNum-1; i++)
        {
            (listGridUnits[i] as TaskRecordUnit).PlayCheck();
        }
    }

    public void AddLevelModeTask(Condition condition)
    {
        string intro = string.Empty;
        if (GameConfig.dicPassConditionIntros.ContainsKey((int) condition))
        {
            // Random.Range with ints excludes the upper bound, so any intro in the list can be
            // picked.
            intro =
                GameConfig.dicPassConditionIntros[(int) condition]
                    [Random.Range(0, GameConfig.dicPassConditionIntros[(int) condition].Count)];
        }
        else
        {
            intro = condition.ToString() + " mei pei!";
        }

        var taskUnit = AddUnit("TaskRecord") as TaskRecordUnit;
        taskUnit.InitTask(intro);
    }

    public void AddOtherModeTask()
    {
        var taskUnit = AddUnit("TaskRecord") as TaskRecordUnit;
        taskUnit.InitTask(Config.gameModeInfos[(int) Config.mode].intro);
    }

    
}
