/*
 * Exercises the player ant's speech, reaction sounds, walk and jump variants, climbing, idle
 * animations, the saved click target and the flea event through the World host. The tests send
 * named messages to scene objects, advance time, and check sprite names, animator states, audio
 * sources, global variables and counters on the Steam singleton. Random outcomes are forced by
 * replacing the static rng field on UnityEngine.Random with a generator that always rolls 0; the
 * real generator is put back once the forced trip has been checked. Run durations are picked to
 * land just before or just after each scripted delay.
 */
using System.Linq;
using System.Reflection;
using AC;
using UnityEngine;
using Xunit;

public class AntTests : World
{
    private static Player Ant => KickStarter.player;
    private static Animator AntAnimator => Get<Animator>("AntSprite");

    /// <summary>
    /// Returning 0 for every roll gives the lowest possible random value. The walk test uses this
    /// to make the ant trip on its first walk.
    /// </summary>
    private class Always : System.Random
    {
        public override double NextDouble() => 0;
    }

    [Fact]
    public void SpeechStopsOtherBubblesAndReactionsSoundOnlyFromIdle()
    {
        Play();
        // After 0.6 seconds, pressing Hint puts the ant in a think or facepalm pose.
        Host.Press("Hint");
        Run(0.6f);
        Assert.Matches("^Ant(Think|Facepalm)_0", Get<SpriteRenderer>("AntSprite").sprite.name);
        // The thought bubble is switched on by hand so the next checks can show that speech hides
        // both it and the hint bubble.
        Host.Find("ThoughtContent").SetActive(true);
        Host.Send("Ant", "ShowSpeech", "2");
        Assert.False(Active("HintContent"));
        Assert.False(Active("ThoughtContent"));
        Assert.Equal("Speech02", Get<SpriteRenderer>("SpeechContent").sprite.name);
        Assert.True(Get<AudioSource>("SpeechSound").isPlaying);
        // Speech bubble 2 and its sound are gone after 4.4 seconds.
        Run(4.4f);
        Assert.False(Active("SpeechContent"));

        Host.Send("Ant", "PlayAudioAntThink");
        Assert.Equal("AntThink", Get<AudioSource>("AntReactionSound").clip.name);
        Assert.True(Get<AudioSource>("AntReactionSound").isPlaying);
        // The crickets and the reaction sound are both playing before the walk, so the checks
        // after it show that starting a walk stops both.
        Get<Sound>("Crickets").Play();
        Ant.MoveToPoint(new Vector3(-8, -3, 0));
        Run(0.2f);
        Assert.False(Get<AudioSource>("AntReactionSound").isPlaying);
        Assert.False(Get<AudioSource>("Crickets").isPlaying);
        Assert.StartsWith("AntWalkC_L_", Get<SpriteRenderer>("AntSprite").sprite.name);
        Assert.True(Get<AudioSource>("AntSteps").isPlaying);
        // During the walk the think reaction stays silent but facepalm still plays, so only the
        // think sound is limited to idle.
        Host.Send("Ant", "PlayAudioAntThink");
        Assert.False(Get<AudioSource>("AntReactionSound").isPlaying);
        Host.Send("Ant", "PlayAudioAntFacepalm");
        Assert.True(Get<AudioSource>("AntReactionSound").isPlaying);

        Get<SpriteRenderer>("FatAnt").sprite = Get<SpriteRenderer>("FatAnt").sprite;
        // After 1.35 seconds in the sleep state the fat ant shows frame 200 and snores.
        Host.Send("FatAnt", "SetSleepState");
        Run(1.35f);
        Assert.Equal("FatAnt_200", Get<SpriteRenderer>("FatAnt").sprite.name);
        Assert.True(Get<AudioSource>("FatAntSnore").isPlaying);
        // The snore volume toggles between 0 and the current SFX volume, and the SFX slider sets
        // it directly. The slider is first set to 0 so that the 0.5 assignment is a real value
        // change.
        Host.Send("FatAntSnore", "DisableVolume");
        Assert.Equal(0f, Get<AudioSource>("FatAntSnore").volume);
        Host.Send("FatAntSnore", "ChangeVolumeState");
        Assert.Equal(PausePanel.SFXVolume, Get<AudioSource>("FatAntSnore").volume);
        Get<UnityEngine.UI.Slider>("SFXSlider").value = 0;
        Get<UnityEngine.UI.Slider>("SFXSlider").value = 0.5f;
        Assert.Equal(0.5f, Get<AudioSource>("FatAntSnore").volume);

        // Inventory sound index 1 plays the ItemCombine clip.
        Host.Send("Inventory", "PlayInventorySound", "1");
        Assert.Equal("ItemCombine", Get<AudioSource>("InventorySound").clip.name);
    }

