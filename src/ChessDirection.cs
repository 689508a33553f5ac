/*
 * Six directions, numbered 0 to 5 clockwise from TOP.
 */
using UnityEngine;


public enum ChessDirection
{   
    TOP = 0,
    RIGTH_TOP = 1,
    RIGHT_BOTTOM = 2,
    BOTTOM = 3,
    LEFT_BOTTOM = 4,
    LEFT_TOP = 5,
}
