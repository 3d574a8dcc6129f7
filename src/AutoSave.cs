/*
 * Wraps Adventure Creator save, load and new-game calls around a single fixed save slot, _saveID
 * 1. It also provides coroutines for delayed or repeated saves. A static instance points at the
 * most recent component to run Awake.
 */
using UnityEngine;
using AC;
using System.IO;
using System.Collections;

public class AutoSave : MonoBehaviour
{
    public static AutoSave instance;
    private void Awake()
    {
        instance = this;

    }
    /// <summary>
    /// This is a coroutine, so the caller must start it with StartCoroutine. Calling it directly
    /// does nothing.
    /// </summary>
    public IEnumerator SaveAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        SaveGame();
    }
    /// <summary>
    /// The menu is looked up once. After 2 s, the loop saves whenever that menu is off, then waits
    /// delay seconds. Otherwise it checks again next frame. If no menu named "InventoryUp" exists,
    /// it never saves.
    /// </summary>
    IEnumerator StartAutoSaveWithDelay(float delay)
    {
        Menu inventory = PlayerMenus.GetMenuWithName("InventoryUp");
        yield return new WaitForSeconds(2f);
        while (true)
        {
            if (inventory != null && inventory.IsOff())
            {
                SaveGame();
                yield return new WaitForSeconds(delay);
            }
            yield return null;
        }
    }
    private static int _saveID = 1;

    public static void StartNewGame()
    {
        Debug.Log("StartNewGame");
        IntroVideoPlayerController.IntroWasShowed = false;
        // Music and SFX are muted before switching to the IntroVideo scene.
        AC.KickStarter.options.SetVolume(SoundType.Music, 0.0f);
        AC.KickStarter.options.SetVolume(SoundType.SFX, 0.0f);
        AC.KickStarter.sceneChanger.ChangeScene(new SceneInfo("IntroVideo", 2), false, true);
        MainMenuController.shouldStartNewGame = false;
    }

    public static void LoadGame()
    {
        Debug.Log("LoadGame");
        SaveSystem.LoadGame(_saveID);
    }

    public static void SaveGame()
    {
        Debug.Log("SaveGame");
        SaveSystem.SaveGame(_saveID, true, string.Empty);
    }

    public static bool HasSavedGame()
    {
        Debug.Log("HasSavedGame");
        // Checks for a file at a fixed path. For slot 1 this is persistentDataPath +
        // "/AntVentor_1_0.save".
        string filename = Application.persistentDataPath + "/AntVentor" + "_" + _saveID + "_" + "0" + ".save";
        if (File.Exists(filename))
            return true;
        return false;
    }
}
