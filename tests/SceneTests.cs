/*
 * Drives scenes with timed runs. On the first visit to 1_LOCATION, a paged tutorial must keep the
 * toolkit off until it is closed. Titles scrolls once and then opens the pause panel as a menu. An
 * end-of-demo panel must appear about five minutes after the menu or after the intro video.
 * SceneHelperTests checks the small scene scripts: spider drops, the sleeping fat ant gating an
 * inventory button, the warden's delayed distraction, the intro trigger, cursor and hint helpers,
 * the camera size per resolution, the cutscene video and scene loading.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class SceneTests : World
{
    /// <summary>
    /// An element can be active while its Image is disabled, so both must hold.
    /// </summary>
    private static bool Showing(string name) => Active(name) && Get<Image>(name).enabled;

    [Fact]
    public void TheFirstRunTutorialAndItsHelpPages()
    {
        IntroVideoPlayerController.IntroWasShowed = true;
        Enter("1_LOCATION");
        // With the shield manager active, the tutorial ant is expected to play its shield start
        // state.
        Get<nVidiaShieldManager>("SteamManager").activated = true;
        Run(1.1f);
        Assert.True(Active("TutorialPanel"));
        Assert.True(ToolkitOff);
        // Next stays hidden for the first 1.1 seconds and must be usable after two more.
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
        // A click at screen point 960,560 must bring up the tutorial speech, and 2.1 seconds later
        // the tutorial is back on Page1.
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
        // Closing sets the static TutorialWasShowed, which Play sets directly to skip this
        // tutorial.
        Assert.True(TutorialController.TutorialWasShowed);
        Assert.Null(PlayerCursor.customCursor.texture);
        Assert.Equal(CursorRendering.Software, KickStarter.cursorManager.cursorRendering);
    }

    [Fact]
    public void TheTitlesScrollOnceThenOpenTheMenu()
    {
        Enter("Titles");
        Run(3.2f);
        // After 3.2 seconds the music must have reached the saved music volume, compared to two
        // decimals.
        Assert.Equal(PausePanel.MusicVolume, Get<AudioSource>("TitlesMusic").volume, 2);
        Run(10f);
        Assert.NotEqual(Color.white, Get<Image>("Background").color);
        RectTransform titles = Get<RectTransform>("Titles");
        Assert.Equal(0.5f, titles.pivot.x);
        // A vertical pivot between 0.7 and 0.8 at 13.2 seconds pins how far the scroll has got,
        // while the horizontal pivot stays centred.
        Assert.InRange(titles.pivot.y, 0.7f, 0.8f);
        Assert.False(PausePanel.instance.PanelEnabled());
        Run(40f);
        Host.Frame();
        Assert.True(PausePanel.instance.PanelEnabled());
        Assert.False(Active("ContinueButton"));

        // A second visit skips the scroll: the background is half grey, the titles are hidden and
        // the menu is open at once.
        Enter("Titles");
        Host.Frame();
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), Get<Image>("Background").color);
        Assert.False(Active("Titles"));
        Assert.True(PausePanel.instance.PanelEnabled());
    }

    [Fact]
    public void TheDemoEndPanelShowsMinutesAfterTheMenuOrIntro()
    {
        // The panel must appear between 299 and 300.5 seconds, that is, at five minutes.
        Run(299f);
        Assert.False(Active("EndDemoPanel"));
        Run(1.5f);
        Assert.True(Active("EndDemoPanel"));
        Host.Press("LeftShift");
        Assert.False(Active("EndDemoPanel"));

        // Waiting 200 seconds before the intro and still needing a full 299 there shows that
        // entering the intro restarts the timer.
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

public class SceneHelperTests : World
{
    /// <summary>
    /// Reads the current state of layer 0 of the named object's Animator.
    /// </summary>
    private static bool State(string animator, string state) => Get<Animator>(animator).GetCurrentAnimatorStateInfo(0).IsName(state);

    [Fact]
    public void TheSceneHelpersDriveTheirObjects()
    {
        Play();
        foreach (string drop in new[] { "DropSpider1", "DropSpider3", "DropSpider0" })
        {
            // Waits up to 150 frames for each drop state. The sprite name must then start with the
            // state name minus "Spider"; for example, DropSpider1 needs a sprite starting with
            // Drop1.
            for (int i = 0; i < 150 && !State("SpiderDrop", drop); i++) Host.Frame();
            Assert.StartsWith(drop.Replace("Spider", ""), Get<SpriteRenderer>("SpiderDrop").sprite.name);
        }

        Hotspot kuchka = Get<Hotspot>("Kuchka2");
        Assert.True(kuchka.invButtons[0].isDisabled);
        // Sleep must enable Kuchka2's first inventory button after 1.55 seconds and disable it
        // again 6.5 seconds later.
        Host.Send("FatAnt", "SetSleepState");
        Run(1.55f);
        Assert.Equal("FatAnt_203", Get<SpriteRenderer>("FatAnt").sprite.name);
        Assert.False(kuchka.invButtons[0].isDisabled);
        Run(6.5f);
        Assert.True(kuchka.invButtons[0].isDisabled);
        Host.Send("FatAnt", "SetWakeUpState");
        Assert.True(State("FatAnt", "SetWakeUp"));

        Get<WardenDistracted>("Warden").DistractWardenAfterDelay();
        // Local variable 9 must change between 0.9 and 1.1 seconds after the call.
        Run(0.9f);
        Assert.Equal(0, KickStarter.localVariables.localVars[9].val);
        Run(0.2f);
        Assert.Equal(1, KickStarter.localVariables.localVars[9].val);

        // With trigger state 0, walking to x 4 leaves global 21 false; after state 1, the same
        // walk sets it.
        GlobalVariables.SetBooleanValue(21, false);
        Get<TriggerStateController>("IntroDoneTrigger").SetTriggerState(0);
        KickStarter.player.MoveToPoint(new Vector3(4, -3, 0));
        Run(2f);
        Assert.False(GlobalVariables.GetBooleanValue(21));
        KickStarter.player.MoveToPoint(new Vector3(0, -3, 0));
        Run(2f);
        Get<TriggerStateController>("IntroDoneTrigger").SetTriggerState(1);
        KickStarter.player.MoveToPoint(new Vector3(4, -3, 0));
        Run(2f);
        Assert.True(GlobalVariables.GetBooleanValue(21));

        Host.Send("WalkCursor", "Hide");
        Assert.False(KickStarter.cursorManager.allowWalkCursor);
        Host.Send("WalkCursor", "Show");
        Assert.True(KickStarter.cursorManager.allowWalkCursor);
        // The hotspot must copy the player's upside-down rotation on the next frame.
        KickStarter.player.transform.localRotation = new Quaternion(0, 0, 1, 0);
        Host.Frame();
        Assert.Equal(1f, Get<Transform>("AntHotspot").localRotation.z);
        Host.Press("Hint");
        Run(0.6f);
        Assert.Equal(Get<Renderer>("HintContent").sortingOrder + 1, Get<Renderer>("HintTimer").sortingOrder);
        // Dropdown index 0 gives orthographic size 11 and index 7 gives size 9.
        Get<Dropdown>("ResolutionDropdown").value = 0;
        Host.Frame();
        Assert.Equal(11f, Camera.main.orthographicSize);
        Get<Dropdown>("ResolutionDropdown").value = 7;
        Host.Frame();
        Assert.Equal(9f, Camera.main.orthographicSize);
        // The host's screen dump must contain a GUI label ending in "fps)".
        Assert.Contains(Host.Screen().Split('\n'), l => l.StartsWith("gui: label \"") && l.Contains(" fps)\""));

        Host.Send("CutscenePlayer", "PlayVideo");
        Assert.True(Active("CutsceneVideo") && Active("Background") && Get<VideoPlayer>("CutsceneVideo").isPlaying);
        // The background must hide within 0.2 seconds of playing; stopping brings it back and
        // hides the video.
        Run(0.2f);
        Assert.False(Active("Background"));
        Host.Send("CutscenePlayer", "StopVideo");
        Assert.True(Active("Background") && !Active("CutsceneVideo"));

        KickStarter.settingsManager.inputMethod = InputMethod.MouseAndKeyboard;
        Host.Mouse(1500, 360);
        // The first click starts a walk. A second click during it stops the player and sets global
        // 39, and the next frame is in Titles with Systems still active.
        Host.Press("Mouse0");
        Assert.False(GlobalVariables.GetBooleanValue(39));
        Assert.True(KickStarter.player.IsMovingAlongPath());
        Host.Press("Mouse0");
        Assert.True(GlobalVariables.GetBooleanValue(39));
        Assert.False(KickStarter.player.IsMovingAlongPath());
        Assert.True(Active("Systems"));
        Host.Frame();
        Assert.Equal("Titles", Scene);
        Assert.True(Active("Systems"));
        SceneLoader.instance.LoadScene("MainMenu");
        Host.Frame();
        Assert.Equal("MainMenu", Scene);
    }
}
