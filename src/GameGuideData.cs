/*
 * Holds per-level guide layouts and supply lists; both stay null until assigned, since the
 * constructor sets neither.
 */
using System.Collections.Generic;

public class GameGuideData
{
    public List<List<List<int>>> levelChessTypeLayout;
    public List<List<SupplyChess>> levelPosChessTypeAddList;

    public GameGuideData()
    {
        
    }

    /// <summary>
    /// Builds a new list from each entry's Copy(), so adding to or removing from the result leaves
    /// the stored list unchanged.
    /// </summary>
    public List<SupplyChess> GetLevelPosChessTypeAddList(int index)
    {
        List<SupplyChess> tempList = new List<SupplyChess>();

        for (int i = 0; i < levelPosChessTypeAddList[index].Count; i++)
        {
            tempList.Add(levelPosChessTypeAddList[index][i].Copy());
        }
        return tempList;
    }

}
