/// <summary>
/// Bomb shape codes; NULL sits at 100, apart from the shapes numbered 1 to 10.
/// </summary>
public enum BombType
{
    //爆炸对象的
    CENTER      = 1,
    SMALL_DIR   = 2,
    BIG_DIR     = 3,
    FOUR        = 4,
    V_SHAPE     = 5,
    T_SHAPE     = 6,
    X_SHAPE     = 7,

    FULL_SCREEN = 8,
    REACH_TARGET = 9,
    NULL        = 100,

	SPECIAL_ONE = 10,	//用于bossYule中的某个special
}
