/// <summary>
/// Gold amounts used by the store, held as static readonly values.
/// </summary>
public class StoreConfig
{
	public static readonly int goldToPlayAgain = 88;  //失败界面的复活金币
}
