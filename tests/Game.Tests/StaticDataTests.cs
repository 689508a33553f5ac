/*
 * Loads all static game data through StaticDataService and checks that each store it fills answers
 * with expected values. The load needs a ResourceManager on a GameObject named "Main" and a zeroed
 * loading count.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StaticDataTests
{
    [Fact]
    public void LoadDataFillsEveryStoreFromDataFolder()
    {
        World.Fresh();
        // Reset so the count after loading can be compared with the total.
        Config.loadingCount = 0;
        new GameObject("Main").AddComponent<ResourceManager>();
        new StaticDataService().LoadData();

        Assert.False(Config.isLoading);
        // The last load counted by GameMain is LoadingSpriteCollection's, in the menu scene.
        Assert.Equal(Config.totalLoadingCount - 1, Config.loadingCount);
        Assert.True(SingletonO<BombSkillAnalyser>.instance.IfLearnedSkill(BombType.CENTER));
        Assert.NotNull(SingletonO<GameGuide>.instance.gameGuideList);
        Assert.NotNull(SingletonO<GameProcedure>.instance.gameProcedure);
        Assert.Equal(0, SingletonO<GameGuide>.instance.gameGuideDepictList[0].index);
        Assert.Equal(300, SingletonO<NanoAiHardnessAnalyser>.instance.GetSelfHp(1));
        Assert.Equal(15, SingletonO<NanoSpecialHurtAnalyser>.instance.GetNormalSuckHurt(3));
        // Levels 1 to 6 must each have at least two pass conditions.
        for (int level = 1; level <= 6; level++)
            Assert.True(SingletonO<LevelModel>.instance.staticLevelData[level].passConditions.Count >= 2);
        Assert.Equal(1, Config.userVO.level);
        // The player in Config and in UserModel must be the same object, not a copy.
        Assert.Same(Config.playerVO, SingletonO<UserModel>.instance.playerVO);
    }
}
