/*
 * Plays random idle flourishes once the player has shown an AntIdle sprite for waitTime seconds,
 * picking a trigger for the current facing and playing the clip of the same name. Each facing
 * keeps its own pool: a played trigger is removed, and the pool refills once empty, so every
 * trigger plays before any repeats. The AC idle sprite is blanked while the animator runs a
 * flourish and is restored by SetMainController. A click, an interact press, a cutscene or local
 * variable 10 equal to 1 in 1_LOCATION cancels the flourish at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AC;
using UnityEngine.SceneManagement;

public class PlayerWaitAnimation : MonoBehaviour
{
    [Header("Ant Components")]
    [SerializeField]
    private SpriteRenderer antSprite;
    [SerializeField]
    private Animator antAnimator;
    [SerializeField]
    private RuntimeAnimatorController waitAnimatorController;
    [SerializeField]
    private float waitTime = 5;


    [Header("Trigger Names")]
    [SerializeField]
    private List<string> triggersNamesIdleD = new List<string>();
    [SerializeField]
    private List<string> triggersNamesIdleDL = new List<string>();
    [SerializeField]
    private List<string> triggersNamesIdleU = new List<string>();
    [SerializeField]
    private List<string> triggersNamesIdleUL = new List<string>();

    [Header("Animations Audio")]
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private List<AudioClip> audioClips;

    [Header("Private variables")]
    private string cachedAntIdle = "AntIdle";
    private float timeFromLastAction;
    private Coroutine coroutine;

    /// <summary>
    /// Working copies of the serialized lists, keyed by facing name; entries are removed here as
    /// they play, and the serialized lists stay untouched.
    /// </summary>
    private Dictionary<string, List<string>> availableAnimatorTriggers = new Dictionary<string, List<string>>();
    private Dictionary<string, AudioClip> availableAudioClips = new Dictionary<string, AudioClip>();
    private void Awake()
    {
        InitAvailableTriggers(IdleTypes.All);
        foreach (var item in audioClips)
        {
            // Clips are matched to triggers by asset name; Dictionary.Add throws if two clips
            // share a name.
            availableAudioClips.Add(item.name, item);
        }
    }
    private void InitAvailableTriggers(IdleTypes type)
    {
        switch (type)
        {
            case IdleTypes.All:
                availableAnimatorTriggers.Clear();
                availableAnimatorTriggers.Add("IdleD", new List<string>(triggersNamesIdleD));
                availableAnimatorTriggers.Add("IdleDL", new List<string>(triggersNamesIdleDL));
                availableAnimatorTriggers.Add("IdleU", new List<string>(triggersNamesIdleU));
                availableAnimatorTriggers.Add("IdleUL", new List<string>(triggersNamesIdleUL));
                break;
            case IdleTypes.IdleD:
                availableAnimatorTriggers["IdleD"] = new List<string>(triggersNamesIdleD);
                break;
            case IdleTypes.IdleDL:
                availableAnimatorTriggers["IdleDL"] = new List<string>(triggersNamesIdleDL);
                break;
            case IdleTypes.IdleU:
                availableAnimatorTriggers["IdleU"] = new List<string>(triggersNamesIdleU);
                break;
            case IdleTypes.IdleUL:
                availableAnimatorTriggers["IdleUL"] = new List<string>(triggersNamesIdleUL);
                break;
        }
    }
    void Update()
    {
        // Checked every frame, so while any of these conditions holds, the idle timer is held at
        // zero.
        if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("InteractionA") || KickStarter.stateHandler.gameState == GameState.Cutscene || (SceneManager.GetActiveScene().name == "1_LOCATION" && KickStarter.localVariables.localVars[10].val == 1 ))
        {
            StopAllCoroutines();
            audioSource.Stop();
            SetMainController();
        }
        else
        {
            if(antSprite.sprite.name.Contains("AntIdle"))
            {
                // Time accumulates only on frames showing an AntIdle sprite; with waitTime 5, an
                // attempt starts after 5 seconds of such frames.
                if ((timeFromLastAction += Time.deltaTime) > waitTime)
                {
                    timeFromLastAction = 0;
                    StopAllCoroutines();
                    coroutine = StartCoroutine(TryToShowAnimation());
                }
            }
        }
    }

    IEnumerator TryToShowAnimation()
    {
        IdleTypes currentIdleType = GetCurrentIdleType();
        List<string> animatorTriggers = availableAnimatorTriggers[currentIdleType.ToString()];
        if (animatorTriggers.Count > 0)
        {
            // Setting the timer to -10 means another attempt needs waitTime plus 10 seconds, for
            // example 15 seconds, unless SetMainController resets it first.
            timeFromLastAction = -10f;
            int animationNumber = Random.Range(0, animatorTriggers.Count);
            if (availableAudioClips.ContainsKey(animatorTriggers[animationNumber]))
            {
                audioSource.clip = availableAudioClips[animatorTriggers[animationNumber]];
                audioSource.Play();
            }

            yield return new WaitForSeconds(0.1f);
            // Caches the current idle sprite before blanking it, so it stops overriding the
            // animator and SetMainController can restore it.
            cachedAntIdle = KickStarter.player.idleAnimSprite;
            KickStarter.player.idleAnimSprite = string.Empty;
            antAnimator.SetTrigger(animatorTriggers[animationNumber]);

            yield return new WaitForSeconds(0.4f);
            // Waits at least 0.4 seconds, then until layer 0 is in a state named Empty, which ends
            // the flourish.
            while(!antAnimator.GetCurrentAnimatorStateInfo(0).IsName("Empty"))
            {
                yield return null;
            }
            SetMainController();
            animatorTriggers.RemoveAt(animationNumber);
            // Refills only this facing's pool, for example IdleU, and leaves the other pools as
            // they are.
            if(animatorTriggers.Count <= 0)
            {
                InitAvailableTriggers(currentIdleType);
            }
        }
    }
    void SetMainController()
    {
        timeFromLastAction = 0;
        // Restores the sprite only when a flourish was started. Because coroutine is then set to
        // null, the repeated cancels Update makes every frame leave the idle sprite alone.
        if(coroutine != null)
        {
            KickStarter.player.idleAnimSprite = cachedAntIdle;
        }
        coroutine = null;
    }
    IdleTypes GetCurrentIdleType()
    {
        // Tests the facings in the order D, DL, U and falls back to UL for any other sprite name.
        return antSprite.sprite.name.Contains("Idle_D_") ? IdleTypes.IdleD : antSprite.sprite.name.Contains("Idle_DL_") ? IdleTypes.IdleDL : antSprite.sprite.name.Contains("Idle_U_") ? IdleTypes.IdleU : IdleTypes.IdleUL;
    }
}
