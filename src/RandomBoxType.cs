/// <summary>
/// Kinds of content a random box can hold, numbered 0 to 15.
/// </summary>
public enum RandomBoxType
{
	ANGER = 0,
	RAINBOW = 1,
	CLAY = 2,
	BARRIER = 3,
	BOSS = 4,
	ICE = 5,
	BLOCK = 6,
	NET = 7,
	BUBBLE = 8,
	EMPTY = 9,
	SCORE = 10,
	COMBO = 11,
	SUCK = 12,
	BOMB_CHESS = 13,
	REMOVE = 14,
	MONEY = 15,
}
