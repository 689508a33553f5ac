/*
 * Parses string rows into float rows whose column 0 is a score threshold, then answers difficulty
 * lookups for a given score. AnalyseDeathModeHardness must fill the table before any lookup. Four
 * lookups scan from the last row back to the first row whose threshold is at or below the score,
 * which with ascending thresholds is the highest threshold reached. GetNextScore and
 * GetNeedToJudgeScore scan forward instead.
 */
using System.Collections.Generic;

public class DeathModeHardnessAnalyser
{
    public List<List<float>> scoreHardnessList = new List<List<float>>();

    public DeathModeHardnessAnalyser()
    {
    }

    /// <summary>
    /// Rows are appended rather than replaced, so a second call keeps the earlier rows. float.Parse
    /// uses the current culture and throws on any cell that is not a number.
    /// </summary>
    public void AnalyseDeathModeHardness(List<string[]> data)
    {
        foreach (string[] l in data)
        {
            List<float> one = new List<float>();
            for (int i = 0; i < l.Length; i++)
            {
                one.Add(float.Parse(l[i]));
            }
            scoreHardnessList.Add(one);
        }
    }

    public object[] GetChessTypePossibility(int score)
    {
        object[] arr = new object[4];
        // Example: with thresholds 0, 500 and 1000 and a score of 700, row 2 is skipped and row 1
        // matches. If no row is at or below the score, every slot of the returned array stays
        // null.
        for (int i = scoreHardnessList.Count - 1; i >= 0; i--)
        {
            if (scoreHardnessList[i][0] <= score)
            {
                arr[0] = ChessType.RAINBOW;
                arr[1] = scoreHardnessList[i][1];
                arr[2] = ChessType.BLOCK;
                arr[3] = scoreHardnessList[i][2];
                break;
            }
        }
        return arr;
    }

    public object[] GetAttachmentTypePossibility(int score)
    {
        object[] arr = new object[6];
        for (int i = scoreHardnessList.Count - 1; i >= 0; i--)
        {
            if (scoreHardnessList[i][0] <= score)
            {
                arr[0] = AttachmentType.NET;
                arr[1] = scoreHardnessList[i][10];
                arr[2] = AttachmentType.BUBBLE;
                arr[3] = scoreHardnessList[i][8];
                arr[4] = AttachmentType.ICE;
                arr[5] = scoreHardnessList[i][9];
                break;
            }
        }
        return arr;
    }

    public List<int> GetNeedToJudgeScore(int last, int current)
    {
        List<int> needToJudgeScore = new List<int>();
        for (int i = 0; i < scoreHardnessList.Count; i++)
        {
            // Both ends are inclusive: with thresholds 0, 500 and 1000, last 500 and current 1000
            // give 500 and 1000.
            if (scoreHardnessList[i][0] >= last && scoreHardnessList[i][0] <= current)
            {
                needToJudgeScore.Add((int)scoreHardnessList[i][0]);
            }
        }
        return needToJudgeScore;
    }

    public bool IfGenBoss(int score, int type)
    {
        bool tempType = false;
        for (int i = scoreHardnessList.Count - 1; i >= 0; i--)
        {
            if (scoreHardnessList[i][0] <= score)
            {
                // Column 5 belongs to SMALL_BOSS; any other type is offset from it by its enum
                // distance from SMALL_BOSS.
                if (scoreHardnessList[i][5 + (type - (int)ChessType.SMALL_BOSS)] > 0)
                {
                    tempType = true;
                }
                else
                {
                    tempType = false;
                }
                break;
            }
        }
        return tempType;
    }

    public int GetAttachConstCount(int index, int score)
    {
        float tempCount = 0;
        for (int i = scoreHardnessList.Count - 1; i >= 0; i--)
        {
            if (scoreHardnessList[i][0] <= score)
            {
                // A zero or negative cell, or no matching row, gives 0. The cast truncates, so 2.7
                // becomes 2.
                if (scoreHardnessList[i][index] > 0)
                {
                    tempCount = scoreHardnessList[i][index];
                }
                break;
            }
        }
        return (int)tempCount;
    }

    public int GetNextScore(int score)
    {
        // With thresholds 0, 500 and 1000, a score of 500 gives 1000. 999999999 comes back when no
        // threshold is above the score.
        for (int i = 0; i < scoreHardnessList.Count; i++)
        {
            if (scoreHardnessList[i][0] > score)
            {
                return (int)scoreHardnessList[i][0];
            }
        }
        return 999999999;
    }
}
