/*
 * Static level data: board size, pass and limit conditions, move limit, star score thresholds and
 * chess type count. PassCondition stores one condition and formats it as text.
 */
using UnityEngine;
using System.Collections.Generic;

public class PassCondition {
    public int type;
    public int data;   //if mission number
    public List<Vector2> poses;//if mission position
    public int chessType;//color

    public override string ToString() {
        // type is cast to Condition for its name. poses must be non-null, or the loop below
        // throws.
        string result = ((Condition)type).ToString() + " " + data + " " + chessType + "\nposes : ";
        for (int i = 0; i < poses.Count; i++) {
            result += "  " + poses[i];
        }
        return result;
    }
}
public class StaticLevelVO   {                  
    public int level;
                                            //level of game
    public List<int> itemIds;               //itemIds;

    public int xNum;
    public int yNum;
    public List<PassCondition> passConditions;
    public List<PassCondition> limitConditions;

    public int limitMove;
    public int oneStarScore;
    public int twoStarScore;
    public int threeStarScore;

    public int chessTypeNum;
}
