/*
 * Holds one bomb's data: timing and order values, damage and score, its chess and board positions,
 * a link to a preceding LayerBomb, and per-direction range lists. The constructor starts every
 * direction list empty, AddChessDir appends to them, and ToString reports only their counts.
 */
using System.Collections.Generic;
using UnityEngine;

public class LayerBomb
{
    public BombType type;
    public int run;
    public float time;
    public int seq;
    public int hurt;
    public int score;
    public List<int> smallDirs;
    public List<int> smallDisList;
    public List<int> smallDisAffectList;
    public List<int> bigDirs;
    public List<int> bigDisList;
    public List<List<int>> bigDisAffectList;
    public List<Vector2> threeLineOrFanRange;
    public int bombRound;
    public Chess chess;
    public Vector2 pos;
    public Vector2 rootPos;
    public LayerBomb preLayerBomb;
    public ShapeJudgeResult sr;

    public LayerBomb(
        int run, float time, int seq, int hurt, int score, int bombRound, 
        Chess bombChess, Vector2 bombPos, Vector2 rootPos, BombType type, LayerBomb preLayerBomb, ShapeJudgeResult sr = null)
    {
        this.run = run;
        this.time = time;
        this.seq = seq;
        this.hurt = hurt;
        this.score = score;
        this.chess = bombChess;
        this.pos = bombPos;
        this.rootPos = rootPos;
        this.type = type;
        this.preLayerBomb = preLayerBomb;
        this.smallDirs = new List<int>();
        this.smallDisList = new List<int>();
        this.smallDisAffectList = new List<int>();
        this.bigDirs = new List<int>();
        this.bigDisList = new List<int>();
        this.bigDisAffectList = new List<List<int>>();
        // Unlike the other lists this one starts null, so code that reads it must check for null
        // first.
        this.threeLineOrFanRange = null;
        this.bombRound = bombRound;
        this.sr = sr;
    }

    public override string ToString()
    {
        return type + " run:" + run + " time:" + time + " seq:" + seq + " hurt:" + hurt + " score:" + score + " pos:" + pos + " rootPos:" + rootPos + " dirs:" + smallDirs.Count + " bigDirs: " + bigDirs.Count + " bombRound:" + bombRound;
    }

    public string ToStringTwo()
    {
        return pos + " " + rootPos + " " + type + " " + time;
    }

    /// <summary>
    /// Appends to parallel lists, so index i in each list describes the same direction. The big
    /// branch also adds an empty inner list so bigDisAffectList stays aligned with the others.
    /// Example: calling AddChessDir(true, 2, 3) twice gives bigDirs [2, 2], bigDisList [3, 3] and
    /// two empty affect lists. smallDisAffectList is not touched here.
    /// </summary>
    public void AddChessDir(bool ifBig, int dir, int dis)
    {
        if (ifBig)
        {
            this.bigDirs.Add(dir);
            this.bigDisList.Add(dis);
            this.bigDisAffectList.Add(new List<int>());
        }
        else
        {
            this.smallDirs.Add(dir);
            this.smallDisList.Add(dis);
        }
    }

}
