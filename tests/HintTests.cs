/*
 * Checks the ant's hint bubble: hints show in order, a used hint starts a cooldown shown as a
 * timer, and used hints persist in PlayerPrefs across restarts. It also checks that hints are
 * blocked outside normal play and that reaching the titles without a hint sets the smart flag.
 * Cooldowns are skipped by rewriting the stored availability time rather than by waiting.
 */
using System;
using System.Linq;
using AC;
using UnityEngine;
using Xunit;

public class HintTests : World
{
    private static SpriteRenderer Bubble => Get<SpriteRenderer>("HintContent");

    /// <summary>
    /// Stores an availability time one minute in the past, using DateTime.ToString, so any cooldown
    /// is already over.
    /// </summary>
    private static void CooldownOver() => PlayerPrefs.SetString("HintWillBeAvailableAt", DateTime.Now.AddMinutes(-1).ToString());

    /// <summary>
    /// Presses Hint and reads the bubble sprite after 0.6 s, or null if no bubble shows. It then
    /// waits 4.5 s so the bubble has closed before the next call.
    /// </summary>
    private static string ShownHint()
    {
        Host.Press("Hint");
        Run(0.6f);
        string shown = Active("HintContent") ? Bubble.sprite.name : null;
        Run(4.5f);
        return shown;
    }

    [Fact]
    public void HintsShowInTurnWithACooldownTimerAndStayUsedAfterARestart()
    {
        Play();
        // Showing a hint does not use it up: Hint01 repeats until RemoveHint 1 is sent.
        Assert.Equal("Hint01", ShownHint());
        Assert.Equal("BubbleStop", Get<AudioSource>("HintSound").clip.name);
        Assert.False(Active("HintContent"));
        Assert.Equal("Hint01", ShownHint());

        Host.Send("Ant", "RemoveHint", "1");
        // During the cooldown the bubble shows the timer background with a 2:5x countdown. Seconds
        // later the used hint is stored under Hint010 and the game is auto-saved.
        Host.Press("Hint");
        Run(0.1f);
        Assert.Equal("HintTimeBackground", Bubble.sprite.name);
        Assert.Matches("^2:5[0-9]$", Get<TextMesh>("HintTimer").text);
        Run(2.5f);
        Assert.False(Active("HintContent"));
        Run(3f);
        Assert.Equal(1, PlayerPrefs.GetInt("Hint010"));
        Assert.True(AutoSave.HasSavedGame());
        CooldownOver();
        Assert.Equal("Hint02", ShownHint());

        Restart();
        Play();
        CooldownOver();
        Assert.Equal("Hint02", ShownHint());
        // ClearDisabledHints makes the first hint available again after a restart.
        Get<AntHintsManager>("Ant").ClearDisabledHints();
        Restart();
        Play();
        Assert.Equal("Hint01", ShownHint());

        // Removing hints 1 to 20, with 7 and 33 sent twice, leaves only the timer background even
        // after the cooldown is over.
        foreach (int hint in Enumerable.Range(1, 20).Concat(new[] { 7, 7, 33, 33 })) Host.Send("Ant", "RemoveHint", hint.ToString());
        CooldownOver();
        Host.Press("Hint");
        Run(0.6f);
        Assert.Equal("HintTimeBackground", Active("HintContent") ? Bubble.sprite.name : null);
    }

    [Fact]
    public void HintsAreBlockedOutsidePlayAndKuchkaHintsAreStoredAtPause()
    {
        Play();
        // Each pair blocks hints in one way and then undoes it: local variable 8 at 0, the
        // cutscene state, a hidden ant hotspot, or the pause menu. This keeps each block tested on
        // its own.
        var blocks = new (Action on, Action off)[]
        {
            (() => KickStarter.localVariables.localVars[8].val = 0, () => KickStarter.localVariables.localVars[8].val = 1),
            (() => KickStarter.stateHandler.gameState = GameState.Cutscene, () => KickStarter.stateHandler.gameState = GameState.Normal),
            (() => Host.Find("AntHotspot").SetActive(false), () => Host.Find("AntHotspot").SetActive(true)),
            (() => { Host.Press("Escape"); Host.Frame(); }, () => Get<UnityEngine.UI.Button>("ContinueButton").onClick.Invoke()),
        };
        foreach (var (on, off) in blocks)
        {
            on();
            Assert.Null(ShownHint());
            off();
        }
        Assert.Equal("Hint01", ShownHint());

        // A Kuchka hint removal reaches PlayerPrefs only when the pause menu opens.
        Host.Send("Ant", "RemoveKuchkaHint", "2");
        Assert.Equal(0, PlayerPrefs.GetInt("Hint0718"));
        Host.Press("Escape");
        Assert.Equal(1, PlayerPrefs.GetInt("Hint0718"));

        Restart();
        Play();
        // Setting global 16 stores Hint3322 within 4 s.
        GlobalVariables.SetBooleanValue(16, true);
        Run(4f);
        Assert.Equal(1, PlayerPrefs.GetInt("Hint3322"));
    }

    [Fact]
    public void ReachingTheTitlesWithoutAHintUnlocksSmartOnce()
    {
        Play();
        // The smart flag is set when the titles are reached with no hint used, and is false once
        // one hint has been shown.
        Enter("Titles");
        Assert.True((bool)Field(SteamAntVentor.Instance, "m_bSmart"));

        Restart();
        Play();
        ShownHint();
        Enter("Titles");
        Assert.False((bool)Field(SteamAntVentor.Instance, "m_bSmart"));
    }
}