    [Fact]
    public void TheFleaRunsTheVataOnceAfterItsDelayAndFollowsTheSfxVolume()
    {
        Play();
        // The flea starts at the SFX volume.
        Assert.Equal(PausePanel.SFXVolume, Get<AudioSource>("Flea").volume);
        // VataSound is silent at 117 s and playing by 119 s, so the flea's delay ends inside that
        // window. 0.1 s later the ant's animator is in the AntVata state.
        Run(117f);
        Assert.False(Get<AudioSource>("VataSound").isPlaying);
        Run(2f);
        Assert.True(Get<AudioSource>("VataSound").isPlaying);
        Run(0.1f);
        Assert.True(AntAnimator.GetCurrentAnimatorStateInfo(0).IsName("AntVata"));
        Assert.StartsWith("AntVata_", Get<SpriteRenderer>("AntSprite").sprite.name);
        Run(4f);
        // Once the event is over, AntHaveVata is stored and the flea volume becomes SFXVolume/4
        // times SFXVolume. At 0.8 that is 0.2 × 0.8 = 0.16.
        Assert.Equal(1, PlayerPrefs.GetInt("AntHaveVata"));
        Assert.Equal(PausePanel.SFXVolume / 4 * PausePanel.SFXVolume, Get<AudioSource>("Flea").volume, 3);
        SpriteRenderer flea = Get<SpriteRenderer>("Flea");
        // The two loops, capped at 90 frames each, wait for the flea to leave and then return to
        // its first hiccup frame, which lines the test up with the start of a cycle. One more
        // frame starts the hiccup sound, and it has stopped 0.4 s later.
        for (int i = 0; i < 90 && flea.sprite.name == "Flea_hiccups_000"; i++) Host.Frame();
        for (int i = 0; i < 90 && flea.sprite.name != "Flea_hiccups_000"; i++) Host.Frame();
        Host.Frame();
        Assert.True(Get<AudioSource>("Flea").isPlaying);
        Run(0.4f);
        Assert.Equal("Flea_hiccups_000", flea.sprite.name);
        Assert.False(Get<AudioSource>("Flea").isPlaying);

        // After a restart the Vata does not replay even at 125 s. Setting variable 10 to 1 hides
        // the flea.
        Restart();
        Play();
        Run(125f);
        Assert.False(AntAnimator.GetCurrentAnimatorStateInfo(0).IsName("AntVata"));
        KickStarter.variablesManager.GetVariable(10).val = 1;
        Host.Frame();
        Assert.False(Active("Flea"));
    }

    [Fact]
    public void WalksMayTripAndJumpsFallEveryEighthTime()
    {
        Play();
        // The scared walk swaps the walk, run and idle sprite names, and StopAntWalk restores the
        // defaults.
        Host.Send("Ant", "AntScaredWalk");
        Assert.Equal(("AntScaredWalk", "AntScaredRun", "AntScared"), (Ant.walkAnimSprite, Ant.runAnimSprite, Ant.idleAnimSprite));
        Host.Send("Ant", "StopAntWalk");
        Assert.Equal(("AntWalkC", "AntRun", "AntIdle"), (Ant.walkAnimSprite, Ant.runAnimSprite, Ant.idleAnimSprite));

        // With the forced generator the 2.1 s walk trips: speed scale 0, empty walk sprite, global
        // 22 set, and the fall animation and sound playing. 2.5 s later the defaults are back, 22
        // is clear and the clumsy counter reads 1.
        typeof(UnityEngine.Random).GetField("rng", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new Always());
        Ant.MoveToPoint(new Vector3(-20, -3, 0));
        Run(2.1f);
        Assert.Equal((0f, ""), (Ant.walkSpeedScale, Ant.walkAnimSprite));
        Assert.True(GlobalVariables.GetBooleanValue(22));
        Assert.True(AntAnimator.GetCurrentAnimatorStateInfo(0).IsName("AntWalkFall"));
        Assert.True(Get<AudioSource>("AntFallSound").isPlaying);
        Run(2.5f);
        Assert.Equal((1f, "AntWalkC"), (Ant.walkSpeedScale, Ant.walkAnimSprite));
        Assert.False(GlobalVariables.GetBooleanValue(22));
        Assert.Equal(1, (int)Field(SteamAntVentor.Instance, "m_nTotalClumsyCount"));
        Ant.Halt();
        Run(0.1f);
        // The second walk, halted after 2.1 s, also ends with the default walk state and flag 22
        // clear.
        Ant.MoveToPoint(new Vector3(20, -3, 0));
        Run(2.1f);
        Ant.Halt();
        Run(2.5f);
        Assert.Equal((1f, "AntWalkC"), (Ant.walkSpeedScale, Ant.walkAnimSprite));
        Assert.False(GlobalVariables.GetBooleanValue(22));
        typeof(UnityEngine.Random).GetField("rng", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new System.Random());
        // Global 23 is set before jumping. Jumps one to seven use the AntJump clip with a 1.9 s
        // wait, and the eighth uses AntJumpFall with a longer 3.4 s wait.
        GlobalVariables.SetBooleanValue(23, true);
        Ant.Halt();
        Run(0.1f);

        for (int jump = 1; jump <= 8; jump++)
        {
            // Global 14 is set during each jump and is clear after the last one.
            Host.Send("Ant", "AntJump", "1");
            Assert.True(GlobalVariables.GetBooleanValue(14));
            Assert.Equal(jump < 8 ? "AntJump" : "AntJumpFall", Get<AudioSource>("AntJumpSound").clip.name);
            Run(jump < 8 ? 1.9f : 3.4f);
        }
        Assert.False(GlobalVariables.GetBooleanValue(14));
        Assert.Equal(3, (int)Field(SteamAntVentor.Instance, "m_nTotalClumsyCount"));
        Assert.Equal("AntIdle", Ant.idleAnimSprite);
    }

