/*
 * Event object that passes its type string to the base and carries a Vector2 position.
 */
using UnityEngine;

public class ChessEventType : FLEventBase
{
    public static readonly string CHESS_MOVE_COMPELTE = "CHESS_MOVE_COMPELTE";

    public Vector2 pos;

    public ChessEventType(string type,Vector2 pos) : base(type)
    {
        this.pos = pos;
    }
}
