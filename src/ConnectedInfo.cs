/*
 * Pairs a connected Chess with the ChessDirection it lies in.
 */
using UnityEngine;
public class ConnectedInfo
{
    public ChessDirection dir;
    public Chess conChess;

    public ConnectedInfo(Chess conChess, ChessDirection dir)
    {
        this.conChess = conChess;
        this.dir = dir;
    }
}
