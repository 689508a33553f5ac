using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    static void Battle() { World.Play("Boot", "wait 5", "click MainMenuView.OnBattleModeClick", "wait 5"); }

    [Fact]
    public void BattleEndsWhenOnePlayerHasNoHpAndRestartsFresh()
    {
        Battle();
        ChessBoard board = ChessBoard.Instance;
        Assert.Equal(GameConfig.MaxHpForBattleMode, board.playerOneHp);
        board.playerTwoHp = 1;
        World.Move();

        var account = ViewHelp.GetView<AccountView>();
        Assert.True(account.isShow);
        Assert.True(Config.isGameEnd);
        Assert.Equal("你赢了", ((BattleAccount)account.accounts[1]).lbResult1.text);

        World.Run("click AccountView/BattleAccount/btn1", "wait 3");
        Assert.False(account.isShow);
        Assert.Equal(GameConfig.MaxHpForBattleMode, board.playerTwoHp);
    }

    [Fact]
    public void TurnsAlternateAndEachMoveHurtsTheOtherPlayer()
    {
        Battle();
        ChessBoard board = ChessBoard.Instance;
        World.Move();
        Assert.Equal(GameConfig.MaxHpForBattleMode, board.playerOneHp);
        Assert.True(board.playerTwoHp < GameConfig.MaxHpForBattleMode);
        int two = board.playerTwoHp;
        World.Move();
        Assert.True(board.playerOneHp < GameConfig.MaxHpForBattleMode);
        Assert.Equal(two, board.playerTwoHp);
    }

    [Fact]
    public void DamageNumbersGoBackToThePoolAndTheNextHitShowsOneAgain()
    {
        Battle();
        World.Move(); // player two's number flies and is pooled
        Assert.Equal(1, GameObjPool.instance.GetGameObjNum("BloodFly"));
        World.Move(1); // player one's hit takes it from the pool
        HpMpControl fly = Commands.Resolve("BattleHud/player1/hpFly/BloodFly").GetComponent<HpMpControl>();
        Assert.True(fly.container.gameObject.activeInHierarchy);
        Assert.Equal("-" + (GameConfig.MaxHpForBattleMode - ChessBoard.Instance.playerOneHp), fly.label.text);
    }

    /// <summary>The board in three colours with no two neighbours alike (so no line), then the given cells red, the first one big.</summary>
    static void RedOnPlainBoard(params int[] cells)
    {
        for (int x = 0; x < 9; x++) for (int y = 0; y < 9; y++) Paint(x, y, (ChessType)((2 * y + (x & 1)) % 3 + 1), 1);
        for (int i = 0; i < cells.Length; i += 2) Paint(cells[i], cells[i + 1], ChessType.RED, i == 0 ? 2 : 1);
    }

    static void Paint(int x, int y, ChessType type, int energy)
    {
        Chess c = ChessBoard.Instance.GetChess(new Vector2(x, y));
        c.RefreshType(type);
        c.energy = energy;
    }

    [Fact]
    public void APieceInABombLineSucksOnlyAlongItsOtherLine()
    {
        Battle();
        // A red line of five with a big piece (a full-screen bomb), crossed at (4,4) by a red line of three.
        RedOnPlainBoard(4, 2, 4, 3, 4, 4, 4, 5, 4, 6, 3, 3, 5, 4);
        World.Run("drag Chess_0_0 Chess_0_1", "wait 0.5"); // any swap starts the turn that finds them
        var sucks = (List<SuckInfo>)typeof(ChessBoard).GetField("suckInfoList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ChessBoard.Instance);
        Assert.Equal(new[] { ChessDirection.RIGTH_TOP, ChessDirection.LEFT_BOTTOM }, sucks.Single(s => s.chess.position == new Vector2(4, 4)).suckDirList.ToArray());
    }

    [Fact]
    public void TwoCrossingLinesOfFourMakeAT()
    {
        Battle();
        SingletonO<BombSkillAnalyser>.instance.skillLevelList[(int)BombType.X_SHAPE - 1] = -1; // the X unlearned, so the T is next in line
        RedOnPlainBoard(4, 6, 4, 3, 4, 4, 4, 5, 3, 3, 5, 4, 6, 5); // two red lines of four crossing at the second piece of each, (4,4)
        World.Run("drag Chess_0_0 Chess_0_1", "wait 1.2");
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying && a.clip != null && a.clip.name == "Perfect"); // a V would sound "Great"
    }

    [Fact]
    public void ReplayWhileTheHpBarMovesKeepsTheBarFollowingHits()
    {
        Battle();
        ChessBoard board = ChessBoard.Instance;
        Vector2 a = World.Moves()[0].fromPos, b = World.Moves()[0].toPos;
        World.Run("drag Chess_" + a.x + "_" + a.y + " Chess_" + b.x + "_" + b.y, "wait 1.1"); // the bar is moving
        World.Run("click pauseBtn", "click StopView/other/replayBtn", "wait 5");
        board.playerTwoHp = 5000;
        World.Move();
        Assert.Equal(board.playerTwoHp.ToString(), World.Text("BattleHud/player2/hp"));
    }
}
