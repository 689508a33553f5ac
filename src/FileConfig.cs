/// <summary>
/// 从文件读取的表格的文件名
/// </summary>
public class FileConfig
{
	/// <summary>
	/// These are const, so each string is compiled into every caller; changing a file name means
	/// rebuilding all code that uses it.
	/// </summary>
	public const string UserFile = "User.xml";
	public const string PlayerFile = "Player.xml";

	//可配置的csv文件
	public const string LevelData = "LevelData.xml";
	/// <summary>
	/// The names in this group mix .csv and .xml extensions, so the group does not imply a single
	/// format.
	/// </summary>
	public const string GameModeData = "GameMode.csv";
	public const string LevelPos = "LevelPos.xml";
	public const string LevelLimit = "LevelLimit.csv";
	public const string ItemData = "Item.csv";
	public const string GoldItemData = "GoldItem.csv";
	public const string LevelIntroduction = "LevelIntro.csv";
	public const string StringData = "StringData.csv";
	public const string SkillLevelUp = "SkillLevelUp.csv";
	public const string LevelTaskIntro = "LevelTaskIntro.csv";
	public const string DeathModeHardness = "DeathModeHardness.csv";
	public const string OnlineRewardData = "OnlineReward.csv";
	public const string OfflineRewardData = "OfflineReward.csv";
	public const string GameGuideDepictData = "GameGuideDepict.csv";
	public const string SkillAffectData = "SkillAffect.csv";
	public const string GameGuideData = "GameGuideData.xml";
	public const string LevelProceduresData = "LevelProceduresData.xml";

	/// <summary>
	/// These two tables sit apart from the configurable group above but are plain csv names like
	/// most of it.
	/// </summary>
	public const string NanoAiHardness = "NanoAiHardness.csv";
	public const string NanoSpecialHurt = "NanoSpecialHurt.csv";
}
