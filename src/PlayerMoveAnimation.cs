/*
 * Drives the player's walking variants and a random stumble while moving, all by editing sprite
 * names and speed scales on the shared AC player. Update starts one AntFall check per path. That
 * check waits, rolls a chance, freezes the player, plays the fall animation and sound, then
 * restores the cached values. The Ant* methods write walk, run and idle sprite names, and the Stop
 * methods return to the defaults.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AC;
using UnityEngine.Events;

public class PlayerMoveAnimation : MonoBehaviour
{
    private string walkTriggerName;
    private string runTriggerName;
    private string idleName;
    [SerializeField]
    private Animator antAnimator;
    [SerializeField]
    private AudioSource antFallAS;
    [SerializeField]
    private ActionList waitUntilFinishInteraction;

    private bool isMoving = false;
    private bool isFalling = false;

    private void Awake()
    {
        // On pause the player stops walking to any hotspot and halts, and any idle sprite other
        // than AntScared is reset to AntIdle.
        CustomEventManager.OnPause.AddListener(() =>
        {
            KickStarter.playerInteraction.StopMovingToHotspot();
            KickStarter.player.Halt();
            if (KickStarter.player.idleAnimSprite != "AntScared")
                KickStarter.player.idleAnimSprite = "AntIdle";
        });
    }
    
    void Update()
    {
        // Starts one fall check per movement; stopping cancels a check still waiting, but a fall in
        // progress runs on to restore the player.
        if(KickStarter.player.IsMovingAlongPath())
        {
            if(!isMoving)
            {
                StartCoroutine(AntFall());
                isMoving = true;
            }
        }
        else
        {
            isMoving = false;
            if (!isFalling)
                StopAllCoroutines();
        }
    }
    IEnumerator AntFall()
    {
        // A running player is checked after 0.8 seconds and a walking one after 2 seconds; at that
        // point the player must still be moving along the path.
        yield return new WaitForSeconds(KickStarter.player.isRunning ? 0.8f : 2);
        // A fall needs global boolean 24 true and 23 false. Climbing and jumping both set 24
        // false, so neither of them can trigger a fall.
        if(GlobalVariables.GetBooleanValue(24) && !GlobalVariables.GetBooleanValue(23) && KickStarter.player.IsMovingAlongPath() && Utils.CanDoWithChance(1.5f))
        {
            // Skips purely vertical moves, climbing, and any state whose walk sprite has been
            // blanked, such as a jump.
            if (Mathf.Abs(KickStarter.player.GetMoveDirection().y) != 1 && KickStarter.player.walkAnimSprite != "AntClimbing" && KickStarter.player.walkAnimSprite != string.Empty)
            {
                // Caches every value it is about to zero or blank, so the same values come back
                // after the 2.5-second fall.
                float cachedWalkSpeedScale = KickStarter.player.walkSpeedScale;
                float cachedRunSpeedScale = KickStarter.player.runSpeedScale;
                string cachedWalkAnimSprite = KickStarter.player.walkAnimSprite;
                string cachedRunAnimSprite = KickStarter.player.runAnimSprite;
                bool isRunning = KickStarter.player.isRunning;
                AudioSource cachedAudioSource = KickStarter.player.soundChild.GetComponent<AudioSource>();

                KickStarter.player.walkSpeedScale = 0;
                KickStarter.player.runSpeedScale = 0;
                KickStarter.player.isRunning = false;
                KickStarter.player.walkAnimSprite = string.Empty;
                KickStarter.player.runAnimSprite = string.Empty;
                cachedAudioSource.enabled = false;
                GlobalVariables.SetBooleanValue(22, true, true);
                // Set before the wait so that Update, once the halted path ends, leaves this
                // coroutine running and it can unfreeze the player.
                isFalling = true;
                waitUntilFinishInteraction.Interact();


                antAnimator.SetTrigger("AntWalkFall");
                antFallAS.Play();
                yield return new WaitForSeconds(2.5f);
                if(SteamAntVentor.Instance != null)
                {
                    SteamAntVentor.Instance.AddClumsy(1);
                }

                KickStarter.player.walkSpeedScale = cachedWalkSpeedScale;
                KickStarter.player.runSpeedScale = cachedRunSpeedScale;
                KickStarter.player.walkAnimSprite = cachedWalkAnimSprite;
                KickStarter.player.runAnimSprite = cachedRunAnimSprite;
                KickStarter.player.isRunning = isRunning;
                cachedAudioSource.enabled = true;
                GlobalVariables.SetBooleanValue(22, false, true);
                isFalling = false;
            }
        }
    }
    private void AntRunScared()
    {
        runTriggerName = "AntRunScared";
        SetupAntRun();
    }
    private void SetupAntRun()
    {
        KickStarter.player.idleAnimSprite = "AntIdle";
        KickStarter.player.SetSpriteDirection(CharDirection.Left, false);

        // Scared running uses the one trigger name for both walking and running.
        KickStarter.player.walkAnimSprite = runTriggerName;
        KickStarter.player.runAnimSprite = runTriggerName;
    }
    private void StopAntRun()
    {
        SetDefaultValues();
    }

    private void AntScaredWalk()
    {
        walkTriggerName = "AntScaredWalk";
        idleName = "AntScared";
        runTriggerName = "AntScaredRun";
        StartAntWalk();
    }
    private void AntWalkLookUp()
    {
        walkTriggerName = "AntWalkLookUp";
        idleName = "AntIdle";
        runTriggerName = "AntRun";
        StartAntWalk();
    }
    private void AntWalkLookAhead()
    {
        walkTriggerName = "AntWalkLookAhead";
        idleName = "AntIdle";
        runTriggerName = "AntRun";
        StartAntWalk();
    }
    private void AntWalkLookDown()
    {
        walkTriggerName = "AntWalkLookDown";
        idleName = "AntIdle";
        runTriggerName = "AntRun";
        StartAntWalk();
    }
    private void StartAntWalk()
    {
        SetupAntWalk();
    }
    /// <summary>
    /// Each walk variant only fills the three name fields; this copies them onto the player and
    /// resets the facing.
    /// </summary>
    private void SetupAntWalk()
    {
        KickStarter.player.runAnimSprite = runTriggerName;
        KickStarter.player.SetSpriteDirection(CharDirection.Left, false);
        KickStarter.player.walkAnimSprite = walkTriggerName;
        KickStarter.player.idleAnimSprite = idleName;
    }
    private void StopAntWalk()
    {
        SetDefaultValues();
    }
    private void SetDefaultValues()
    {
        KickStarter.player.runAnimSprite = "AntRun";
        KickStarter.player.idleAnimSprite = "AntIdle";
        KickStarter.player.walkAnimSprite = "AntWalkC";
        KickStarter.player.SetSpriteDirection(CharDirection.Left, false);
    }
}
