// Stand-in for the Steamworks wrapper and the Steam client: stats and achievements are kept for the run,
// results reach the game through callbacks that SteamAPI.RunCallbacks delivers, and an unlock is printed
// as the overlay would show it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Steamworks
{
    public enum EResult { k_EResultOK = 1, k_EResultFail = 2, k_EResultInvalidParam = 8 }

    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserStatsStored_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
        public string m_rgchAchievementName;
        public uint m_nCurProgress;
        public uint m_nMaxProgress;
    }

    public struct CGameID
    {
        private readonly ulong id;
        public CGameID(uint appId) { id = appId; }
        public static explicit operator ulong(CGameID gameId) => gameId.id;
    }

    public class Callback<T>
    {
        internal static readonly List<Action<T>> handlers = new List<Action<T>>();

        public static Callback<T> Create(Action<T> func)
        {
            handlers.Add(func);
            return new Callback<T>();
        }
    }

    public static class SteamAPI
    {
        internal const uint AppId = 480;
        private static readonly List<Action> queued = new List<Action>();

        public static bool Init()
        {
            SteamUserStats.Clear();
            queued.Clear();
            Callback<UserStatsReceived_t>.handlers.Clear();
            Callback<UserStatsStored_t>.handlers.Clear();
            Callback<UserAchievementStored_t>.handlers.Clear();
            // Always reports success here, unlike Steamworks, whose Init fails when the Steam
            // client is not running.
            return true;
        }

        internal static void Post<T>(T result) => queued.Add(() => Callback<T>.handlers.ToList().ForEach(h => h(result)));

        public static void RunCallbacks()
        {
            List<Action> due = queued.ToList();
            queued.Clear();
            due.ForEach(a => a());
        }
    }

    public static class SteamUtils
    {
        public static uint GetAppID() => SteamAPI.AppId;
    }

    public static class SteamFriends
    {
        public static string GetPersonaName() => Environment.UserName;
    }

    public static class SteamUserStats
    {
        private static readonly Dictionary<string, int> stats = new Dictionary<string, int>(), storedStats = new Dictionary<string, int>();
        private static readonly HashSet<string> achieved = new HashSet<string>(), storedAchievements = new HashSet<string>();

        internal static void Clear()
        {
            stats.Clear();
            storedStats.Clear();
            achieved.Clear();
            storedAchievements.Clear();
        }

        public static bool RequestCurrentStats()
        {
            SteamAPI.Post(new UserStatsReceived_t { m_nGameID = SteamAPI.AppId, m_eResult = EResult.k_EResultOK });
            return true;
        }

        /// <summary>
        /// An unknown stat gives 0 and true here, unlike Steamworks, which returns false for it.
        /// </summary>
        public static bool GetStat(string name, out int data) => stats.TryGetValue(name, out data) || true;

        public static bool SetStat(string name, int data)
        {
            stats[name] = data;
            return true;
        }

        public static bool GetAchievement(string name, out bool achieved) => (achieved = SteamUserStats.achieved.Contains(name)) || true;

        /// <summary>
        /// Any name is accepted here, unlike Steamworks, which returns false for an achievement the
        /// app does not define.
        /// </summary>
        public static bool SetAchievement(string name) => achieved.Add(name) || true;

        /// <summary>
        /// Gives the API name for "name" and empty text for any other key, unlike Steamworks, which
        /// reads the attributes set up for the app.
        /// </summary>
        public static string GetAchievementDisplayAttribute(string name, string key) => key == "name" ? name : "";

        // Sends the stats and new unlocks; a negative stat fails validation and is reverted to its
        // last stored value.
        public static bool StoreStats()
        {
            List<string> invalid = stats.Where(s => s.Value < 0).Select(s => s.Key).ToList();
            foreach (string name in invalid) stats[name] = storedStats.TryGetValue(name, out int last) ? last : 0;
            foreach (var stat in stats) storedStats[stat.Key] = stat.Value;
            foreach (string name in achieved.Except(storedAchievements).ToList())
            {
                storedAchievements.Add(name);
                Debug.Log("[Steam overlay] Achievement unlocked: " + name);
                SteamAPI.Post(new UserAchievementStored_t { m_nGameID = SteamAPI.AppId, m_rgchAchievementName = name });
            }
            SteamAPI.Post(new UserStatsStored_t { m_nGameID = SteamAPI.AppId, m_eResult = invalid.Count > 0 ? EResult.k_EResultInvalidParam : EResult.k_EResultOK });
            return true;
        }

        public static bool ResetAllStats(bool achievementsToo)
        {
            stats.Clear();
            storedStats.Clear();
            if (achievementsToo)
            {
                achieved.Clear();
                storedAchievements.Clear();
            }
            return true;
        }
    }
}
