/// <summary>
/// 具体数值，可作配置参考
/// </summary>
public class AchievementConfig
{

	public AchievementConfig ()
	{
	}


	/// <summary>
	/// Every value is static readonly, so it is fixed once the type is initialized and is read
	/// without an instance.
	/// </summary>
	public static readonly int bestComboMini=5;//成就1，7，每段
	public static readonly int bestLevelMini=5;//成就2，8，每段
	public static readonly int bestLevelAdd=5;//成就2，8，每段
	/// <summary>
	/// Fields pair by prefix, a Mini value with an Add value; bestComboMini is the only one with no
	/// Add partner.
	/// </summary>
	public static readonly int accumScoreMini=100000;//成就3，9，每段
	public static readonly int accumScoreAdd=100000;//成就3，9，每段

	public static readonly int timeModeBestScoreMini=20000;//成就4，7，每段
	public static readonly int timeModeBestScoreAdd=10000;//成就4，7，每段
	public static readonly int moveModeBestScoreMini=20000;//成就5，7，每段
	public static readonly int moveModeBestScoreAdd=10000;//成就5，7，每段
	public static readonly int deathModeBestScoreMini=20000;//成就6，7，每段
	public static readonly int deathModeBestScoreAdd=10000;//成就6，7，每段

	/// <summary>
	/// The skill pairs use smaller numbers than the score pairs: 100 and 50 for chess, 25 and 25
	/// for blocks.
	/// </summary>
	public static readonly int skillChessMini=100;//成就3，7，每段
	public static readonly int skillChessAdd=50;//成就3，7，每段
	public static readonly int skillBlockMini=25;//成就5，7，每段
	public static readonly int skillBlockAdd=25;//成就5，7，每段
}
