/*
 * Keeps per-player counters and flags, loads them from Steam user stats, unlocks Steam
 * achievements when thresholds are reached, and writes the stats back. Start registers three Steam
 * callbacks and starts a one-minute timer. Update keeps requesting current stats until that call
 * succeeds, then does nothing more until OnUserStatsReceived marks the data valid. After that it
 * checks unachieved entries every frame. The public Add and Unlock methods change only in-memory
 * values; Add calls and unlocks raise m_bStoreStats, so the next valid Update pushes every stat
 * and calls StoreStats.
 */
using UnityEngine;
using System.Collections;
using Steamworks;

public class SteamAntVentor : MonoBehaviour {            
    /// <summary>
    /// Set only when Steam is initialized in Start; callbacks carrying any other game ID are
    /// ignored.
    /// </summary>
    private CGameID        m_GameID;                             
    /// <summary>
    /// Becomes true only once RequestCurrentStats returns true, so a failed request is retried on
    /// the next frame.
    /// </summary>
    private bool        m_bRequestedStats;                    
    /// <summary>
    /// Until a successful stats callback sets this, Update neither evaluates nor stores, so Steam's
    /// saved values are not overwritten by local zeros.
    /// </summary>
    private bool        m_bStatsValid;                        
    /// <summary>
    /// Dirty flag raised by the Add methods and UnlockAchievement, and cleared only when StoreStats
    /// returns true.
    /// </summary>
    private bool        m_bStoreStats;                        

    /// <summary>
    /// Running counts mirrored to the Steam stats named "Total...Count" and compared with the
    /// thresholds in Update.
    /// </summary>
    private int m_nTotalClumsyCount;                          
    private int m_nTotalStinkyCount;                          
    private int m_nTotalCowardCount;                          
    private int m_nTotalBullyCount;                           
    private int m_nTotalDelegatorCount;                       
    /// <summary>
    /// Stored on Steam as int stats 1 or 0; on load only a stored 1 reads as true.
    /// </summary>
    private bool m_bRolypoly;                           
    private bool m_bDistractor;                           
    private bool m_bSneaky;                              
    private bool m_bExploiter;                           
    private bool m_bDJ;                                  
    private bool m_bSycophant;                           
    private bool m_bSmart;
    /// <summary>
    /// Counts minutes: UpdateTimer adds 1 every 60 seconds.
    /// </summary>
    private int m_nTimeInGame;                                

    /// <summary>
    /// Held in fields so the registered callbacks stay referenced after Start returns.
    /// </summary>
    protected Callback<UserStatsReceived_t> m_UserStatsReceived;
    protected Callback<UserStatsStored_t> m_UserStatsStored;
    protected Callback<UserAchievementStored_t> m_UserAchievementStored;

    /// <summary>
    /// Each entry's ID ToString() is the API name sent to Steam. OnUserStatsReceived fills
    /// m_bAchieved from Steam and overwrites the name and description with Steam's display
    /// attributes.
    /// </summary>
    private Achievement_t[] m_Achievements = new Achievement_t[] {
        new Achievement_t(Achievement.clumsy, "clumsy", ""),
        new Achievement_t(Achievement.stinky, "stinky", ""),
        new Achievement_t(Achievement.coward, "coward", ""),
        new Achievement_t(Achievement.bully, "bully", ""),
        new Achievement_t(Achievement.delegator, "delegator", ""),
        new Achievement_t(Achievement.rolypoly, "roly-poly", ""),
        new Achievement_t(Achievement.distractor, "distractor", ""),
        new Achievement_t(Achievement.sneaky, "sneaky thief", ""),
        new Achievement_t(Achievement.exploiter, "exploiter", ""),
        new Achievement_t(Achievement.DJ, "DJ", ""),
        new Achievement_t(Achievement.sycophant, "sycophant", ""),
        new Achievement_t(Achievement.smart, "smart pants", ""),
        new Achievement_t(Achievement.sluggish, "sluggish", ""),
    };

	/// <summary>
	/// Last instance to wake; SteamTestAchievement reaches the component through this.
	/// </summary>
	public static SteamAntVentor Instance;

	void Awake()
	{
		Instance = this;
	}

