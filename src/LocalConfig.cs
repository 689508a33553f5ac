/// <summary>
/// Constant keys for locally saved values: user name, current and best score and combo, current
/// level, network flag, new-record flag and a temporary treasure count.
/// </summary>
public class LocalConfig  //本地存储名字配置
{
	public const string userName = "userName";

	public const string currentScore = "currentScore";  //当前分数

	public const string currentComb = "currentComb";  //当前连击数

	public const string levelScore = "levelScore";  //当前关往日最高分

	public const string levelComb = "levelComb";  //当前关往日最高

	public const string currentLevel = "currentLevel";

	public const string IsConnect = "IsConnect";  //是否可以连接网络

	public const string isNewRecord = "isNewRecord";  //是否突破记录

	//临时的宝箱数显示（本地保存，不传输云端）

	public const string tmpTreasure = "TmpTreasure";
}
