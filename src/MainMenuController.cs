/*
 * Plays a logo sequence on the main menu, then fades the menu out. With no autosave it opens the
 * pause panel; otherwise it fades in a loading screen and either loads the save or starts a new
 * game. Stored music and SFX volumes are applied in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using AC;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    [SerializeField]
    private Canvas mainCanvas;
    [SerializeField]
    private Canvas loadingCanvas;
    [SerializeField]
    private Animator antrilogyLogo;
    [SerializeField]
    private Animator antventorLogo;
    [SerializeField]
    private Animator rallavikLogo;
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private Sprite defaultCursor;

    private void Awake()
    {
        foreach (Graphic graphic in loadingCanvas.GetComponentsInChildren<Graphic>())
        {
            // A near-zero duration makes the loading graphics transparent at once, so they can
            // fade in later.
            graphic.CrossFadeAlpha(0f, 0.0001f, true);
        }
        KickStarter.options.SetVolume(SoundType.Music, PausePanel.MusicVolume);
        KickStarter.options.SetVolume(SoundType.SFX, PausePanel.SFXVolume);
    }

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        audioSource.Play();
        yield return new WaitForSeconds(0.2f);
        rallavikLogo.SetTrigger("ShowRallaVikLogo");
        // Counting from load, the first logo starts at 0.7 s, the second at about 4.87 s and the
        // third at about 8.19 s; the menu fades from about 10.19 s and the save check runs at
        // about 11.19 s.
        yield return new WaitForSeconds(4.167f);
        antventorLogo.gameObject.SetActive(true);
        rallavikLogo.gameObject.SetActive(false);
        // audioClips needs at least two entries; the first sound played is whatever clip the
        // source already held.
        audioSource.clip = audioClips[1];
        antventorLogo.SetTrigger("ShowAntVentorLogo");
        audioSource.Play();
        yield return new WaitForSeconds(3.321f);
        antrilogyLogo.gameObject.SetActive(true);
        antrilogyLogo.SetTrigger("FadeAntrilogyLogo");
        yield return new WaitForSeconds(2f);
        foreach (Graphic graphic in mainCanvas.GetComponentsInChildren<Graphic>())
        {
            graphic.CrossFadeAlpha(0f, 1f, false);
        }
        yield return new WaitForSeconds(1f);
        if (!AutoSave.HasSavedGame())
        {
            PausePanel.instance.StartCoroutine(PausePanel.instance.SetPausePanelState(true, false, false));
        }
        else
        {
            loadingCanvas.gameObject.SetActive(true);
            foreach (Graphic graphic in loadingCanvas.GetComponentsInChildren<Graphic>())
            {
                graphic.CrossFadeAlpha(1f, 1f, false);
            }
            yield return new WaitForSeconds(1f);
            // Loads only when no new game was requested, a save still exists and the intro has
            // been shown; otherwise a new game starts.
            if (!shouldStartNewGame && AutoSave.HasSavedGame() && IntroVideoPlayerController.IntroWasShowed)
            {
                PlayerCursor.customCursor.texture = null;
                PlayerCursor.customCursor.size = int.MaxValue;
                AutoSave.LoadGame();
                Debug.Log("Load Game");
            }
            else
            {
                AutoSave.StartNewGame();
            }
        }
    }

    [SerializeField]
    private List<AudioClip> audioClips;

    /// <summary>
    /// Static and public so other code can request a new game; nothing in this class resets it.
    /// </summary>
    public static bool shouldStartNewGame;
}
