// Stand-in for the SteamManager component a Steam game puts in its first scene: Awake starts the
// SteamAPI stand-in, Initialized tells that it worked, Update runs the callbacks; it lasts across scenes.
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    private static SteamManager instance;
    private bool initialized;

    public static bool Initialized => instance != null && instance.initialized;

    private void Awake()
    {
        if (instance != null)
        {
            gameObject.SetActive(false);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        initialized = SteamAPI.Init();
    }

    private void Update()
    {
        if (initialized) SteamAPI.RunCallbacks();
    }
}
