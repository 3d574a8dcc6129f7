/*
 * Tests the pause menu in 1_LOCATION. Escape must pause, raise the pause event and autosave, and
 * the sub-panels must open and close. Continue and Menu must resume or keep control, and Exit must
 * ask the host to quit. A table of on/off actions is then walked; while each one is on, both
 * saving and pausing must fail with the error sound. The last test saves changed state, restarts
 * on the same data folder, loads the save and compares the values.
 */
using System;
using System.IO;
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTests : World
{
    /// <summary>
    /// True only while UISound is playing and holds the clip named Error, so a finished error sound
    /// or a later Hover clip reads as false.
    /// </summary>
    private static bool ErrorSounded => Get<AudioSource>("UISound").clip.name == "Error" && Get<AudioSource>("UISound").isPlaying;

    /// <summary>
    /// The frame after the press lets the pause input be handled before the caller asserts.
    /// </summary>
    private static void Escape()
    {
        Host.Press("Escape");
        Host.Frame();
    }

    [Fact]
    public void EscapeSavesAndPausesContinueResumesAndThePanelsSwap()
    {
        Play();
        bool paused = false;
        // The listener proves the event fired, which panel visibility alone would not.
        CustomEventManager.OnPause.AddListener(() => paused = true);
        Escape();
        Assert.True(PausePanel.instance.PanelEnabled());
        Assert.True(paused);
        Assert.True(AutoSave.HasSavedGame());
        Assert.True(ToolkitOff);
        Assert.True(Active("ContinueButton"));
        // The saving logo is expected only after more than a second has passed.
        Run(1.1f);
        Assert.True(Active("SavingLogo"));

        Get<Button>("AboutButton").onClick.Invoke();
        Run(1f);
        Assert.True(Active("AboutPanel"));
        Assert.False(Active("Buttons"));
        Host.Press("InteractionB");
        Run(1f);
        Assert.True(Active("Buttons"));
        Get<Button>("SettingsButton").onClick.Invoke();
        Run(1f);
        Get<Button>("GamepadSettingsButton").onClick.Invoke();
        Run(1f);
        Assert.True(Active("GamepadSettingsPanel"));
        Host.Press("InteractionB");
        Run(1f);
        Assert.True(Active("SettingsPanel"));
        Get<Button>("CloseSettingsButton").onClick.Invoke();
        Host.Frame();
        Escape();
        Escape();
        Run(1f);
        Host.Press("InteractionB");
        Run(0.5f);
        Assert.False(PausePanel.instance.PanelEnabled());

        Get<Button>("ContinueButton").onClick.Invoke();
        Assert.False(PausePanel.instance.PanelEnabled());
        Assert.False(ToolkitOff);
        // With global boolean 20 set, pressing Menu twice across a frame must keep the panel shut
        // while the toolkit stays off.
        GlobalVariables.SetBooleanValue(20, true);
        Host.Press("Menu");
        Host.Frame();
        Host.Press("Menu");
        Assert.False(PausePanel.instance.PanelEnabled());
        Assert.True(ToolkitOff);

        Escape();
        Get<Button>("ExitButton").onClick.Invoke();
        Assert.True(Active("ExitGamePanel"));
        Get<Button>("ConfirmExitButton").onClick.Invoke();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void PauseAndSavingAreRefusedWhereTheGameBlocksThem()
    {
        Play();
        // Each pair sets one condition under which pause and save must be refused, then undoes it.
        // The Warden pair undoes by running ten seconds of play rather than resetting a value.
        var blocks = new (Action on, Action off)[]
        {
            (() => GlobalVariables.SetBooleanValue(36, true), () => GlobalVariables.SetBooleanValue(36, false)),
            (() => GlobalVariables.SetBooleanValue(21, false), () => GlobalVariables.SetBooleanValue(21, true)),
            (() => GlobalVariables.SetBooleanValue(34, false), () => GlobalVariables.SetBooleanValue(34, true)),
            (() => KickStarter.localVariables.localVars[8].val = 0, () => KickStarter.localVariables.localVars[8].val = 1),
            (() => Get<Hotspot>("Warden").RunUseInteraction(), () => Run(10f)),
            (() => IntroVideoPlayerController.IntroWasShowed = false, () => IntroVideoPlayerController.IntroWasShowed = true),
            (() => Host.Send("Ant", "AntClimbUp", "2"), () => Host.Send("Ant", "AntStopClimb")),
            (() => { Host.Find("ConfirmControllerPanel").SetActive(true); Host.Press("Escape"); }, () => Host.Find("ConfirmControllerPanel").SetActive(false)),
        };
        foreach (var (on, off) in blocks)
        {
            // The frame after on() lets the block take effect, and off() plus a frame restores an
            // allowed state before the next pair.
            on();
            Host.Frame();
            Assert.False(PausePanel.instance.TryToSaveGame());
            Escape();
            Assert.False(PausePanel.instance.PanelEnabled());
            Assert.True(ErrorSounded);
            off();
            Host.Frame();
        }
        // No refused attempt may have written a save; once all blocks are undone, saving succeeds.
        Assert.False(AutoSave.HasSavedGame());
        Assert.True(PausePanel.instance.TryToSaveGame());

        foreach (string scene in new[] { "Titles", "MainMenu" })
        {
            Enter(scene);
            Escape();
            Assert.True(ErrorSounded);
            Assert.False(PausePanel.instance.TryToSaveGame());
        }
    }

    [Fact]
    public void ASaveRestoresSceneVariablesInventoryAndPlayer()
    {
        Play();
        GlobalVariables.SetBooleanValue(13, true);
        KickStarter.localVariables.localVars[9].val = 1;
        // Duplicates the first item, so the loaded list ends with a second Palka.
        KickStarter.runtimeInventory.localItems.Add(KickStarter.runtimeInventory.localItems[0]);
        KickStarter.player.transform.position = new Vector3(2, -3, 0);
        KickStarter.player.runAnimSprite = "AntScared";
        Run(5.5f);
        Assert.Equal("", KickStarter.player.idleAnimSprite);
        Get<AudioSource>("FatAntSnore").volume = 0.25f;
        // The snore volume is kept in PlayerPrefs under its own key, apart from the save.
        AutoSave.SaveGame();
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("CharacterSoundFatAnt_200"));

        // Restart clears statics but keeps the data folder, so only what was saved can survive.
        Restart();
        Assert.True(AutoSave.HasSavedGame());
        AutoSave.LoadGame();
        Host.Frame();
        Assert.Equal("1_LOCATION", Scene);
        Assert.True(GlobalVariables.GetBooleanValue(13));
        Assert.Equal(1, KickStarter.localVariables.localVars[9].val);
        Assert.Equal(new[] { "Palka", "PugovkaBrown", "Vetka", "KrukNitka", "Palka" }, KickStarter.runtimeInventory.localItems.Select(i => i.label));
        Assert.Equal(new Vector3(2, -3, 0), KickStarter.player.transform.position);
        Assert.Equal("AntScared", KickStarter.player.runAnimSprite);
        // Remembering the frame shows, 0.1 seconds later, that the idle animation advances rather
        // than being stuck.
        string frame = Get<SpriteRenderer>("AntSprite").sprite.name;
        Run(0.1f);
        Assert.Equal(0.25f, Get<AudioSource>("FatAntSnore").volume);
        Assert.StartsWith("AntIdle_", Get<SpriteRenderer>("AntSprite").sprite.name);
        Assert.NotEqual(frame, Get<SpriteRenderer>("AntSprite").sprite.name);
        KickStarter.player.MoveToPoint(new Vector3(0, -3, 0));
        Host.Frame();
        Assert.StartsWith("AntWalkC_", Get<SpriteRenderer>("AntSprite").sprite.name);
    }
}
