/*
 * Reads suck damage from a table: row 0 holds the rainbow value and rows 1 to 5 the values for
 * counts 1 to 5.
 */
using System.Collections.Generic;

public class NanoSpecialHurtAnalyser
{
    public int rainbowSuckHurt;
    public List<int> suckHurtList = new List<int>();
    public static NanoSpecialHurtAnalyser instance { get { return SingletonO<NanoSpecialHurtAnalyser>.instance; } }

	public NanoSpecialHurtAnalyser ()
	{
	}

    public void AnalyseNanoSpecialHurtData(List<string[]> data)
    {
        rainbowSuckHurt = int.Parse(data[0][1]);
        for (int i = 1; i < 6; i++)
        {
            suckHurtList.Add(int.Parse(data[i][1]));
        }
    }

    /// <summary>
    /// Counts of 5 or more all use the fifth value; count 3 reads index 2, and a count of 0 or less
    /// throws.
    /// </summary>
    public int GetNormalSuckHurt(int count)
    {
        if (count >= 5)
        {
            return suckHurtList[4];
        }
        else
        {
            return suckHurtList[count - 1];
        }
    }
}
