/*
 * Plays the menu-side modes: map levels started from the ready screen, plus the endless, time and
 * classical modes reached through OtherModeView. Menu starts Boot and seeds the player's progress
 * so a chosen map level is open, and MapLevel opens and starts it. PlayUntil lets World pick moves
 * until a panel appears. Checks read both the player model in memory and the player file saved
 * under World.Save, and one test rewrites hardness data under World.Data first.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ModesTests
{
    /// <summary>
    /// Read again on every use, so it follows the current UserModel instance after each start.
    /// </summary>
    static PlayerVO Player { get { return SingletonO<UserModel>.instance.playerVO; } }

    /// <summary>The menu, with levels 1..best-1 passed.</summary>
    static void Menu(int best = 1)
    {
        World.Start("Boot", "wait 5");
        Player.singlePlayerAchievementInfo.bestLevel = best;
        // Each level below best gets a record of 100 points and one star; best itself and above
        // get none.
        for (int level = 1; level < best; level++) Player.levelInfos.Add(new PlayerLevelInfo { level = level, bestScore = 100, star = 1 });
    }

    /// <summary>
    /// Taps the marker named Level_&lt;level&gt; and starts that level from ReadyGameView.
    /// </summary>
    static void MapLevel(int level) { World.Run("click levelModeBtn", "wait 2", "tap Level_" + level, "wait 1", "click ReadyGameView/startGame", "wait 5"); }

    /// <summary>
    /// Matches on the object's own name, so callers pass a bare name such as LevelModeEndView, not
    /// a slash path.
    /// </summary>
    static bool Shown(string path) { return Engine.AllObjects.Any(g => g.activeInHierarchy && g.name == path); }

    /// <summary>Plays the board's own possible moves until the named panel shows.</summary>
    static void PlayUntil(string panel, int moves)
    {
        // Stops as soon as the panel shows. When the board has no move it waits 3 s instead, and
        // each wait still uses one of the allowed iterations.
        for (int i = 0; i < moves && !Shown(panel); i++)
            if (World.Moves().Count > 0) World.Move(5); else World.Run("wait 3");
        Assert.True(Shown(panel), panel + " not shown after " + moves + " moves");
    }

    /// <summary>
    /// Reads a named child of the marker such as actived or activing.
    /// </summary>
    static bool MapShows(int level, string state) { return Commands.Resolve("Level_" + level).transform.Find(state).gameObject.activeSelf; }

    [Fact]
    public void MapLevelStartsFromTheReadyScreenAndIsRefusedWithoutStaminaAndItsDuelWonOpensTheNext()
    {
        World.NoScripts();
        Menu();
        // A timeCount of 0 leaves no stamina, so the start is refused and MenuScene stays.
        Player.timeCount = 0;
        MapLevel(1);
        Assert.Equal("MenuScene", Application.loadedLevelName);

        // maxHp * secPerHp fills the stamina, and startGame is clicked again on the still open
        // ready screen.
        Player.timeCount = Config.maxHp * Config.secPerHp;
        World.Run("click ReadyGameView/startGame", "wait 5");
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.Equal(1, Config.level);
        Assert.Equal(GameMode.LevelMode, Config.mode);

        World.Run("tap Chess_3_3", "wait 2", "tap Chess_3_3", "wait 2", "tap Chess_3_3", "wait 2"); // the boss's opening words
        ChessBoard.Instance.playerTwoHp = 1;
        World.Move();
        World.Run("click LevelAccount/next", "wait 5", "click ChooseBossView/backBtn", "wait 2", "click levelModeBtn", "wait 2");
        // Level 1 must show as passed, level 2 as open, and the saved player file must hold
        // bestLevel 2.
        Assert.True(MapShows(1, "actived") && MapShows(2, "activing"));
        Assert.Equal(2, XMLFileUtil.ReadFromFile<PlayerVO>(Path.Combine(World.Save, FileConfig.PlayerFile)).singlePlayerAchievementInfo.bestLevel);
    }

    [Fact]
    public void WinningTheLastButOneLevelOpensTheLast()
    {
        World.Fresh();
        // Menu(9) records levels 1 to 8 as passed, so 9 is the highest open level.
        Menu(9);
        MapLevel(9); // a score of 500
        PlayUntil("LevelModeEndView", 20);
        World.Run("click LevelModeEndView/mapBtn", "wait 3");
        Assert.True(MapShows(10, "activing"));
    }

    [Fact]
    public void ReachingALevelsGoalShowsItsEndWithStarsAndSavesTheRecordThenTheSkillGuide()
    {
        World.Fresh();
        Menu(7);
        // Five stars are enough for the three-star purchase the guide makes.
        Player.star = 5;
        MapLevel(7); // a score of 300 in 10 moves
        PlayUntil("LevelModeEndView", 10);

        PlayerLevelInfo info = Player.levelInfos.Single(l => l.level == 7);
        Assert.True(info.star > 0 && info.bestScore >= 300);
        // Passing level 7 raises bestLevel to 8, and the saved file holds the same best score as
        // memory.
        Assert.Equal(8, Player.singlePlayerAchievementInfo.bestLevel);
        PlayerVO saved = XMLFileUtil.ReadFromFile<PlayerVO>(Path.Combine(World.Save, FileConfig.PlayerFile));
        Assert.Equal(info.bestScore, saved.levelInfos.Single(l => l.level == 7).bestScore);

        // Level 7 passed for the first time: the next button leads through the skill level-up guide.
        int stars = Player.star;
        // The guide's steps must run in this order: open the skill, level it up, pay with stars,
        // then close.
        World.Run("click LevelModeEndView/nextBtn", "wait 3", "click GuideView/SKILL_LEVELUP/1/skillBtn", "wait 1", "click backCollider", "wait 0.5",
            "click SKILL_LEVELUP/Skill_1/levelUpBtn", "wait 0.5", "click ExchangeView/starBuyBtn", "wait 0.5",
            "click backCollider", "wait 0.5", "click SKILL_LEVELUP/6/closeBtn", "wait 0.5");
        GuideView guide = ViewHelp.GetView<GuideView>();
        Assert.False(guide.isGuiding || guide.isShow);
        Assert.Equal(1, Player.skillLevelList[1]);
        // The level-up costs exactly three stars and leaves skill 1 at level 1.
        Assert.Equal(stars - 3, Player.star);
    }

    [Fact]
    public void RunningOutOfMovesOffersAContinueOnceThenFailsTakingOneStamina()
    {
        World.Fresh();
        Menu(10);
        MapLevel(10); // four iced cells in 5 moves
        int stamina = Player.timeCount;
        PlayUntil("GoOnGameView", 8);
        World.Run("click GoOnGameView/endBtn", "wait 3");

        // Ending at the continue offer gives exactly one end view. The stamina range below allows
        // for up to secPerHp/2 seconds of refill after the point is taken.
        Assert.Single(Engine.AllObjects.Where(g => g.activeInHierarchy && g.name == "LevelModeEndView"));
        // One point taken (stamina then refills a second a second), not two.
        Assert.InRange(Player.timeCount, stamina - Config.secPerHp, stamina - Config.secPerHp / 2);
    }

    /// <summary>
    /// tab is a child name under OtherModeView, such as Endless, Time or Classical.
    /// </summary>
    static void Mode(string tab) { World.Run("click otherModeBtn", "wait 1", "click OtherModeView/" + tab, "click OtherModeView/startBtn", "wait 5"); }

    [Fact]
    public void DeathModeEndsWithNoMoveAndKeepsItsBestScoreWithTheRecordMark()
    {
        World.Fresh();
        // One row overwrites the whole file for this run.
        File.WriteAllText(Path.Combine(World.Data, "DeathModeHardness.csv"), "0,0,45,0,0,0,0,0,0,0,0\n"); // many blocks: the board soon has no move
        Menu();
        Mode("Endless");
        PlayUntil("GoOnGameView", 40);
        World.Run("click GoOnGameView/endBtn", "wait 3");

        Assert.True(Shown("OtherModeEndView"));
        // The final score becomes the DeathMode best, indexed by the GameMode value, and the
        // record mark is shown.
        Assert.Equal(ChessBoard.Instance.score, Player.bestScore[(int)GameMode.DeathMode]);
        Assert.True(Player.bestScore[(int)GameMode.DeathMode] > 0);
        Assert.True(Commands.Resolve("OtherModeEndView/weekHighest").activeSelf);
    }

    [Fact]
    public void TimeModePieceAddsTimeTheReplayedClockRunsAndTheTimeOutOfferLocksTheBoard()
    {
        World.Fresh();
        Menu();
        Mode("Time");
        // Every piece gets addTime 3, so the next clearing move must raise the remaining time.
        foreach (Chess c in Object.FindObjectsOfType<Chess>()) c.addTime = 3;
        int before = int.Parse(World.Text("TimeHUD/remainTime"));
        World.Move(3);
        Assert.True(int.Parse(World.Text("TimeHUD/remainTime")) > before);

        World.Run("click pauseBtn", "wait 1", "click StopView/other/replayBtn", "wait 5");
        // A replay restarts the clock, which must already be below timeModeRemainTime after 5 s.
        Assert.True(int.Parse(World.Text("TimeHUD/remainTime")) < GameConfig.timeModeRemainTime);

        World.Run("wait 125"); // idle to the time-out
        Assert.True(Shown("GoOnGameView"));
        string board = string.Join(",", Object.FindObjectsOfType<Chess>().OrderBy(c => c.name).Select(c => c.chessType));
        World.Move();
        // Once the time-out offer shows, a move attempt must leave every piece's type unchanged.
        Assert.Equal(board, string.Join(",", Object.FindObjectsOfType<Chess>().OrderBy(c => c.name).Select(c => c.chessType)));
        World.Run("click GoOnGameView/endBtn", "wait 3");
        Assert.Single(Engine.AllObjects, g => g.activeInHierarchy && g.name == "OtherModeEndView");
    }

    [Fact]
    public void MoveModeCountsDownItsMoves()
    {
        World.Fresh();
        Menu();
        Mode("Classical");
        int before = int.Parse(World.Text("MoveHUD/remainMove"));
        World.Move(3);
        // One move takes exactly one from remainMove.
        Assert.Equal(before - 1, int.Parse(World.Text("MoveHUD/remainMove")));
    }
}
