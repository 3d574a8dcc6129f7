/*
 * Shows the ant's hint bubble on request, enforces a cooldown between new hints, and remembers
 * which hints are spent. Every hint starts out available. A hint passed to RemoveHint or
 * RemoveKuchkaHint is queued in the static hintsToRemove list and dropped from availableHints
 * right away. The queued removals are written to PlayerPrefs only when a pause event fires or a
 * delayed save succeeds. The cooldown end time and the show-next flag also live in PlayerPrefs, so
 * they persist across scenes and sessions. While a bubble is on screen, canShowHint is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AntHintsManager : MonoBehaviour
{
    //Ant
    [SerializeField] private Transform antTransform;
    //Hints
    [Header("Hints")]
    [SerializeField] private Transform       hintParent;
    [SerializeField] private SpriteRenderer  hintContent;
    [SerializeField] private AC.Hotspot        hintHotspot;
    /// <summary>
    /// Order matters: a hint's PlayerPrefs key is its sprite name plus its index in this list, and
    /// the first entry still available is the next hint shown.
    /// </summary>
    [SerializeField] private List<Hint>      allHints;
    [Header("Hints Animator")]
    [SerializeField] private Animator        hintAnimator;
    [SerializeField] private RuntimeAnimatorController hintAnimatorController;
    [SerializeField] private RuntimeAnimatorController hintTimeAnimatorController;
    [Header("Hint Timer")]
    [SerializeField] private Sprite          timeBackground;
    [SerializeField] private float           timeBeforeNextHint;
    [SerializeField] private SpriteText      spriteText;
    //Audio Sources
    [Header("Audio Sources")]
    [SerializeField] private AudioSource     audioSource;
    [SerializeField] private AudioClip       startAudioClip;
    [SerializeField] private AudioClip       stopAudioClip;
    //Ant Reactions
    [Header("Ant Reactions")]
    [SerializeField] private List<ScriptableObject> antReactions;
    //Additional Bubbles
    [Header("Additional Bubbles")]
    [SerializeField] private AntSpeech       antSpeech;
    [SerializeField] private AntBubble       antBubble;
    //Hints
    private static List<Hint>                availableHints;
    private static List<Hint>                hintsToRemove = new();
    public static bool                       canShowHint = true;
    /// <summary>
    /// Cleared each time a removal schedules saves, so only the first successful attempt writes the
    /// hints.
    /// </summary>
    private bool                             gameSaved;
    
    private void Awake()
    {
        // hintsToRemove may still hold Hint objects from an earlier scene instance. Each entry is
        // swapped for the element of this scene's allHints whose sprite has the same name and that
        // is not already in the list, so later Contains and IndexOf calls find this scene's
        // objects.
        for (int i = 0; i < hintsToRemove.Count; i++)
            foreach (Hint hint in allHints)
                if (!hintsToRemove.Contains(hint) && hintsToRemove[i].hintSprite.name == hint.hintSprite.name)
                {
                    hintsToRemove[i] = hint;
                    break;
                }

        InitAvailableHint();

        // On every scene change the flag is reset, because a coroutine stopped by the scene change
        // would never set it back. On the "Titles" scene, UnlockSmart runs only when no cooldown
        // timestamp has ever been stored.
        SceneManager.activeSceneChanged += (_, scene) =>
        {
            canShowHint = true;
            if (scene.name =="Titles"){
                if (HintWillBeAvailableAt.Equals(DateTime.MinValue) && SteamAntVentor.Instance != null){
                    SteamAntVentor.Instance.UnlockSmart(true);
                }
            }
        };
    }
    
    private void OnEnable()
    {
        CustomEventManager.OnPause.AddListener(OnPauseEvent);
    }

    /// <summary>
    /// Marks each pending hint as spent by writing 1 under its key, then empties the queue so the
    /// same hints are not written twice.
    /// </summary>
    private void OnPauseEvent()
    {
        foreach (Hint hint in hintsToRemove)
            PlayerPrefs.SetInt(hint.hintSprite.name + allHints.IndexOf(hint).ToString(), 1);

        hintsToRemove.Clear();
    }

    /// <summary>
    /// Rebuilds availableHints from allHints in order. A hint is skipped if it is queued for
    /// removal or its PlayerPrefs key is already non-zero.
    /// </summary>
    private void InitAvailableHint()
    {
        availableHints = new List<Hint>();

        foreach (Hint hint in allHints)
            if (!hintsToRemove.Contains(hint))
                if (PlayerPrefs.GetInt(hint.hintSprite.name + allHints.IndexOf(hint).ToString()) == 0)
                    availableHints.Add(hint);
    }
    
    /// <summary>
    /// Finds the available hint whose sprite name, minus "Hint", equals the index as two digits.
    /// For example, index 7 gives "07", which matches a sprite named "Hint07". At most one hint is
    /// queued per call.
    /// </summary>
    private void RemoveHint(int index)
    {
        foreach (Hint hint in availableHints)
            if (hint.hintSprite.name.Replace("Hint", string.Empty) == index.ToString("D2"))
                if (PlayerPrefs.GetInt(hint.hintSprite.name + allHints.IndexOf(hint).ToString()) == 0 && !hintsToRemove.Contains(hint))
                {
                    hintsToRemove.Add(hint);
                    // If the removed hint was the one next in line, the next press shows the timer
                    // instead of the following hint until the cooldown expires.
                    if (availableHints.IndexOf(hint) == 0)
                        ShouldShowNextHint = false;
                    break;
                }
        
        InitAvailableHint();

        gameSaved = false;

        // Two save attempts are made, at 5 s and 15 s. Once one succeeds, gameSaved makes the
        // later one do nothing.
        Invoke(nameof(TryToSaveGame), 5f);
        Invoke(nameof(TryToSaveGame), 15f);
    }


    private void RemoveKuchkaHint(int index)
    {
        if (index == 1)
        {
            // Index 1 maps to allHints[17], 2 to [18], and 3 to [20]. Any other index queues
            // nothing but still rebuilds the list.
            hintsToRemove.Add(allHints[17]);
        }
        if (index == 2)
        {
            hintsToRemove.Add(allHints[18]);
        }
        if (index == 3)
        {
            hintsToRemove.Add(allHints[20]);
        }

        InitAvailableHint();
    }

    
    private void TryToSaveGame()
    {
        if (!gameSaved)
        {
            bool isSaved = PausePanel.instance.TryToSaveGame();
            if (isSaved)
            {
                gameSaved = true;
                // Spent hints are written to PlayerPrefs only after the game save reports success,
                // which keeps both records in step.
                OnPauseEvent();
            }
        }
    }

    /// <summary>
    /// Deletes every hint's spent flag and the cooldown time. ShouldShowNextHint is not touched.
    /// </summary>
    public void ClearDisabledHints()
    {
        foreach (Hint hint in allHints)
            PlayerPrefs.DeleteKey(hint.hintSprite.name + allHints.IndexOf(hint).ToString());

        PlayerPrefs.DeleteKey("HintWillBeAvailableAt");
        hintsToRemove.Clear();
    }

    private void Update()
    {
        // The Hint button is polled only under keyboard or controller input. Under other input
        // methods ShowHint must be reached another way.
        if (AC.KickStarter.settingsManager.inputMethod == AC.InputMethod.KeyboardOrController)
        {
            if (Input.GetButtonUp("Hint"))
                ShowHint();
        }

        hintParent.localRotation = antTransform.localRotation;

        // While the bubble is visible it shows the time left as minutes:seconds. For example, 2
        // min 5 s left shows "2:05", and an expired cooldown shows "0:00". Only the Minutes
        // component is used, so whole hours are dropped.
        if (hintContent.gameObject.activeInHierarchy)
            spriteText.SetText(DateTime.Now.CompareTo(HintWillBeAvailableAt) <= 0 ? HintWillBeAvailableAt.Subtract(DateTime.Now).Minutes + ":" + HintWillBeAvailableAt.Subtract(DateTime.Now).Seconds.ToString("00") : "0:00");
    }
    
    private void ShowHint()
    {
        // In scene "1_LOCATION", no hint is shown while local variable 8 is 0.
        if (SceneManager.GetActiveScene().name == "1_LOCATION" && AC.KickStarter.localVariables.localVars[8].val == 0)
            return;
        
        if (!hintHotspot.IsOn() || AC.KickStarter.stateHandler.gameState == AC.GameState.Cutscene || PausePanel.instance.PanelEnabled())
            return;
        
        // Any running hint, speech or thought bubble is stopped first, so only one bubble is on
        // screen at a time.
        StopHint();
        antSpeech.StopSpeech();
        antBubble.StopThought();
        StartCoroutine(ShowHintCoroutine());
    }

    private IEnumerator ShowHintCoroutine()
    {
        bool shouldShowTime = true;
        canShowHint = false;
               
        ((AC.ActionListAsset)antReactions[UnityEngine.Random.Range(0, antReactions.Count)]).Interact();

        // A new cooldown starts only after the previous one has passed. So within one period of
        // timeBeforeNextHint minutes, pressing again cannot unlock a further hint.
        if (DateTime.Now.CompareTo(HintWillBeAvailableAt) > 0)
        {
            HintWillBeAvailableAt = DateTime.Now.AddMinutes(timeBeforeNextHint);
            ShouldShowNextHint = true;
        }

        // With every hint used, the timer shows instead.
        if (ShouldShowNextHint && availableHints.Count > 0)
        {
            yield return new WaitForSeconds(0.5f);

            // The object is disabled before the sprite and controller change, then enabled again,
            // so the Animator restarts with the new controller.
            hintContent.gameObject.SetActive(false);
            hintContent.sprite = availableHints[0].hintSprite;
            hintContent.transform.localScale = Vector3.zero;
            hintAnimator.runtimeAnimatorController = hintAnimatorController;
            hintContent.gameObject.SetActive(true);

            audioSource.clip = startAudioClip;
            audioSource.Play();

            // In total the hint bubble lasts 0.5 + 3.9 + 0.4 = 4.8 s. The stop sound starts 0.4 s
            // before the bubble is hidden.
            yield return new WaitForSeconds(3.9f);

            audioSource.clip = stopAudioClip;
            audioSource.Play();
            yield return new WaitForSeconds(0.4f);

            shouldShowTime = false;
        }

        if (shouldShowTime)
        {
            hintContent.sprite = timeBackground;
            hintContent.transform.localScale = Vector3.zero;
            hintAnimator.runtimeAnimatorController = hintTimeAnimatorController;
            hintContent.gameObject.SetActive(true);

            audioSource.clip = startAudioClip;
            audioSource.Play();

            // The timer text is made opaque only for the 2.4 s the timer bubble is shown. It goes
            // back to alpha 0 afterwards, and also in StopHint.
            spriteText.textMesh.color = Color.white;

            yield return new WaitForSeconds(2f);

            audioSource.clip = stopAudioClip;
            audioSource.Play();
            yield return new WaitForSeconds(0.4f);

            spriteText.textMesh.color = new Color(1f, 1f, 1f, 0f);
            hintContent.gameObject.SetActive(false);
        }

        hintContent.gameObject.SetActive(false);
        canShowHint = true;
        Debug.Log("Hint Showed");
    }

    public void StopHint()
    {
        // This stops every coroutine on this component, including a running ShowHintCoroutine, so
        // canShowHint is reset here.
        StopAllCoroutines();
        hintContent.gameObject.SetActive(false);
        canShowHint = true;
        spriteText.textMesh.color = new Color(1f, 1f, 1f, 0f);
    }

    private DateTime HintWillBeAvailableAt
    {
        // Stored as a string from DateTime.ToString and read back with DateTime.Parse. A missing
        // key gives DateTime.MinValue, which counts as already expired.
        get => DateTime.Parse(PlayerPrefs.GetString(nameof(HintWillBeAvailableAt), DateTime.MinValue.ToString()));
        set => PlayerPrefs.SetString(nameof(HintWillBeAvailableAt), value.ToString());
    }
    
    private bool ShouldShowNextHint
    {
        // Defaults to true when the key is missing, so the first press after a fresh start can
        // show a hint.
        get => PlayerPrefs.GetInt(nameof(ShouldShowNextHint), 1) == 1;
        set => PlayerPrefs.SetInt(nameof(ShouldShowNextHint), value ? 1 : 0);
    }
    
    /// <summary>
    /// Paired with OnEnable so a disabled manager does not respond to pause events.
    /// </summary>
    private void OnDisable()
    {
        CustomEventManager.OnPause.RemoveListener(OnPauseEvent);
    }
}
