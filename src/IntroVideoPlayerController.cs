/*
 * Plays the intro video when PlayerPrefs says it has not been shown, with KickStarter turned off
 * and the cursor hidden. Space released three times skips the rest. Afterwards, whether or not the
 * video played, it turns KickStarter back on, marks the intro as shown, applies the stored music
 * and SFX volumes and loads 1_LOCATION.
 */
using System.Collections;
using System.Collections.Generic;
using AC;
using UnityEngine;

public class IntroVideoPlayerController : MonoBehaviour
{
    [SerializeField]
    private StreamVideo streamVideo;
    private bool shouldSkip = false;
    private int pressedSkipCount = 0;

    public static bool IntroWasShowed
    {
        get
        {
            // A missing key reads as 0, so a fresh install plays the intro.
            return PlayerPrefs.GetInt("IntroWasShowed") == 1;
        }
        set
        {
            PlayerPrefs.SetInt("IntroWasShowed", value ? 1 : 0);
        }
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Space))
        {
            // The first two releases are only counted, so the third release sets the skip flag.
            if (pressedSkipCount >= 2)
            {
                shouldSkip = true;
            }
            else
            {
                pressedSkipCount++;
            }
        }
    }

    private IEnumerator Start()
    {
        if (!IntroWasShowed)
        {
            Cursor.visible = false;
            streamVideo.gameObject.SetActive(true);
            while (streamVideo.isPreparing)
            {
                yield return null;
            }
            yield return new WaitForSeconds(1);
            KickStarter.TurnOffAC();
            // Ends when playback stops or a skip was requested.
            while (streamVideo.isPlaying && !shouldSkip)
            {
                yield return null;
            }
            Cursor.visible = true;
        }
        streamVideo.gameObject.SetActive(false);
        KickStarter.TurnOnAC();
        yield return null;
        IntroWasShowed = true;
        KickStarter.options.SetVolume(SoundType.Music, PausePanel.MusicVolume);
        KickStarter.options.SetVolume(SoundType.SFX, PausePanel.SFXVolume);
        KickStarter.sceneChanger.ChangeScene(new SceneInfo("1_LOCATION", 2), false, true);
    }
}
