/// <summary>
/// Names sound effects and music tracks as string constants whose values equal the field names, so
/// callers write SoundConfig.Swap rather than the literal "Swap". The fields are static readonly,
/// not const. Their values are therefore read at run time, and they cannot appear where a
/// compile-time constant is required, such as switch case labels or attribute arguments.
/// </summary>
public class SoundConfig
{
	public static readonly string Click = "Click";
	public static readonly string GetStar = "GetStar";		//得星动画
	public static readonly string BGMForUI = "BGMForUI";	//UI背景音乐
	
	public static readonly string Swap = "Swap";				//交换
	public static readonly string Suck = "Suck";				//吸消除
	public static readonly string Grow = "Grow";				//长大
	public static readonly string GrowForBomb = "GrowForBomb";	//长大 连续吸
	public static readonly string Bomb = "Bomb";				//炸弹炸
	public static readonly string Generate = "Generate";				//收卡片生成
	public static readonly string ClickOne = "ClickOne";				//点一下
	public static readonly string BossMove = "BossMove";				//移动
	public static readonly string BossHurt = "BossHurt";				//受伤害
	public static readonly string IceBreak = "IceBreak";				//冰冻一个
	public static readonly string IceBreakTwo = "IceBreakTwo";			//冰冻2*
	
	public static readonly string ReachTarget = "ReachTarget";			//完成目标
	public static readonly string ReachOneTarget = "ReachOneTarget";			//完成一个目标
	public static readonly string NoMove = "NoMove";				//没有步数
	public static readonly string MoveBeLight = "MoveBeLight";				//剩余两步两个超时空
	
	public static readonly string Cool 		=	"Cool";
	public static readonly string Great 		=	"Great";
	public static readonly string Perfect 		=	"Perfect";
	public static readonly string Amazing 		=	"Amazing";
	
	public static readonly string BgForGame 	=	"BgForGame";
	public static readonly string TypeWords 		=	"TypeWords";
	public static readonly string Victory 		=	"Victory";
}
