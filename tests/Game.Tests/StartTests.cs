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
        Assert.Equal(-1, Config.loadingCount);
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying && a.clip.name == SoundConfig.BGMForUI);

        Config.userVO.level = 3;
        Engine.Quit();
        Assert.Equal(3, UserFactory.GetFromFile().level);
        Assert.True(File.Exists(Path.Combine(World.Save, "User.xml")));
    }
}
