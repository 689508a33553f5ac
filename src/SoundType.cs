/*
 * Sound identifiers numbered without gaps from 0 to 24, so casting any int in that range gives a
 * named member. BGMForUI and BgForGame are the two music entries.
 */
using UnityEngine;

public enum SoundType
{	
    Click       =0,
    GetStar     =1,
    BGMForUI    =2,
    TypeWords   =3,
    Victory     =4,
    /*下面为在关卡中的音效*/
    Swap        =5,
    Suck        =6,
    Grow        =7,
    GrowForBomb =8,
    Bomb        =9,
    Generate    =10,
    ClickOne    =11,
    BossMove    =12,
    BossHurt    =13,
    IceBreak    =14,
    IceBreakTwo =15,
    ReachTarget =16,
    NoMove      =17,
    MoveBeLight =18,
    Cool        =19,
    Great       =20,
    Perfect     =21,
    Amazing     =22,
    BgForGame   =23,
    ReachOneTarget  = 24,   /*达成一个目标条件*/
}
