/*
 * Plays level mode from Boot through the boss ladder and into duels, checking swaps, matches,
 * special pieces, hints, reshuffles, HP display, win, loss, pause and items. Ladder and Duel are
 * shared command prefixes. FreeDuel runs Duel after World.NoScripts, and the tests then tap or
 * drag named Chess cells. Two tests rewrite files under World.Data before starting, which changes
 * the board size or the HP totals for that run. Board joins every Chess type in name order into
 * one string, so two snapshots can be compared.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelModeTests
{
    /// <summary>
    /// Waits for Boot, then invokes MainMenuView.OnLevelModeClick to open the ladder of bosses.
    /// </summary>
    static readonly string[] Ladder = { "wait 5", "click MainMenuView.OnLevelModeClick", "wait 1" };
    // Level 1 from the ladder, then three taps close the boss's opening words.
    static readonly string[] Duel = Ladder.Concat(new[] { "click PersonHeadContainer/Unit#0", "wait 5",
        "tap Chess_3_3", "wait 2", "tap Chess_3_3", "wait 2", "tap Chess_3_3", "wait 2" }).ToArray();

    /// <summary>Level 1 as a free duel: without its tutorial script, the seed alone sets the board.</summary>
    static void FreeDuel() { World.NoScripts(); World.Start("Boot", Duel); }

    /// <summary>
    /// Throws if the resolved object has no Chess component, so callers pass cell names such as
    /// Chess_0_0.
    /// </summary>
    static ChessType TypeAt(string name) { return Commands.Resolve(name).GetComponent<Chess>().chessType; }

    [Fact]
    public void LadderRefusesALockedBossAndStartsAnUnlockedOne()
    {
        World.Play("Boot", Ladder);
        // Unit#1 is tapped twice with a pause, and the scene must stay MenuScene because that boss
        // is locked.
        World.Run("click PersonHeadContainer/Unit#1", "wait 2", "click PersonHeadContainer/Unit#1", "wait 5");
        Assert.Equal("MenuScene", Application.loadedLevelName);

        // The same two taps on Unit#0 start level 1 in level mode.
        World.Run("click PersonHeadContainer/Unit#0", "wait 2", "click PersonHeadContainer/Unit#0", "wait 5");
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.Equal(1, Config.level);
        Assert.Equal(GameMode.LevelMode, Config.mode);
    }

    [Fact]
    public void SwapWithoutALineSwapsBackAndALineIsSuckedIntoDamage()
    {
        FreeDuel();
        ChessType a = TypeAt("Chess_0_0"), b = TypeAt("Chess_0_1");
        // After 0.3 s the two types have traded places, and 1.4 s later they are back because the
        // swap formed no line.
        World.Run("tap Chess_0_0", "tap Chess_0_1", "wait 0.3");
        Assert.Equal(new[] { b, a }, new[] { TypeAt("Chess_0_0"), TypeAt("Chess_0_1") });
        World.Run("wait 1.4");
        Assert.Equal(new[] { a, b }, new[] { TypeAt("Chess_0_0"), TypeAt("Chess_0_1") });
        int boss = ChessBoard.Instance.playerTwoHp;

        // After this swap and 6 s to settle, the boss's HP must have fallen and no active piece
        // may be left NULL.
        World.Run("tap Chess_5_4", "tap Chess_6_5", "wait 6");
        Assert.True(ChessBoard.Instance.playerTwoHp < boss);
        Assert.DoesNotContain(Object.FindObjectsOfType<Chess>(), c => c.gameObject.activeInHierarchy && c.chessType == ChessType.NULL);
    }

    [Fact]
    public void LineOfFiveMakesARainbowAndTappingItBlowsTheBoard()
    {
        FreeDuel();
        // Three drags, each given 6 s to settle, build a line of five that leaves a RAINBOW at
        // Chess_3_3.
        World.Run("drag Chess_5_4 Chess_6_5", "wait 6", "drag Chess_4_3 Chess_5_3", "wait 6", "drag Chess_3_2 Chess_3_3", "wait 6");
        Assert.Equal(ChessType.RAINBOW, TypeAt("Chess_3_3"));
        // Tapping the RAINBOW after 8 s must bring the boss to zero HP or below and show the win
        // panel.
        World.Run("wait 8", "tap Chess_3_3", "wait 6");
        Assert.True(ChessBoard.Instance.playerTwoHp <= 0);
        Assert.True(Commands.Resolve("LevelAccount/win").activeSelf);
    }

    [Fact]
    public void HintShowsAfterIdling()
    {
        FreeDuel();
        World.Run("drag Chess_5_4 Chess_6_5", "wait 14");
        // After one move and 14 s idle, exactly two move_tip sprites are shown under FxContainer.
        Assert.Equal(2, Commands.Resolve("FxContainer").GetComponentsInChildren<tk2dBaseSprite>().Count(s => s.CurrentSpriteName == "move_tip"));
    }

    [Fact]
    public void BoardWithNoMoveIsReshuffledIntoOneWithMoves()
    {
        World.NoScripts();
        string data = Path.Combine(World.Data, "LevelData.xml");
        string xml = File.ReadAllText(data); // level 1 (the first) on a 4 x 4 board, where the seed's board soon has no move
        int at = xml.IndexOf("<xNum>7</xNum>");
        // Cuts out the first xNum tag together with the yNum line after it and writes a 4 by 4
        // size in their place. The cut length only matches if the two tags are separated exactly
        // as in the literal, a newline and four spaces.
        File.WriteAllText(data, xml.Substring(0, at) + "<xNum>4</xNum>\n    <yNum>4</yNum>" + xml.Substring(at + "<xNum>7</xNum>\n    <yNum>8</yNum>".Length));
        World.Start("Boot", Duel);
        World.Run("drag Chess_1_0 Chess_1_1", "wait 1.1");
        // Snapshot of the 4 by 4 board once the drag has left it without a move.
        string stuck = Board();
        World.Run("wait 1.1");
        Assert.NotEqual(stuck, Board()); // recoloured with no input, before the boss's turn
        // The tip must show gameStrings[14].
        Assert.Equal(StringHelper.gameStrings[14], World.Text("Tips/tip/text"));
    }

    [Fact]
    public void HpBarsTakeTotalsThatAreNoMultipleOfTheirBlocks()
    {
        World.NoScripts();
        string hardness = Path.Combine(World.Data, "NanoAiHardness.csv"); // level 1: 20 hp for the player, 210 for the boss
        // Replace leaves the file unchanged if that exact row text is absent.
        File.WriteAllText(hardness, File.ReadAllText(hardness).Replace("1,1,60,2,300,200", "1,1,60,2,20,210"));
        World.Start("Boot", Duel);
        World.Move(12); // the boss answers on its turn
        Assert.True(ChessBoard.Instance.playerOneHp < 20 && ChessBoard.Instance.playerTwoHp < 210);
        // Both HUD labels must show the exact remaining HP, including totals that are not a
        // multiple of the bar's blocks.
        Assert.Equal(ChessBoard.Instance.playerOneHp.ToString(), World.Text("LevelHUD/player1/hp"));
        Assert.Equal(ChessBoard.Instance.playerTwoHp.ToString(), World.Text("LevelHUD/player2/hp"));
    }

    /// <summary>
    /// Ordering by name makes the string stable across calls, whatever order FindObjectsOfType
    /// returns.
    /// </summary>
    static string Board() { return string.Join(",", Object.FindObjectsOfType<Chess>().OrderBy(c => c.name).Select(c => c.chessType)); }

    [Fact]
    public void BeatingTheBossRaisesTheLevelSavesItAndNextReturnsToTheLadderOneOn()
    {
        FreeDuel();
        // At 1 HP any damaging move made by World.Move wins the duel.
        ChessBoard.Instance.playerTwoHp = 1;
        World.Move();

        Assert.True(Commands.Resolve("LevelAccount/win").activeSelf);
        Assert.Equal(2, Config.userVO.level);
        // The raised level is both in memory and in the file UserFactory.GetFromFile reads.
        Assert.Equal(2, UserFactory.GetFromFile().level);
        World.Run("click LevelAccount/next", "wait 5");
        Assert.True(ViewHelp.GetView<ChooseBossView>().isShow);
        // After next, Unit#1, the second boss, is open and starts level 2.
        World.Run("click PersonHeadContainer/Unit#1", "wait 5");
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.Equal(2, Config.level);
    }

    [Fact]
    public void LosingTheDuelShowsTheLoss()
    {
        FreeDuel();
        // The player at 1 HP loses when the boss answers, and the level stays 1.
        ChessBoard.Instance.playerOneHp = 1;
        World.Move(12); // the boss answers on its turn

        Assert.True(Commands.Resolve("LevelAccount/lose").activeSelf);
        Assert.Equal(1, Config.userVO.level);
    }

    [Fact]
    public void PauseResumesTheShuffleAndPaintItemsRecolourAndTheShopRefusesShortGold()
    {
        World.NoScripts();
        World.Start("Boot", "wait 5");
        PlayerVO player = SingletonO<UserModel>.instance.playerVO;
        player.itemInfos[2].itemNum = 3;
        player.itemInfos[3].itemNum = 1;
        player.gold = 30;
        // Skip(1) drops Duel's first "wait 5", which has already run above.
        World.Run(Duel.Skip(1).ToArray());
        StopView stop = Commands.Resolve("GameHUDView").GetComponentInChildren<StopView>(true);
        World.Run("click pauseBtn", "wait 1");
        Assert.True(stop.isShow);
        World.Run("click StopView/level/resumeBtn", "wait 1");
        Assert.False(stop.isShow);

        string before = Board();
        // Item2 reshuffles the board and uses one of its three charges.
        World.Run("click Item2", "wait 3");
        Assert.NotEqual(before, Board());
        Assert.Equal(2, player.itemInfos[2].itemNum);

        // The chosen colour always differs from the cell's current one, so the recolour is
        // observable.
        ChessType colour = TypeAt("Chess_2_2") == ChessType.RED ? ChessType.BLUE : ChessType.RED;
        World.Run("click Item3", "tap ChangeColorPanel/" + colour.ToString().ToLower(), "tap Chess_2_2", "wait 0.3");
        Assert.Equal(colour, TypeAt("Chess_2_2"));
        Assert.Equal(0, player.itemInfos[3].itemNum);

        World.Run("wait 5", "click Item0/add", "wait 1", "click ShopView/shop/buyBtn"); // 50 coins
        // With 30 gold the purchase is refused, the tip shows and the gold stays 30.
        Assert.True(Commands.Resolve("ShopView/shop/Tip").activeSelf);
        Assert.Equal(30, player.gold);
    }

    [Fact]
    public void AnotherItemDropsTheSelectedOneAndClosesTheColourPanel()
    {
        World.NoScripts();
        World.Start("Boot", "wait 5");
        PlayerVO player = SingletonO<UserModel>.instance.playerVO;
        // Items 0, 2 and 3 get one charge each.
        player.itemInfos[0].itemNum = player.itemInfos[2].itemNum = player.itemInfos[3].itemNum = 1;
        World.Run(Duel.Skip(1).ToArray());
        // Item0 is selected, then Item2 is used before the tap on Chess_2_2.
        World.Run("click Item0", "click Item2", "wait 3", "tap Chess_2_2", "wait 1");
        Assert.Equal(1, player.itemInfos[0].itemNum); // the charge was dropped with the reshuffle, not used on the tap

        World.Run("click Item3", "click Item0");
        // Selecting Item0 while Item3's colour panel is open must close the panel.
        Assert.False(ChangeColorPanelCtrl.Instance.gameObject.activeSelf);
    }
}
