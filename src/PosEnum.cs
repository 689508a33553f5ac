/// <summary>
/// Position keys; MONEY, value 0, is the only member.
/// </summary>
public enum PosEnum
{
	MONEY = 0,
}
