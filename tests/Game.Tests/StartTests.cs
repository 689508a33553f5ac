/*
 * Starts the game from the Boot scene on a fresh save and checks what comes up: the logo finishes,
 * the main menu shows and UI music plays. It also checks that quitting writes the user file, and
 * that the logo waits for an unfinished load without blocking frame updates.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsMainMenuWithMusicAndQuitSavesUser()
    {
        World.Fresh();
        Scenes.Register();
        Engine.LoadScene("Boot");
        Engine.Run(5);

        Assert.True(ViewHelp.GetView<LogoView>().isEnd);
        Assert.True(ViewHelp.GetView<MainMenuView>().isShow);
        // A count of -1 is the value the test expects once startup loading has finished.
        Assert.Equal(-1, Config.loadingCount);
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying && a.clip.name == SoundConfig.BGMForUI);

        // The level is changed just before quitting so the saved file must reflect it.
        Config.userVO.level = 3;
        Engine.Quit();
        Assert.Equal(3, UserFactory.GetFromFile().level);
        Assert.True(File.Exists(Path.Combine(World.Save, "User.xml")));
    }

    [Fact]
    public void TheLogosEndWaitsForLoadingStillGoingWithoutBlockingTheFrames()
    {
        World.Fresh();
        Scenes.Register();
        Engine.LoadScene("Boot");
        Engine.Step();
        Config.isLoading = true; // a load still going when the logo's tween ends
        // Frames run on a background thread, so a logo end that blocked while waiting would make
        // the join below time out rather than hang the test.
        var frames = new System.Threading.Thread(() => Engine.Run(5)) { IsBackground = true };
        frames.Start();
        Assert.True(frames.Join(20000));
        // The load is still flagged, so the menu must not be shown yet.
        Assert.False(ViewHelp.GetView<MainMenuView>().isShow);

        Config.isLoading = false;
        Engine.Run(1);
        Assert.True(ViewHelp.GetView<LogoView>().isEnd);
        Assert.True(ViewHelp.GetView<MainMenuView>().isShow);
    }
}
