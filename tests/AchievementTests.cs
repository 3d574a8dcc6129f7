/*
 * Drives the Steam and Play Games achievement code through the shared World host. Each test first
 * runs briefly so Steam stats are received, then bumps counters, steps frames and checks unlocks
 * by counting overlay lines in the host log or by reading stored stats and private fields back.
 * The Play Games half checks that the local user is authenticated and that unlocks and increments
 * are recorded as progress and in the log.
 */
using System.Linq;
using GooglePlayGames;
using Steamworks;
using UnityEngine;
using Xunit;

public class AchievementTests : World
{
    private static SteamAntVentor Steam => SteamAntVentor.Instance;
    /// <summary>
    /// Counts exact matching log lines rather than checking whether one exists, so a repeated
    /// unlock of the same achievement would show up as 2.
    /// </summary>
    private static int Unlocks(string name) => Host.Log.Count(l => l == "[Steam overlay] Achievement unlocked: " + name);

    /// <summary>
    /// Every counter change is followed by two frames, and the assertions rely on that being enough
    /// for stats to be stored and unlocks to reach the log.
    /// </summary>
    private static void Frames()
    {
        Host.Frame();
        Host.Frame();
    }

    [Fact]
    public void CountersUnlockOnceAtTheirThresholdAndPlayGamesRecordsProgress()
    {
        Run(0.2f);
        Assert.True(Logged("Received stats and achievements from Steam"));
        // Nine clumsy events stay below the threshold. Two more bring the stored total to 11,
        // which unlocks once while the stat keeps counting past it.
        Steam.AddClumsy(9);
        Frames();
        Assert.Equal(0, Unlocks("clumsy"));
        Steam.AddClumsy(1);
        Steam.AddClumsy(1);
        Frames();
        Assert.Equal(1, Unlocks("clumsy"));
        Assert.True(Logged("Achievement 'clumsy' unlocked!"));
        SteamUserStats.GetStat("TotalClumsyCount", out int stored);
        Assert.Equal(11, stored);
        // A twelfth event after the unlock must not log the overlay line a second time.
        Steam.AddClumsy(1);
        Frames();
        Assert.Equal(1, Unlocks("clumsy"));

        // Unlocking smart sets its progress to 100, and the unlock and the 2-step sluggish
        // increment are logged together on one line.
        Assert.True(PlayGamesPlatform.Instance.localUser is PlayGamesLocalUser { authenticated: true });
        PlayGamesScript.UnlockAchievement(GPGSIds.achievement_smart);
        PlayGamesScript.IncrementAchievement(GPGSIds.achievement_sluggish, 2);
        PlayGamesScript.ShowAchievementsUI();
        Assert.Equal(100, PlayGamesPlatform.Instance.progress[GPGSIds.achievement_smart]);
        Assert.True(Logged("ACHIEVEMENT_ID_SMART unlocked, ACHIEVEMENT_ID_SLUGGISH 2%"));
    }

    [Fact]
    public void ThresholdsFlagsPlaytimeValidationAndReset()
    {
        Run(0.2f);
        Steam.AddBully(4);
        Steam.AddCoward(2);
        Steam.AddDelegator(4);
        Steam.AddStinky(4);
        // Each counter is left one short: bully, delegator and stinky at 4 of 5 and coward at 2 of
        // 3. Sluggish gets no further increment and is expected to unlock from the 60 seconds of
        // running below.
        Steam.AddSluggish(149);
        Frames();
        Assert.Equal(0, Host.Log.Count(l => l.StartsWith("[Steam overlay]")));
        Steam.AddBully(1);
        Steam.AddCoward(1);
        Steam.AddDelegator(1);
        Steam.AddStinky(1);
        Steam.UnlockDJ(true);
        Run(60.1f);
        // Each of the six must unlock exactly once, and sneaky must stay locked.
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, new[] { "bully", "coward", "delegator", "stinky", "DJ", "sluggish" }.Select(Unlocks));
        Assert.Equal(0, Unlocks("sneaky"));

        // A -10 step would take bully from 5 to -5. The store reports a validation failure, and
        // the field still reads 5.
        Steam.AddBully(-10);
        Frames();
        Assert.True(Logged("StoreStats - some failed to validate"));
        Assert.Equal(5, (int)Field(Steam, "m_nTotalBullyCount"));

        // Shift+R does not clear the counters. Only ResetAllStats followed by frames zeroes the
        // field and relocks the achievement.
        Host.Hold("LeftShift");
        Host.Press("R");
        Assert.Equal(5, (int)Field(Steam, "m_nTotalBullyCount"));
        Steam.ResetAllStats();
        Frames();
        Assert.Equal(0, (int)Field(Steam, "m_nTotalBullyCount"));
        SteamUserStats.GetAchievement("bully", out bool achieved);
        Assert.False(achieved);
    }
}
