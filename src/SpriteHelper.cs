/*
 * Builds a sprite name from a task condition and a type number.
 */
using UnityEngine;


public class SpriteHelper
{

    public static string GetSprite(Condition condition, int type = 6)
    {
        if (condition == Condition.BOMB || condition == Condition.SUCK || condition == Condition.REMOVE)
        {
            // Types below 6 name a ChessType directly. Higher types subtract 7 and add "_small",
            // so type 8 gives the name of ChessType value 1 plus "_small".
            if (type < 6)
            {
                return ((ChessType) type).ToString().ToLower();
            }
            else
            {
                return ((ChessType) (type - 7)).ToString().ToLower() + "_small";
            }
        }
        else if (condition == Condition.BOSS)
        {
            return ((ChessType) type).ToString().ToLower();
        }
        else if (condition == Condition.RANDOM_BOX)
        {
            return "box";
        }
        else if (condition == Condition.SKILL)
        {
            // SKILL with type 3 gives "skill_3".
            return condition.ToString().ToLower() + "_" + type;
        }
        else
        {
            return condition.ToString().ToLower();
        }
    }
}
