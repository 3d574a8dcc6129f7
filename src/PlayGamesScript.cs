/*
 * Starts the Google Play Games platform when the scene starts and signs the local user in through
 * Unity's Social API. Static helpers then report achievement progress and open the achievements
 * screen, each through the platform activated here.
 */
using GooglePlayGames;
using UnityEngine;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class PlayGamesScript : MonoBehaviour
{
    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        SignIn();
    }

    void SignIn()
    {
        Social.localUser.Authenticate((bool success) => {
        });
    }

    public static void UnlockAchievement(string id)
    {
        // Reporting 100 percent progress unlocks the achievement in a single call.
        Social.ReportProgress(id, 100d, (bool success) => {
        });
    }

    public static void IncrementAchievement(string id, int stepsToIncrement)
    {
        PlayGamesPlatform.Instance.IncrementAchievement(id, stepsToIncrement, (bool success) => {
        });
    }

    public static void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }
}
