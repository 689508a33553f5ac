/// <summary>
/// Names of the UI prefabs: level map and level buttons, tips, items, flying sprites and combo
/// effects, rank list entries for each mode, bonus time, and gold, magic and reward item panels.
/// Each field is static readonly rather than const, so callers read the string at run time instead
/// of holding a compiled copy. The values are plain asset names, so a prefab renamed without
/// updating its string here no longer matches.
/// </summary>
public class PrefabConfig
{
	public static readonly string UI_Com_Mission = "Mission"; //迷你面板
	public static readonly string Achivement = "Achivement"; //挑战任务百分比显示
	public static readonly string Level_Button = "Level"; //开始关卡按钮
	public static readonly string Level_Map_Bg = "LevelMapBg";
	public static readonly string Level_Map_Cull = "LevelMapCull";
	public static readonly string LevelModeRecord = "LevelModeRecord";  //关卡模式的最好成绩
	public static readonly string GameTip = "GameTip";
	public static readonly string Item = "Item";
	public static readonly string ItemEmpty = "ItemEmpty"; //物品获得并消耗掉出现
	public static readonly string FlySprite = "FlySprite";
	public static readonly string AngerEffect = "AngerEffect"; //连击UI特效
	public static readonly string AnimEffect = "AnimEffect"; //特效挂载物

	public static readonly string TimeFlyEffect = "TimeFlyEffect"; //时间飞出

	public static readonly string LevelRankUnit = "LevelRankUnit";
	public static readonly string TimeRankUnit = "TimeRankUnit";
	public static readonly string SkillItemUnit = "SkillItemUnit";
	public static readonly string ClassicalRankUnit = "ClassicalRankUnit";  //经典排行榜条目
	public static readonly string EndlessRankUnit = "EndlessRankUnit";  //无限排行榜条目
	public static readonly string OtherModeRankUnit = "OtherModeRankUnit";  //其他模式排行榜条目
	public static readonly string BonusTime = "BonusTime";  //奖励时间

	//玩家studio宝箱道具UI界面
	public static readonly string GoldItem = "GoldItem";
	public static readonly string MagicItem = "MagicItem";
	public static readonly string RewardItem = "RewardItem";

	public static readonly string StarBar = "StarBar";

	public static readonly string CommonTip = "CommonTip";
}