    [Fact]
    public void ClimbingIdleAnimationsAndTheSavedClickTarget()
    {
        Play();
        // Climbing with argument 2 sets walk scale 2, run scale 2.5, the climbing sprites and
        // climb footsteps, and clears global 24. Stopping restores walk 1, run 2 and the default
        // steps, and sets 24.
        Host.Send("Ant", "AntClimbUp", "2");
        Run(0.1f);
        Assert.Equal((2f, 2.5f, "AntClimbing", "AntClimbingIdle", "AntClimb"), (Ant.walkSpeedScale, Ant.runSpeedScale, Ant.walkAnimSprite, Ant.idleAnimSprite, Ant.walkSound.name));
        Assert.False(GlobalVariables.GetBooleanValue(24));
        Host.Send("Ant", "AntStopClimb");
        Run(0.1f);
        Assert.Equal((1f, 2f, "AntWalkC", "AntSteps"), (Ant.walkSpeedScale, Ant.runSpeedScale, Ant.walkAnimSprite, Ant.walkSound.name));
        Assert.True(GlobalVariables.GetBooleanValue(24));

        // Each pass waits up to 20 s, in 0.1 s steps, for one of the three idle states. It records
        // which one played, checks that the idle sprite is blanked and the matching clip plays,
        // and checks that AntIdle returns 3.5 s later. The sorted comparison requires each idle to
        // play exactly once.
        string[] idles = { "AntIdleUL_Yawn", "AntIdleUL_Stretch", "AntIdleUL_LookAround" };
        var played = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 3; i++)
        {
            for (float t = 0; t < 20 && !idles.Any(s => AntAnimator.GetCurrentAnimatorStateInfo(0).IsName(s)); t += 0.1f) Run(0.1f);
            played.Add(idles.Single(s => AntAnimator.GetCurrentAnimatorStateInfo(0).IsName(s)));
            Assert.Equal("", Ant.idleAnimSprite);
            Assert.Equal(played.Last(), Get<AudioSource>("AntIdleSound").clip.name);
            Run(3.5f);
            Assert.Equal("AntIdle", Ant.idleAnimSprite);
        }
        Assert.Equal(idles.OrderBy(t => t), played.OrderBy(t => t));
        // Pressing InteractionA during a later idle restores AntIdle and stops the idle sound.
        Run(5.1f);
        Host.Press("InteractionA");
        Assert.Equal("AntIdle", Ant.idleAnimSprite);
        Assert.False(Get<AudioSource>("AntIdleSound").isPlaying);
        Ant.Halt();
        Run(0.2f);
        Assert.StartsWith("AntIdle_", Get<SpriteRenderer>("AntSprite").sprite.name);

        // A click with the cursor at (600,360) saves a target that MoveToSavedPosition walks to
        // with a negative x direction. The target from (1400,700), with the ant turned left,
        // starts no path.
        Ant.Halt();
        KickStarter.playerInput.SetXBoxCursorPosition(new Vector2(600, 360));
        Host.Press("InteractionA");
        Ant.Halt();
        Host.Send("Ant", "MoveToSavedPosition");
        Assert.True(Ant.IsMovingAlongPath());
        Assert.True(Ant.GetMoveDirection().x < 0);
        Ant.Halt();
        Run(0.1f);
        KickStarter.playerInput.SetXBoxCursorPosition(new Vector2(1400, 700));
        Host.Press("InteractionA");
        Ant.Halt();
        Ant.SetSpriteDirection(CharDirection.Left, false);
        Host.Frame();
        Host.Send("Ant", "MoveToSavedPosition");
        Assert.False(Ant.IsMovingAlongPath());
    }
}
