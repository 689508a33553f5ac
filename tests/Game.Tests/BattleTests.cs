using UnityEngine;
using Xunit;

public class BattleTests
{
    [Fact]
    public void BattleEndsWhenOnePlayerHasNoHpAndRestartsFresh()
    {
        World.Play("Boot", "wait 5", "click MainMenuView.OnBattleModeClick", "wait 5");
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
        World.Play("Boot", "wait 5", "click MainMenuView.OnBattleModeClick", "wait 5");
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
        World.Play("Boot", "wait 5", "click MainMenuView.OnBattleModeClick", "wait 5");
        World.Move(); // player two's number flies and is pooled
        Assert.Equal(1, GameObjPool.instance.GetGameObjNum("BloodFly"));
        World.Move(1); // player one's hit takes it from the pool
        HpMpControl fly = Commands.Resolve("BattleHud/player1/hpFly/BloodFly").GetComponent<HpMpControl>();
        Assert.True(fly.container.gameObject.activeInHierarchy);
        Assert.Equal("-" + (GameConfig.MaxHpForBattleMode - ChessBoard.Instance.playerOneHp), fly.label.text);
    }
}
