/*
 * Runs the game against a local server process and against raw sockets to check login, connection
 * failure, reconnects, rank lists and score reporting. StartServer launches the server on a free
 * port and waits for it to print listening. Its output collects in serverLog, so tests can assert
 * which requests arrived. The SocketService singleton is cleared through reflection before each
 * start and on Dispose, so every test gets a new service. Tests without StartServer either point
 * the game at an unused port or drive TAsyncTcpClient and SocketManager directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class NetworkTests : IDisposable
{
    /// <summary>
    /// Set only by StartServer; Dispose skips shutdown when it is null.
    /// </summary>
    Process server;
    /// <summary>
    /// Written on the output-reading thread and read on the test thread, so every access locks it.
    /// </summary>
    readonly StringWriter serverLog = new StringWriter();

    /// <summary>Starts the stand-in game server on a free loopback port and points the game at it.</summary>
    void StartServer()
    {
        int port = FreePort();
        // The port is the server's only argument. Standard input is redirected so Dispose can
        // close it, and standard output is redirected so it can be logged.
        server = Process.Start(new ProcessStartInfo("mono", Path.Combine(World.Root, "stubs/GameServer/bin/Debug/net48/GameServer.exe") + " " + port)
        { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        server.OutputDataReceived += (s, e) => { lock (serverLog) serverLog.WriteLine(e.Data); };
        server.BeginOutputReadLine();
        // Polls up to 100 times at 50 ms, about 5 s, and carries on without failing if "listening"
        // never appears.
        for (int i = 0; i < 100 && !Log().Contains("listening"); i++) System.Threading.Thread.Sleep(50);
        NetConfig.ip = "127.0.0.1";
        NetConfig.port = port;
    }

    /// <summary>
    /// Port 0 lets the system choose a free loopback port. The listener is stopped at once, so
    /// nothing is listening there afterwards.
    /// </summary>
    static int FreePort() { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); int p = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p; }

    string Log() { lock (serverLog) return serverLog.ToString(); }

    /// <summary>A fresh start whose socket service is new (the old one's connection goes with it).</summary>
    static void Start(params string[] commands)
    {
        // The old service is dropped first, so the Boot that follows creates a new one.
        DropClient();
        World.Play("Boot", commands);
    }

    /// <summary>
    /// Waits for Boot, then opens the mode selection and the multiplayer entry, which leads to the
    /// login view.
    /// </summary>
    static readonly string[] ToLogin = { "wait 5", "click modeBtn", "click SelectModeView/muti" };

    public void Dispose()
    {
        DropClient();
        // The server's input stream is closed and up to 5 s are allowed for the process to exit.
        if (server != null) { server.StandardInput.Close(); server.WaitForExit(5000); }
    }

    /// <summary>Disposes the game's socket service here, not later on the finalizer's thread, and lets the next start make a new one.</summary>
    static void DropClient()
    {
        // Null when no service has been created yet, in which case only the field is reset.
        var old = (SocketService)SocketField.GetValue(null);
        if (old != null) { old.CloseConnect(); old.Dispose(); }
        SocketField.SetValue(null, null);
    }

    /// <summary>
    /// If no non-public static _instance field exists, GetField returns null and DropClient throws.
    /// </summary>
    static readonly System.Reflection.FieldInfo SocketField = typeof(SingletonO<SocketService>).GetField("_instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);

    [Fact]
    public void LoginWithATypedNameReachesTheMainMenuAndAOneLetterNameIsRefused()
    {
        StartServer();
        Start(ToLogin);
        World.Run("type LoginInView/iptName A");
        // A one-letter name must leave the start button disabled.
        Assert.False(Commands.Resolve("LoginInView/btnStartGame").GetComponent<UIButton>().isEnabled);

        World.Run("type LoginInView/iptName Alice", "click LoginInView/btnStartGame", "wait 2 real");
        Assert.True(ViewHelp.GetView<MainMenuView>().isShow);
        Assert.False(ViewHelp.GetView<LoginInView>().isShow);
        // The server log must record the login with the typed account.
        Assert.Contains("Login account=Alice", Log());
    }

    [Fact]
    public void WithTheServerDownTheConnectFailsAndTheGameGoesOn()
    {
        NetConfig.ip = "127.0.0.1";
        // A port from FreePort has no listener, so the connect cannot succeed.
        NetConfig.port = FreePort();
        Start(ToLogin);
        World.Run("type LoginInView/iptName Alice", "click LoginInView/btnStartGame", "wait 2 real");
        // The failed connect leaves NetCache closed and the login view open, yet back and
        // single-player still reach the main menu.
        Assert.False(NetCache.instance.isOpened);
        Assert.True(ViewHelp.GetView<LoginInView>().isShow);

        World.Run("click LoginInView/btnBack", "click SelectModeView/single", "wait 1");
        Assert.True(ViewHelp.GetView<MainMenuView>().isShow);
    }

    [Fact]
    public void AFailedConnectAndAResetPeerAreReportedAndTheManagerReconnects()
    {
        World.Play("Boot", "wait 5");
        var client = new TAsyncTcpClient();
        bool? result = null;
        client.AddEventListener(TcpClientEvent.Connect_Result, e => result = ((TcpClientEvent)e).result);
        client.Connect("127.0.0.1", FreePort(), 2000); // no disconnect listener yet
        // result is checked right after Connect with no wait, so the false result must be reported
        // before Connect returns.
        Assert.False(result);

        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        string lost = null;
        client.AddListener(msg => lost = msg);
        client.Connect("127.0.0.1", port, 2000);
        Socket peer = listener.AcceptSocket();
        // Linger on with a zero timeout makes Close send a reset instead of an orderly shutdown.
        peer.LingerState = new LingerOption(true, 0);
        peer.Close(); // a reset while the client's read is pending
        Until(() => lost != null);
        Assert.NotNull(lost);

        // A new SocketManager connects to the still open listener, and the no-argument Connect
        // must bring a second success.
        var manager = new SocketManager();
        int connects = 0;
        manager.AddEventListener(TcpClientEvent.Connect_Result, e => { if (((TcpClientEvent)e).result) connects++; });
        manager.Connect("127.0.0.1", port);
        Until(() => connects == 1);
        manager.Connect(); // again, to the same address
        Until(() => connects == 2);
        Assert.True(manager.IsConnect);
        manager.Dispose();
        client.Dispose();
        listener.Stop();
    }

    /// <summary>
    /// Polls up to 40 times at 50 ms, about 2 s, and returns without failing; callers assert
    /// afterwards.
    /// </summary>
    static void Until(Func<bool> done) { for (int i = 0; i < 40 && !done(); i++) System.Threading.Thread.Sleep(50); }

    [Fact]
    public void EachRankTypeButtonShowsItsModesRowsAndOnlyAnUnlistedPlayerGetsTheOutOfRankTip()
    {
        Start("wait 5");
        RankModel ranks = SingletonO<RankModel>.instance;
        // In TimeMode the last argument has position 1, matching the listed row, so the tip stays
        // empty. In MoveMode it has position 3, which no row holds, so the tip must show 3.
        ranks.SetRanks(NetMessage.RankType.TimeMode, new List<NetMessage.RankUnit> { new NetMessage.RankUnit { position = 1, acc = "Tim" } }, new NetMessage.RankUnit { position = 1 });
        ranks.SetRanks(NetMessage.RankType.MoveMode, new List<NetMessage.RankUnit> { new NetMessage.RankUnit { position = 1, acc = "Mo" } }, new NetMessage.RankUnit { position = 3 });
        // RankTypeView is found among all objects by name and shown directly.
        Engine.AllObjects.First(g => g.name == "RankTypeView").GetComponent<RankTypeView>().Show();

        World.Run("click RankTypeView/timeModeBtn");
        Assert.Equal(new[] { "Tim" }, Commands.Resolve("RankListView/rankContainer").GetComponentsInChildren<RecordCtrl>().Select(r => r.lbName.text));
        Assert.Equal("", World.Text("RankListView/lbOutOfRank"));

        World.Run("click RankListView/btnBackToRankType", "click RankTypeView/moveModeBtn", "wait 1");
        Assert.Equal(new[] { "Mo" }, Commands.Resolve("RankListView/rankContainer").GetComponentsInChildren<RecordCtrl>().Select(r => r.lbName.text));
        Assert.Contains("3", World.Text("RankListView/lbOutOfRank"));
    }

    /// <summary>
    /// The login prefix followed by a typed name and the start button.
    /// </summary>
    static readonly string[] Login = ToLogin.Concat(new[] { "type LoginInView/iptName Alice", "click LoginInView/btnStartGame", "wait 2 real" }).ToArray();

    static bool Listed<T>(string under, string name, string score) where T : Component
    {
        // Reads lbName and lbScore by reflection, so T must have public UILabel fields with those
        // names. A row matches only when both texts are equal.
        return Commands.Resolve(under).GetComponentsInChildren<T>().Any(row =>
            ((UILabel)typeof(T).GetField("lbName").GetValue(row)).text == name && ((UILabel)typeof(T).GetField("lbScore").GetValue(row)).text == score);
    }

    [Fact]
    public void AFinishedLevelsScoreShowsInThatLevelsRankList()
    {
        StartServer();
        Start(Login);
        PlayerVO player = SingletonO<UserModel>.instance.playerVO;
        // bestLevel 7, with records for levels 1 to 6, opens level 7 on the map.
        player.singlePlayerAchievementInfo.bestLevel = 7;
        for (int level = 1; level < 7; level++) player.levelInfos.Add(new PlayerLevelInfo { level = level, bestScore = 100, star = 1 });
        World.Run("click levelModeBtn", "wait 2", "tap Level_7", "wait 1", "click ReadyGameView/startGame", "wait 5");
        // Up to 12 moves, stopping once the end view is active.
        for (int i = 0; i < 12 && !Engine.AllObjects.Any(g => g.activeInHierarchy && g.name == "LevelModeEndView"); i++) World.Move(5);
        World.Run("wait 2 real", "click LevelModeEndView/btnServerRanks", "wait 1");

        Assert.True(Listed<LevelRankUnitCtrl>("LevelModeEndView/serverRank", "Alice", ChessBoard.Instance.score.ToString()));
        // The server log must show the level-pass report.
        Assert.Contains("LevelPass", Log());
    }

    [Fact]
    public void FinishedTimeModeGamesShowInThatModesRankListOnceWithTheRecordMarkOnlyOnANewBest()
    {
        StartServer();
        Start(Login);
        World.Run("click otherModeBtn", "wait 1", "click OtherModeView/Time", "click OtherModeView/startBtn", "wait 5");
        World.Move(3);
        World.Run("wait 130", "click GoOnGameView/endBtn", "wait 3", "wait 2 real");
        // The first game's final score is the best the rank list must show.
        string best = ChessBoard.Instance.score.ToString();
        Assert.True(Commands.Resolve("OtherModeEndView/weekHighest").activeSelf);

        World.Run("click OtherModeEndView/rankBtn", "wait 3", "wait 2 real", "click OtherModeView/startBtn", "wait 5", // a second game, scoring 0
            "wait 130", "click GoOnGameView/endBtn", "wait 3", "wait 2 real");
        // The second game scores 0, so it sets no new best and no weekHighest object is active.
        Assert.DoesNotContain(Engine.AllObjects, g => g.activeInHierarchy && g.name == "weekHighest");
        World.Run("click OtherModeEndView/rankBtn", "wait 3", "wait 2 real");

        Assert.True(Listed<OtherRankUnitCtrl>("OtherModeView/TimeContainer", "Alice", best));
        // Alice is listed once, although two games were reported.
        Assert.Single(Commands.Resolve("OtherModeView/TimeContainer").GetComponentsInChildren<OtherRankUnitCtrl>(), row => row.lbName.text == "Alice");
    }
}
