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
		// Each loader starts the next one from its callback, so the files load strictly one after
		// another.
		// A file that fails to load stops the chain; isLoading is still cleared so LogoView.End does not wait forever.
		Config.isLoading = true;
		try { LoadGameSkillAffect(); }
		finally { Config.isLoading = false; }
	}

	private void LoadGameSkillAffect()
	{
		DataUtil.LoadLocalCSVData("SkillAffect.csv", delegate(CSVHelper data) {
			var bbsa = new BombSkillAnalyser();
			SingletonO<BombSkillAnalyser>.instance = bbsa;
			foreach (string[] bInfo in data)
			{
				bbsa.AddBombSkillVO(bInfo);

			}
			// The skill level list is set to an empty list once all rows have been added.
			bbsa.SetSkillLevelList(new List<int>());

			LoadGameGuide();
			// The count is incremented after the next load has been started; if that load
			// completes synchronously, its increment lands first, but the total stays the same.
			Config.loadingCount += 1;
		});
		
	}

	private void LoadGameGuide()
	{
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

	private void LoadGameGuideDepict()
	{
		List<OneGameGuideDepict> gameGuideDepictList = new List<OneGameGuideDepict>();
		DataUtil.LoadLocalCSVData("GameGuideDepict.csv", delegate(CSVHelper data) {
			foreach (string[] one in data){
				OneGameGuideDepict tmpData = new OneGameGuideDepict();
				// Column 0 must be an integer, otherwise int.Parse throws and the loading chain
				// stops.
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
        SDictionary<int, StaticLevelVO> levelData = new SDictionary<int, StaticLevelVO>();
		DataUtil.LoadFromFile<List<StaticLevelVO>>("LevelData.xml", delegate(List<StaticLevelVO> levels) {
			for (int i = 0; i < levels.Count; i++)
			{
				// Duplicate level numbers in the file cause Add to throw.
				levelData.Add(levels[i].level, levels[i]);
			}
			SingletonO<LevelModel>.instance.staticLevelData = levelData;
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
		Config.playerVO = SingletonO<UserModel>.instance.playerVO = MyselfVOFactory.GetFromFile(FileConfig.PlayerFile);
		Config.loadingCount += 1;



		// This is the last step of the chain; it is synchronous, so isLoading is cleared right
		// after the final increment.
		Resources.UnloadUnusedAssets();
		Config.loadingCount += 1;

		Config.isLoading = false;
	}

}
