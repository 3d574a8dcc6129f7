using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests : World
{
    private static bool Showing(string name) => Active(name) && Get<Image>(name).enabled;

    [Fact]
    public void J14_TheFirstRunTutorialAndItsHelpPages()
    {
        IntroVideoPlayerController.IntroWasShowed = true;
        Enter("1_LOCATION");
        Get<nVidiaShieldManager>("SteamManager").activated = true;
        Run(1.1f);
        Assert.True(Active("TutorialPanel"));
        Assert.True(ToolkitOff);
        Assert.False(Active("NextButton"));
        Run(2f);
        Get<Button>("NextButton").onClick.Invoke();
        Run(0.1f);
        Assert.True(Active("Page1") && !Active("Page0") && Active("Fill1"));
        Assert.False(Active("CloseButton"));
        Assert.True(Get<Animator>("TutorialAnt2").GetCurrentAnimatorStateInfo(0).IsName("StartTutorialShield"));
        Run(3.3f);
        Assert.True(Active("CloseButton"));
        Get<Button>("Point0").onClick.Invoke();
        Run(4.6f);
        Host.Mouse(960, 560);
        Host.Press("Mouse1");
        Assert.True(Active("TutorialSpeech"));
        Run(2.1f);
        Assert.True(Active("Page1"));
        Run(3.1f);
        Get<Button>("CloseButton").onClick.Invoke();
        Host.Frame();
        Assert.False(Active("TutorialPanel"));
        Assert.False(ToolkitOff);
        Assert.True(TutorialController.TutorialWasShowed);
        Assert.Null(PlayerCursor.customCursor.texture);
        Assert.Equal(CursorRendering.Software, KickStarter.cursorManager.cursorRendering);
    }

    [Fact]
    public void J15_TheTitlesScrollOnceThenOpenTheMenu()
    {
        Enter("Titles");
        Run(3.2f);
        Assert.Equal(PausePanel.MusicVolume, Get<AudioSource>("TitlesMusic").volume, 2);
        Run(10f);
        Assert.NotEqual(Color.white, Get<Image>("Background").color);
        RectTransform titles = Get<RectTransform>("Titles");
        Assert.Equal(0.5f, titles.pivot.x);
        Assert.InRange(titles.pivot.y, 0.7f, 0.8f);
        Assert.False(PausePanel.instance.PanelEnabled());
        Run(40f);
        Host.Frame();
        Assert.True(PausePanel.instance.PanelEnabled());
        Assert.False(Active("ContinueButton"));

        Enter("Titles");
        Host.Frame();
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), Get<Image>("Background").color);
        Assert.False(Active("Titles"));
        Assert.True(PausePanel.instance.PanelEnabled());
    }

    [Fact]
    public void J16_TheDemoEndPanelShowsMinutesAfterTheMenuOrIntro()
    {
        Run(299f);
        Assert.False(Active("EndDemoPanel"));
        Run(1.5f);
        Assert.True(Active("EndDemoPanel"));
        Host.Press("LeftShift");
        Assert.False(Active("EndDemoPanel"));

        Scenes.Load(data);
        Run(200f);
        IntroVideoPlayerController.IntroWasShowed = true;
        Enter("IntroVideo");
        Run(299f);
        Assert.False(Active("EndDemoPanel"));
        Run(1.5f);
        Assert.True(Active("EndDemoPanel"));
    }
}
