/// <summary>
/// Guide step identifiers numbered 0 to 5.
/// </summary>
public enum EGuideID
{
	SKILL_LEVELUP = 0,
	SKILL_LEARN = 1,
	REMAIN_MOVE = 2,
	MONEY = 3,
	ANGER = 4,
	PASSCONDITION = 5,
}
