/*
 * Loads every static table in a strict chain: each step's callback stores its data in a singleton
 * model or static config, calls the next step, then adds one to Config.loadingCount. The order
 * runs from skill effects through guides, levels, modes, strings, items, skills, limits,
 * positions, intros and rewards, to death-mode hardness and finally the saved player. There are
 * twenty increments in all, and Config.totalLoadingCount must equal that for GameMain.Update to
 * proceed. Config.isLoading is true from LoadData until the last step.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaticDataService
{
	public StaticDataService()
	{
	}



	/// <summary>
	/// 加载静态数据
	/// </summary>
	public void LoadData()
	{
		Config.isLoading = true;
		LoadGameSkillAffect();
	}

	/// <summary>
	/// Every CSV row goes to AddBombSkillVO on the new analyser, which is published as the
	/// singleton before the rows are added. It then gets an empty skill-level list.
	/// </summary>
	private void LoadGameSkillAffect()
	{
		DataUtil.LoadLocalCSVData("SkillAffect.csv", delegate(CSVHelper data) {
			var bbsa = new BombSkillAnalyser();
			SingletonO<BombSkillAnalyser>.instance = bbsa;
			foreach (string[] bInfo in data)
			{
				bbsa.AddBombSkillVO(bInfo);

			}
			bbsa.SetSkillLevelList(new List<int>());

			LoadGameGuide();
			Config.loadingCount += 1;
		});
		
	}

	private void LoadGameGuide()
	{
		// The parsed guide list replaces GameGuide's list as a whole.
		DataUtil.LoadFromFile<List<OneGameGuide>>("GameGuideData.xml", delegate(List<OneGameGuide> obj) {
			SingletonO<GameGuide>.instance.gameGuideList = obj;
			LoadGameProcedure();
			Config.loadingCount += 1;
		});
		
	}

	private void LoadGameProcedure()
	{
		DataUtil.LoadFromFile<List<OneLevelProcedure>>("LevelProceduresData.xml", delegate(List<OneLevelProcedure> obj) {
			SingletonO<GameProcedure>.instance.gameProcedure = obj;
			LoadGameGuideDepict();
			Config.loadingCount += 1;
		});
		
	}

	/// <summary>
	/// Column 0 must parse as int or int.Parse throws. The list is published only after every row
	/// is read.
	/// </summary>
	private void LoadGameGuideDepict()
	{
		List<OneGameGuideDepict> gameGuideDepictList = new List<OneGameGuideDepict>();
		DataUtil.LoadLocalCSVData("GameGuideDepict.csv", delegate(CSVHelper data) {
			foreach (string[] one in data){
				OneGameGuideDepict tmpData = new OneGameGuideDepict();
				tmpData.index = int.Parse(one[0]);
				tmpData.content = one[1];
				gameGuideDepictList.Add(tmpData);
			}
			SingletonO<GameGuide>.instance.gameGuideDepictList = gameGuideDepictList;
			LoadNanoAiHardnessData();
			Config.loadingCount += 1;
		});
		
	}

	/// <summary>
	/// 纳米机器人难度值
	/// </summary>
	private void LoadNanoAiHardnessData()
	{
		// Unlike most steps, this one and the next increment the counter before calling on.
		DataUtil.LoadLocalCSVData("NanoAiHardness.csv", delegate(CSVHelper data) {
			var analyser = new NanoAiHardnessAnalyser();
			SingletonO<NanoAiHardnessAnalyser>.instance = analyser;
			analyser.AnalyseNanoAiHardnessData(data);
			Config.loadingCount += 1;
			LoadNanoSpecialHurtData();
		});
	}

	/// <summary>
	/// 加载NanoBoss，某类型方块输入造成的特殊效果值
	/// </summary>
	private void LoadNanoSpecialHurtData()
	{
		DataUtil.LoadLocalCSVData("NanoSpecialHurt.csv", delegate(CSVHelper data) {
			var analyser = new NanoSpecialHurtAnalyser();
			SingletonO<NanoSpecialHurtAnalyser>.instance = analyser;
			analyser.AnalyseNanoSpecialHurtData(data);
			Config.loadingCount += 1;
			LoadLevelData();
		});
	}

	/// <summary>
	/// 加载关卡数据
	/// </summary>
	private void LoadLevelData()
	{
        // Each level is keyed by its own level field, so LevelModel lookups use level numbers, not
        // positions in the file.
        SDictionary<int, StaticLevelVO> levelData = new SDictionary<int, StaticLevelVO>();
		DataUtil.LoadFromFile<List<StaticLevelVO>>("LevelData.xml", delegate(List<StaticLevelVO> levels) {
			for (int i = 0; i < levels.Count; i++)
			{
				levelData.Add(levels[i].level, levels[i]);
			}
			SingletonO<LevelModel>.instance.staticLevelData = levelData;
			LoadGameModeData();
			Config.loadingCount += 1;
		});

	}


	/// <summary>
	/// 游戏模式的名称和说明，行号即GameMode值。列：name, intro, loseIntro
	/// </summary>
	private void LoadGameModeData()
	{
		// The list is recreated on each call, and every row needs at least three columns.
		DataUtil.LoadLocalCSVData(FileConfig.GameModeData, delegate(CSVHelper data) {
			Config.gameModeInfos = new List<GameModeInfo>();
			foreach (string[] one in data)
				Config.gameModeInfos.Add(new GameModeInfo { name = one[0], intro = one[1], loseIntro = one[2] });
			LoadStringData();
			Config.loadingCount += 1;
		});
	}

	/// <summary>
	/// 游戏文字，按EStrings值的顺序。列：index, text
	/// </summary>
	private void LoadStringData()
	{
		// Column 0 is skipped; a string's position in the list comes only from its row order.
		DataUtil.LoadLocalCSVData(FileConfig.StringData, delegate(CSVHelper data) {
			StringHelper.gameStrings = new List<string>();
			foreach (string[] one in data)
				StringHelper.gameStrings.Add(one[1]);
			LoadItemData();
			Config.loadingCount += 1;
		});
	}

	/// <summary>
	/// 道具。列：id, name, picName, picShadowName, PerMoney, introduction
	/// </summary>
	private void LoadItemData()
	{
		// Dictionary.Add throws ArgumentException if an id repeats.
		DataUtil.LoadLocalCSVData(FileConfig.ItemData, delegate(CSVHelper data) {
			var items = new Dictionary<int, StaticItemVO>();
			foreach (string[] one in data)
				items.Add(int.Parse(one[0]), new StaticItemVO { id = int.Parse(one[0]), name = one[1], picName = one[2], picShadowName = one[3], PerMoney = int.Parse(one[4]), introduction = one[5] });
			SingletonO<ItemModel>.instance.staticItemData = items;
			LoadGoldItemData();
			Config.loadingCount += 1;
		});
	}

	/// <summary>
	/// 金币包，id从1开始。列：id, rmb, gold, extraGold, spriteName
	/// </summary>
	private void LoadGoldItemData()
	{
		// Ids must be unique for the same reason as in the item table.
		DataUtil.LoadLocalCSVData(FileConfig.GoldItemData, delegate(CSVHelper data) {
			var golds = new Dictionary<int, StaticGoldItemVO>();
			foreach (string[] one in data)
				golds.Add(int.Parse(one[0]), new StaticGoldItemVO { id = int.Parse(one[0]), rmb = int.Parse(one[1]), gold = int.Parse(one[2]), extraGold = int.Parse(one[3]), spriteName = one[4] });
			SingletonO<ItemModel>.instance.staticGoldItemData = golds;
			LoadSkillLevelUpData();
			Config.loadingCount += 1;
		});
	}

	/// <summary>
	/// 技能升级，每个技能每级一行。列：id, name, briefIntro, detailedIntro, level, needStars, needMoney, openLevel
	/// </summary>
	private void LoadSkillLevelUpData()
	{
		// The first row for an id creates the skill with its name and intros; later rows with that
		// id only add upgrade conditions. E.g. two rows for id 5 at levels 1 and 2 give one skill
		// with two conditions, in file order.
		DataUtil.LoadLocalCSVData(FileConfig.SkillLevelUp, delegate(CSVHelper data) {
			var skills = new Dictionary<int, StaticSkillVO>();
			foreach (string[] one in data)
			{
				int id = int.Parse(one[0]);
				if (!skills.ContainsKey(id))
					skills.Add(id, new StaticSkillVO { id = id, name = one[1], briefIntro = one[2], detailedIntro = one[3], skillLevelupDatas = new List<SkillLevelUpCondition>() });
				skills[id].skillLevelupDatas.Add(new SkillLevelUpCondition { level = int.Parse(one[4]), needStars = int.Parse(one[5]), needMoney = int.Parse(one[6]), openLevel = int.Parse(one[7]) });
			}
			SingletonO<SkillModel>.instance.skillDatas = skills;
			LoadLevelLimitData();
			Config.loadingCount += 1;
		});
	}

	/// <summary>
	/// 关卡的星数限制，按level升序。列：level, star
	/// </summary>
	private void LoadLevelLimitData()
	{
		// File order is kept because LevelModel scans these limits in sequence and expects
		// ascending levels.
		DataUtil.LoadLocalCSVData(FileConfig.LevelLimit, delegate(CSVHelper data) {
			var limits = new List<LevelLimit>();
			foreach (string[] one in data)
				limits.Add(new LevelLimit { level = int.Parse(one[0]), star = int.Parse(one[1]) });
			SingletonO<LevelModel>.instance.staticLevelLimits = limits;
			LoadLevelPosData();
			Config.loadingCount += 1;
		});
	}

	/// <summary>
	/// 关卡按钮在地图上的位置，第i个为关卡i+1（TestLevelMap写的文件）
	/// </summary>
	private void LoadLevelPosData()
	{
		DataUtil.LoadFromFile<List<Vector3>>(FileConfig.LevelPos, delegate(List<Vector3> obj) {
			SingletonO<LevelModel>.instance.levelPosData = obj;
			LoadLevelIntroData();
			Config.loadingCount += 1;
		});
	}

	/// <summary>
	/// 关卡引导描述，第i行为关卡i+1。列：level, intro, target, win, lose
	/// </summary>
	private void LoadLevelIntroData()
	{
		// Column 0 is skipped. The four parallel lists are filled by row, so level n sits at index
		// n - 1 in each.
		DataUtil.LoadLocalCSVData(FileConfig.LevelIntroduction, delegate(CSVHelper data) {
			LevelModel model = SingletonO<LevelModel>.instance;
			model.listLevelIntroStrings = new List<string>();
			model.listLevelTargetStrings = new List<string>();
			model.listLevelWinStrings = new List<string>();
			model.listLevelLoseStrings = new List<string>();
			foreach (string[] one in data)
			{
				model.listLevelIntroStrings.Add(one[1]);
				model.listLevelTargetStrings.Add(one[2]);
				model.listLevelWinStrings.Add(one[3]);
				model.listLevelLoseStrings.Add(one[4]);
			}
			LoadLevelTaskIntroData();
			Config.loadingCount += 1;
		});
	}

	/// <summary>
	/// 过关条件的任务描述，同一条件可有多行（随机取一条）。列：condition, text
	/// </summary>
	private void LoadLevelTaskIntroData()
	{
		// Rows are grouped by condition; two rows for condition 3 give a list of two texts.
		DataUtil.LoadLocalCSVData(FileConfig.LevelTaskIntro, delegate(CSVHelper data) {
			var intros = new Dictionary<int, List<string>>();
			foreach (string[] one in data)
			{
				int condition = int.Parse(one[0]);
				if (!intros.ContainsKey(condition))
					intros.Add(condition, new List<string>());
				intros[condition].Add(one[1]);
			}
			GameConfig.dicPassConditionIntros = intros;
			LoadOnlineRewardData();
			Config.loadingCount += 1;
		});
	}

	/// <summary>
	/// 奖励的列：index(组内序号，从0开始), mode, rewardID, rewardIntro, condtionNum, rewardItemID, rewardItemNum
	/// </summary>
	private static T ParseReward<T>(string[] one) where T : RewardVO, new()
	{
		// Shared by both reward tables, each row needs seven columns.
		return new T { index = int.Parse(one[0]), mode = int.Parse(one[1]), rewardID = int.Parse(one[2]), rewardIntro = one[3], condtionNum = int.Parse(one[4]), rewardItemID = int.Parse(one[5]), rewardItemNum = int.Parse(one[6]) };
	}

	private void LoadOnlineRewardData()
	{
		DataUtil.LoadLocalCSVData(FileConfig.OnlineRewardData, delegate(CSVHelper data) {
			// Rewards are grouped by mode, then rewardID, in file order.
			// UserModel.ReplaceNextOnlineReward finds the next reward at index + 1, so the index
			// column must match each row's place in its group.
			var rewards = new Dictionary<int, Dictionary<int, List<OnlineRewardVO>>>();
			foreach (string[] one in data)
			{
				OnlineRewardVO vo = ParseReward<OnlineRewardVO>(one);
				if (!rewards.ContainsKey(vo.mode))
					rewards.Add(vo.mode, new Dictionary<int, List<OnlineRewardVO>>());
				if (!rewards[vo.mode].ContainsKey(vo.rewardID))
					rewards[vo.mode].Add(vo.rewardID, new List<OnlineRewardVO>());
				rewards[vo.mode][vo.rewardID].Add(vo);
			}
			SingletonO<RewardModel>.instance.dicOnlineRewardDatas = rewards;
			LoadOfflineRewardData();
			Config.loadingCount += 1;
		});
	}

	private void LoadOfflineRewardData()
	{
		DataUtil.LoadLocalCSVData(FileConfig.OfflineRewardData, delegate(CSVHelper data) {
			// Offline rewards are grouped by rewardID only; the mode column is parsed but not used
			// for grouping.
			var rewards = new Dictionary<int, List<OfflineRewardVO>>();
			foreach (string[] one in data)
			{
				OfflineRewardVO vo = ParseReward<OfflineRewardVO>(one);
				if (!rewards.ContainsKey(vo.rewardID))
					rewards.Add(vo.rewardID, new List<OfflineRewardVO>());
				rewards[vo.rewardID].Add(vo);
			}
			SingletonO<RewardModel>.instance.dicOfflineRewardDatas = rewards;
			LoadDeathModeHardnessData();
			Config.loadingCount += 1;
		});
	}

	/// <summary>
	/// 死亡模式难度，按分数升序，每行11个数（见DeathModeHardnessAnalyser）
	/// </summary>
	private void LoadDeathModeHardnessData()
	{
		DataUtil.LoadLocalCSVData(FileConfig.DeathModeHardness, delegate(CSVHelper data) {
			var analyser = new DeathModeHardnessAnalyser();
			SingletonO<DeathModeHardnessAnalyser>.instance = analyser;
			analyser.AnalyseDeathModeHardness(data);
			// LoadMyselfInfo is called directly rather than from a file callback.
			LoadMyselfInfo();
			Config.loadingCount += 1;
		});
	}

	/// <summary>
	/// 加载玩家自己的数据
	/// </summary>
	private void LoadMyselfInfo()
	{
		//取出玩家上次游戏的数据
		Config.userVO = UserFactory.GetFromFile();
		// Config.playerVO and UserModel.playerVO both receive the value read from
		// FileConfig.PlayerFile.
		Config.playerVO = SingletonO<UserModel>.instance.playerVO = MyselfVOFactory.GetFromFile(FileConfig.PlayerFile);



		// Asks Unity to unload assets no longer referenced, once every table has been read.
		Resources.UnloadUnusedAssets();
		Config.loadingCount += 1;

		// Cleared only here at the chain's end, so it stays true until every load before it has
		// run.
		Config.isLoading = false;
	}

}
