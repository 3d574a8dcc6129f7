/*
 * Covers start-up: the splash sequence into the main menu, how the menu reacts to a save file in
 * the data folder, and the new-game path through the subtitled intro video into the first
 * location. Tests advance the World host by fixed times and read the active scene, panel state,
 * object activity and sound volumes.
 */
using System.IO;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests : World
{
    /// <summary>
    /// The save file path that the second test creates with AutoSave.SaveGame.
    /// </summary>
    private string SaveFile => Path.Combine(data, "AntVentor_1_0.save");

    [Fact]
    public void SplashLoadsTheMenuThatOpensThePausePanelWithoutASave()
    {
        // At 1 s the logo sound plays in MainMenu. At 6 s AntVentorLogo is shown and RallaVikLogo
        // hidden, and by 12 s the pause panel is open with only New Game offered.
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

    [Fact]
    public void WithASaveTheMenuLoadsItOrStartsANewGameWhenTheIntroWasNotSeen()
    {
        Play();
        // Variable 11 is set before saving so the reload can be confirmed by global 11 reading
        // true in 1_LOCATION.
        KickStarter.variablesManager.GetVariable(11).val = 1;
        AutoSave.SaveGame();
        Assert.True(File.Exists(SaveFile));
        Restart();
        // At 11.7 s the loading canvas is mid-fade, with an alpha of 0.x in the screen dump, and
        // 1.5 s later the saved location is loaded.
        Run(11.7f);
        Assert.False(PausePanel.instance.PanelEnabled());
        Assert.True(Active("LoadingCanvas"));
        Assert.Contains(Host.Screen().Split('\n'), l => l.StartsWith("MainMenu/LoadingCanvas/") && l.Contains(" alpha 0."));
        Run(1.5f);
        Assert.Equal("1_LOCATION", Scene);
        Assert.True(GlobalVariables.GetBooleanValue(11));

        // With a save present, clearing IntroWasShowed sends start-up to the intro video instead.
        IntroVideoPlayerController.IntroWasShowed = false;
        Restart();
        Run(14f);
        Assert.Equal("IntroVideo", Scene);
    }

    [Fact]
    public void NewGameResetsTheStateAndPlaysTheSubtitledIntroUntilTheThirdSpace()
    {
        Run(12f);
        // These values are set before New Game to see which survive. The tutorial flag and
        // variable 11 are reset, language 3 is kept, and music is muted during the intro.
        PlayerPrefs.SetInt("TutorialWasShowed", 1);
        PausePanel.LanguageIndex = 3;
        KickStarter.variablesManager.GetVariable(11).val = 1;
        Get<Button>("NewGameButton").onClick.Invoke();
        Host.Frame();
        Assert.Equal("IntroVideo", Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("TutorialWasShowed"));
        Assert.Equal(3, PausePanel.LanguageIndex);
        Assert.False(GlobalVariables.GetBooleanValue(11));
        Assert.False(PausePanel.instance.PanelEnabled());
        Assert.Equal(0f, Volume(SoundType.Music));
        Run(5.2f);
        Assert.True(ToolkitOff);
        Assert.True(Get<AudioSource>("IntroSound").isPlaying);
        Assert.Equal("Somewhere under an old oak lives a small ant.", Get<Text>("Subtitles").text);
        // Two Space presses leave the intro running. The third loads 1_LOCATION, marks the intro
        // as seen and restores the music and SFX volumes.
        Host.Press("Space");
        Host.Press("Space");
        Run(1f);
        Assert.Equal("IntroVideo", Scene);
        Host.Press("Space");
        Host.Frame();
        Assert.Equal("1_LOCATION", Scene);
        Assert.True(IntroVideoPlayerController.IntroWasShowed);
        Assert.Equal(PausePanel.MusicVolume, Volume(SoundType.Music));
        Assert.Equal(PausePanel.SFXVolume, Volume(SoundType.SFX));
    }
}
