/// <summary>
/// Guide tip kinds numbered 0 to 2; Normal is the default value.
/// </summary>
public enum GameGuideTipType
{
	Normal = 0,
	Next = 1,
	Lock = 2,
}