    // Use this for initialization
	void Start() {
        // Without Steam, no callbacks are registered, but the timer below still runs and minutes
        // still accumulate locally.
        if (SteamManager.Initialized) {
            Debug.Log(SteamFriends.GetPersonaName());
            m_GameID = new CGameID(SteamUtils.GetAppID());

            m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
            m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
            m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);

            m_bRequestedStats = false;
            m_bStatsValid = false;
        }

        StartCoroutine(UpdateTimer());
    }

    // Update is called once per frame
    void Update() {
        if (!SteamManager.Initialized)
            return;

        if (!m_bRequestedStats) {
            // Is Steam Loaded? if no, can't get stats, done
            if (!SteamManager.Initialized) {
                m_bRequestedStats = true;
                return;
            }

            // If yes, request our stats
            var success = SteamUserStats.RequestCurrentStats();
            // A false return leaves the flag false, so the request repeats next frame.
            m_bRequestedStats = success;
        }

        if (!m_bStatsValid)
            return;

        // Evaluate achievements
        foreach (Achievement_t achievement in m_Achievements) {
            // Skipping achieved entries means SetAchievement is called at most once per entry
            // until stats are reloaded.
            if (achievement.m_bAchieved)
                continue;

            switch (achievement.m_eAchievementID) {
                case Achievement.bully:
                    if (m_nTotalBullyCount >= 5)
                        UnlockAchievement(achievement);
                    break;

                case Achievement.clumsy:
                    if (m_nTotalClumsyCount >= 10)
                        UnlockAchievement(achievement);
                    break;
                
                case Achievement.coward:
                    if (m_nTotalCowardCount >= 3)
                        UnlockAchievement(achievement);
                    break;
                
                case Achievement.delegator:
                    if (m_nTotalDelegatorCount >= 5)
                        UnlockAchievement(achievement);
                    break;
                
                case Achievement.distractor:
                    if (m_bDistractor)
                        UnlockAchievement(achievement);
                    break;
                case Achievement.DJ:
                    if (m_bDJ)
                        UnlockAchievement(achievement);
                    break;
                case Achievement.exploiter:
                    if (m_bExploiter)
                        UnlockAchievement(achievement);
                    break;
                case Achievement.rolypoly:
                    if (m_bRolypoly)
                        UnlockAchievement(achievement);
                    break;
                case Achievement.sluggish:
                    // 2.5f * 60 = 150 minutes of timer ticks (two and a half hours); for example,
                    // m_nTimeInGame = 150 compares 150 >= 150.0f and unlocks.
                    if (m_nTimeInGame >= 2.5f * 60)
                        UnlockAchievement(achievement);
                    break;
                case Achievement.smart:
                    if (m_bSmart)
                        UnlockAchievement(achievement);
                    break;
                case Achievement.sneaky:
                    if (m_bSneaky)
                        UnlockAchievement(achievement);
                    break;
                case Achievement.stinky:
                    if (m_nTotalStinkyCount >= 5)
                        UnlockAchievement(achievement);
                    break;
                case Achievement.sycophant:
                    if (m_bSycophant)
                        UnlockAchievement(achievement);
                    break;
            }

        }

        // Every stat is written, not just the changed ones; a false StoreStats keeps the flag set,
        // so the whole write repeats next frame.
        if (m_bStoreStats) {
            SteamUserStats.SetStat("TotalClumsyCount", m_nTotalClumsyCount);
            SteamUserStats.SetStat("TotalStinkyCount", m_nTotalStinkyCount);
            SteamUserStats.SetStat("TotalCowardCount", m_nTotalCowardCount);
            SteamUserStats.SetStat("TotalBullyCount", m_nTotalBullyCount);
            SteamUserStats.SetStat("TotalDelegatorCount", m_nTotalDelegatorCount);
            SteamUserStats.SetStat("IsRolypoly", m_bRolypoly ? 1 : 0);
            SteamUserStats.SetStat("IsDistractor", m_bDistractor ? 1 : 0);
            SteamUserStats.SetStat("IsSneaky", m_bSneaky ? 1 : 0);
            SteamUserStats.SetStat("IsExploiter", m_bExploiter ? 1 : 0);
            SteamUserStats.SetStat("IsDJ", m_bDJ ? 1 : 0);
            SteamUserStats.SetStat("IsSycophant", m_bSycophant ? 1 : 0);
            SteamUserStats.SetStat("IsSmart", m_bSmart ? 1 : 0);
            SteamUserStats.SetStat("TimeInGame", m_nTimeInGame);

            m_bStoreStats = !SteamUserStats.StoreStats();
        }
    }

    //-----------------------------------------------------------------------------
    // Purpose: We have stats data from Steam. It is authoritative, so update
    //			our data with those results now.
    //-----------------------------------------------------------------------------
    private void OnUserStatsReceived(UserStatsReceived_t pCallback) {
        if (!SteamManager.Initialized)
            return;

        // we may get callbacks for other games' stats arriving, ignore them
        if ((ulong)m_GameID == pCallback.m_nGameID) {
            if (EResult.k_EResultOK == pCallback.m_eResult) {
                Debug.Log("Received stats and achievements from Steam\n");

                // Opens the gate in Update; the fields below are filled in this same call, before
                // Update can run again.
                m_bStatsValid = true;

                // load achievements
                foreach (Achievement_t ach in m_Achievements) {
                    // Writes the unlocked state straight into the entry; on failure the display
                    // texts are left unchanged.
                    bool ret = SteamUserStats.GetAchievement(ach.m_eAchievementID.ToString(), out ach.m_bAchieved);
                    if (ret) {
                        ach.m_strName = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "name");
                        ach.m_strDescription = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "desc");
                    } else {
                        Debug.LogWarning("SteamUserStats.GetAchievement failed for Achievement " + ach.m_eAchievementID + "\nIs it registered in the Steam Partner site?");
                    }
                }

                //load stats
                
                int convertHelper;

                // GetStat's return value is ignored here; any stored value other than 1, e.g. 0 or
                // 2, gives false.
                SteamUserStats.GetStat("IsRolypoly", out convertHelper);
                m_bRolypoly = convertHelper == 1;

                SteamUserStats.GetStat("IsDistractor", out convertHelper);
                m_bDistractor = convertHelper == 1;

                SteamUserStats.GetStat("IsSneaky", out convertHelper);
                m_bSneaky = convertHelper == 1;

                SteamUserStats.GetStat("IsExploiter", out convertHelper);
                m_bExploiter = convertHelper == 1;

                SteamUserStats.GetStat("IsDJ", out convertHelper);
                m_bDJ = convertHelper == 1;

                SteamUserStats.GetStat("IsSycophant", out convertHelper);
                m_bSycophant = convertHelper == 1;

                SteamUserStats.GetStat("IsSmart", out convertHelper);
                m_bSmart = convertHelper == 1;

                // Read directly into the fields, replacing any counts added locally before this
                // callback arrived.
                SteamUserStats.GetStat("TotalClumsyCount", out m_nTotalClumsyCount);
                SteamUserStats.GetStat("TotalStinkyCount", out m_nTotalStinkyCount);
                SteamUserStats.GetStat("TotalCowardCount", out m_nTotalCowardCount);
                SteamUserStats.GetStat("TotalBullyCount", out m_nTotalBullyCount);
                SteamUserStats.GetStat("TotalDelegatorCount", out m_nTotalDelegatorCount);

                SteamUserStats.GetStat("TimeInGame", out m_nTimeInGame);
            } else {
                Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
            }
        }
    }

    //-----------------------------------------------------------------------------
    // Purpose: Unlock an achievement
    //-----------------------------------------------------------------------------
    private void UnlockAchievement(Achievement_t achievement) {
        // Marked locally first so the Update loop stops checking this entry.
        achievement.m_bAchieved = true;

        // mark it down
        SteamUserStats.SetAchievement(achievement.m_eAchievementID.ToString());

        // Store stats end of frame
        m_bStoreStats = true;
    }

    //-----------------------------------------------------------------------------
    // Purpose: Our stats were stored, or some of them failed to validate
    //-----------------------------------------------------------------------------
    private void OnUserStatsStored(UserStatsStored_t pCallback) {
        // we may get callbacks for other games' stats arriving, ignore them
        if ((ulong)m_GameID == pCallback.m_nGameID) {
            // InvalidParam means Steam reverted the offending values, so local state is reloaded
            // to match.
            if (EResult.k_EResultOK == pCallback.m_eResult) {
                Debug.Log("StoreStats - success");
            } else if (EResult.k_EResultInvalidParam == pCallback.m_eResult) {
                // One or more stats we set broke a constraint. They've been reverted,
                // and we should re-iterate the values now to keep in sync.
                Debug.Log("StoreStats - some failed to validate");
                // Fake up a callback here so that we re-load the values.
                UserStatsReceived_t callback = new UserStatsReceived_t();
                callback.m_eResult = EResult.k_EResultOK;
                // The synthesized callback carries OK and this app's ID so that it passes both
                // checks in OnUserStatsReceived.
                callback.m_nGameID = (ulong)m_GameID;
                OnUserStatsReceived(callback);
            } else {
                Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
            }
        }
    }

    //-----------------------------------------------------------------------------
    // Purpose: An achievement was stored
    //-----------------------------------------------------------------------------
    private void OnAchievementStored(UserAchievementStored_t pCallback) {
        // we may get callbacks for other games' stats arriving, ignore them
        if ((ulong)m_GameID == pCallback.m_nGameID) {
            // A max progress of 0 marks a full unlock; otherwise the callback reports progress.
            if (0 == pCallback.m_nMaxProgress) {
                Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
            } else {
                Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
            }
        }
    }

    /// <summary>
    /// These setters do not raise m_bStoreStats; a true flag reaches Steam once Update unlocks the
    /// matching achievement, which does raise it. Setting false later is stored as 0, but an
    /// unlocked achievement stays unlocked.
    /// </summary>
    public void UnlockRolyPoly(bool state) {
        m_bRolypoly = state;
    }

    public void UnlockDistractor(bool state) {
        m_bDistractor = state;
    }

    public void UnlockSneaky(bool state) {
        m_bSneaky = state;
    }

    public void UnlockExploiter(bool state) {
        m_bExploiter = state;
    }

    public void UnlockDJ(bool state) {
        m_bDJ = state;
    }

    public void UnlockSycophant(bool state) {
        m_bSycophant = state;
    }

    public void UnlockSmart(bool state) {
        m_bSmart = state;
    }

    /// <summary>
    /// Clumsy
    /// </summary>
	public void AddClumsy(int count) {
        // Counts accumulate across calls and a negative count lowers the total; the store happens
        // on the next frame with valid stats.
        m_nTotalClumsyCount += count;

        m_bStoreStats = true;
    }

	/// <summary>
	/// Coward
	/// </summary>
	public void AddCoward(int count) {
        m_nTotalCowardCount += count;

        m_bStoreStats = true;
    }

	/// <summary>
	/// Stinky
	/// </summary>
    public void AddStinky(int count) {
        m_nTotalStinkyCount += count;

        m_bStoreStats = true;
    }

	/// <summary>
	/// Bully
	/// </summary>
    public void AddBully(int count) {
        m_nTotalBullyCount += count;

        m_bStoreStats = true;
    }

	/// <summary>
	/// Delegator
	/// </summary>
    public void AddDelegator(int count) {
        m_nTotalDelegatorCount += count;

        m_bStoreStats = true;
    }

	/// <summary>
	/// Sluggish - Time
	/// </summary>
    public void AddSluggish(int count) {
        // Adds minutes; called once a minute by UpdateTimer.
        m_nTimeInGame += count;

        m_bStoreStats = true;
    }

    /// <summary>
    /// Lets resets all stats
    /// </summary>
	public void ResetAllStats() {
        // Passing true also clears achievements on Steam. The new request reloads achievement
        // entries through OnUserStatsReceived, while the local fields are zeroed at once.
        SteamUserStats.ResetAllStats(true);
        SteamUserStats.RequestCurrentStats();

        m_nTotalClumsyCount = 0;
        m_nTotalStinkyCount = 0;
        m_nTotalCowardCount = 0;
        m_nTotalBullyCount = 0;
        m_nTotalDelegatorCount = 0;
        m_bRolypoly = false;
        m_bDistractor = false;
        m_bSneaky = false;
        m_bExploiter = false;
        m_bDJ = false;
        m_bSycophant = false;
        m_bSmart = false;
        m_nTimeInGame = 0;
    }

    /// <summary>
    /// Update timer
    /// </summary>
    IEnumerator UpdateTimer() {
        // WaitForSeconds uses scaled time, so a time scale of 0 pauses the count; the loop ends
        // when the coroutine's object is disabled or destroyed.
        while (true) {
            yield return new WaitForSeconds(60);
            AddSluggish(1);
        }
    }
}
