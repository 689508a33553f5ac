/*
 * Stores a move between two board positions. MoveInfoComparer treats a move and its reverse as
 * equal, so a hash set or Distinct call that uses this comparer keeps only one move of each such
 * pair.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveInfo {

    public Vector2 fromPos;
    public Vector2 toPos;

    public MoveInfo()
    {
    }

    public MoveInfo(Vector2 from, Vector2 to)
    {
        this.fromPos = from;
        this.toPos = to;
    }

    public override string ToString()
    {
        return "fromPos : " + fromPos + " toPos : " + toPos;
    }

}

public class MoveInfoComparer : IEqualityComparer<MoveInfo>
{
    public static MoveInfoComparer instance = new MoveInfoComparer ();

    public bool Equals(MoveInfo x, MoveInfo y)
    {
        if (x.fromPos == y.fromPos && x.toPos == y.toPos ||
            x.fromPos == y.toPos && x.toPos == y.fromPos)
        {
            return true;
        }
        else
        {
            return false;
        }

    }
    // If Equals() returns true for a pair of objects 
    // then GetHashCode() must return the same value for these objects.
    public int GetHashCode(MoveInfo obj)
    {
        // XOR does not depend on order, so reversed moves get the same hash: from (1,2) to (3,2)
        // gives 1^2^3^2 = 2 either way. Each coordinate is truncated to an int first.
        return (int)obj.fromPos.x ^ (int)obj.fromPos.y ^ (int)obj.toPos.x ^ (int)obj.toPos.y;
    }
}
