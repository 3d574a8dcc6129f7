// Stand-in for the Google Play Games plugin and its service: once activated it is Social's active
// platform; sign-in, progress and increments are kept for the run and the achievements UI prints them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in here always succeeds at once, unlike the Play Games plugin, whose sign-in
            // can fail.
            authenticated = true;
            Debug.Log("[Play Games] Signed in as " + Environment.UserName);
            callback(true);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; }
        private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        public ILocalUser localUser => user;

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        // Progress is a percentage; 100 unlocks. Nothing reaches the service before sign-in.
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated) this.progress[achievementID] = Math.Max(progress, this.progress.GetValueOrDefault(achievementID));
            callback(user.authenticated);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            // Steps add straight onto the percentage here, unlike the Play Games plugin, where
            // they count toward the achievement's own total number of steps.
            if (user.authenticated) progress[achievementID] = Math.Min(100, progress.GetValueOrDefault(achievementID) + steps);
            callback(user.authenticated);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("[Play Games] Achievements: " + string.Join(", ", progress.Select(p => p.Key + (p.Value >= 100 ? " unlocked" : " " + p.Value + "%"))));
        }
    }
}
