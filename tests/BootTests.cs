using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : World
{
    [Fact]
    public void J1_SplashLoadsTheMenuThatOpensThePausePanelWithoutASave()
    {
        Run(1f);
        Assert.Equal("MainMenu", Scene);
        Assert.True(Get<AudioSource>("LogoSound").isPlaying);
        Run(5f);
        Assert.True(Active("AntVentorLogo"));
        Assert.False(Active("RallaVikLogo"));
        Run(6f);
        Assert.True(PausePanel.instance.PanelEnabled());
        Assert.False(Active("ContinueButton"));
        Assert.True(Active("NewGameButton"));
    }
}
