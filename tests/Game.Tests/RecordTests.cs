/*
 * Drives the game through scripted UI clicks and waits, then checks both the live player data and
 * the player file written on quit. Every test starts at the main menu through Menu(), and it edits
 * the player's gold, stars or skill levels through the live Player before clicking. SavedPlayer()
 * quits the engine and reads that file back, so a test can compare what persisted with what is in
 * memory. The tests cover buying in the store, stamina refill, skill level-ups and collecting an
 * online reward.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RecordTests
{
    /// <summary>
    /// Fetched from the UserModel singleton on each access, so a value set here is the one the
    /// running game reads and saves.
    /// </summary>
    static PlayerVO Player { get { return SingletonO<UserModel>.instance.playerVO; } }

    /// <summary>
    /// Boots the game and lets five seconds pass so the main menu is up before a test clicks
    /// anything.
    /// </summary>
    static void Menu() { World.Play("Boot", "wait 5"); }

    static PlayerVO SavedPlayer()
    {
        // Quit comes first because the asserts expect the player file to be written by it.
        Engine.Quit();
        return XMLFileUtil.ReadFromFile<PlayerVO>(Path.Combine(World.Save, FileConfig.PlayerFile));
    }

    [Fact]
    public void BuyingAnItemSpendsGoldAndIsRefusedWhenGoldIsShortAndBackReturnsToTheLevelModePanel()
    {
        Menu();
        Player.gold = 100;
        // Three buy clicks from 100 gold: the expected gold of 0 and item count of 2 mean the
        // third click has to be refused for lack of gold.
        World.Run("click levelModeBtn", "click storeBtn", "click MagicContainer/0/buyBtn", "click MagicContainer/0/buyBtn", "click MagicContainer/0/buyBtn");

        Assert.Equal(0, Player.gold);
        Assert.Equal("2", World.Text("MagicContainer/0/num"));
        PlayerVO saved = SavedPlayer();
        Assert.Equal(0, saved.gold);
        Assert.Equal(2, saved.itemInfos[0].itemNum);

        World.Run("click StoreView/backBtn");
        Assert.True(ViewHelp.GetView<LevelModeView>().isShow);
    }

    [Fact]
    public void StaminaIsSpentThenRefillsOnePointPerIntervalUpToTheMaximum()
    {
        Menu();
        // One point of stamina is spent, and a second passes so the HUD label can show it.
        SingletonO<UserModel>.instance.RemoveOneHp();
        World.Run("wait 1");
        Assert.Equal("4/5", World.Text("MainMenuView/HpAndGold/hp"));

        // Five seconds more than one refill interval, so exactly one point comes back and the bar
        // is full again.
        World.Run("wait " + (Config.secPerHp + 5));
        Assert.Equal("5/5", World.Text("MainMenuView/HpAndGold/hp"));
        // A full bar keeps a time count worth maxHp intervals.
        Assert.Equal(Config.maxHp * Config.secPerHp, Player.timeCount);
    }

    [Fact]
    public void SkillLevelsUpForStarsAndIsRefusedWhenStarsAreShortOrAtItsLastLevel()
    {
        Menu();
        Player.star = 5;
        World.Run("click levelModeBtn");
        Player.singlePlayerAchievementInfo.bestLevel = 3; // skill 1 opens at level 2
        // With 5 stars the first level-up is expected to leave 2, so it costs 3.
        World.Run("click skillBtn", "click Skill_1/levelUpBtn", "click starBuyBtn");
        Assert.Equal(2, Player.star);
        Assert.Equal(1, Player.skillLevelList[1]);

        // With only 2 stars left this second attempt must change nothing, in memory or in the
        // saved file.
        World.Run("click Skill_1/levelUpBtn");
        World.Run("click starBuyBtn");
        Assert.Equal(2, Player.star);
        Assert.Equal(1, SavedPlayer().skillLevelList[1]);

        // Lv4 to the last, Lv5 (opens at level 5), for 12 stars; then no level-up is offered.
        Menu();
        Player.star = 20;
        Player.skillLevelList[1] = 3;
        World.Run("click levelModeBtn");
        Player.singlePlayerAchievementInfo.bestLevel = 6;
        World.Run("click skillBtn", "click Skill_1/levelUpBtn", "click starBuyBtn");
        Assert.Equal(4, Player.skillLevelList[1]);
        // 20 stars minus 12 leaves 8.
        Assert.Equal(8, Player.star);
        Assert.DoesNotContain(Engine.AllObjects, g => g.activeInHierarchy && g.name == "levelUpBtn" && g.transform.parent.name == "Skill_1");
    }

    [Fact]
    public void ReadyOnlineRewardIsCollectedIntoGold()
    {
        Menu();
        // What a death-mode game over records (GameManager.OtherModeGameOver).
        SingletonO<UserModel>.instance.SetOnlineTaskReward((int)GameMode.DeathMode, 1, 1200);
        World.Run("click levelModeBtn", "click rewardBtn", "click OnlineContainer/0/getBtn", "wait 1");
        Assert.Equal(50, Player.gold);
    }
}
