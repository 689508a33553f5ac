/*
 * Event carrying board positions. The click constructor fills only fromPos, leaving toPos at the
 * Vector2 default of zero, while the two-point constructor sets both.
 */
using UnityEngine;

public class FingerEventType : FLEventBase {

    public static readonly string CLICK_CHESS = "CLICK_CHESS";
    
    /// <summary>
    /// 起点
    /// </summary>
    public Vector2 fromPos;
    /// <summary>
    /// 终点
    /// </summary>
    public Vector2 toPos;

    public FingerEventType(string type, Vector2 fromPos,Vector2 toPos) :base(type)
    {
        this.fromPos = fromPos;
        this.toPos = toPos;
    }
    public FingerEventType(string type, Vector2 clickPos):base(type)
    {
        fromPos = clickPos;
    }
    }
