/*
 * Plays the player's jump through the animator, blanking the AC sprite names so they don't
 * override it, and restores the normal walk setup after a fixed time. A static counter turns every
 * eighth jump into a longer fall with its own clip, which also adds to the clumsiness count on
 * SteamAntVentor. Global booleans 14 and 24 are flipped for the length of the jump. Update also
 * records where the player last clicked or pressed interact, clearing any hotspot target, and
 * MoveToSavedPosition walks there.
 */
using AC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerJumpAnimation : MonoBehaviour
{
    [SerializeField]
    private Animator antAnimator;
    [Header("Animations Audio")]
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private List<AudioClip> audioClips;
    private float cachedWalkSpeed;
    private float animationDuration;
    private Coroutine hotspotCoroutine;
    /// <summary>
    /// Public and static, so every instance shares one target; Update clears it on each click or
    /// interact press.
    /// </summary>
    public static Hotspot targetHotspot;
    /// <summary>
    /// Counts down the jumps left before the next fall; because it is static, the count is shared
    /// by all instances.
    /// </summary>
    private static int jumpWithFallAfter = 8;
    private Vector3 targetPosition = Vector3.zero;
    private void Awake()
    {
        cachedWalkSpeed = KickStarter.player.walkSpeedScale;
        GlobalVariables.SetBooleanValue(14, false, true);
    }
    private void AntJump(int speed)
    {
        print("Jump");
        StopAllCoroutines();
        KickStarter.player.walkSpeedScale = cachedWalkSpeed;
        KickStarter.player.walkSpeedScale = speed;
        StartCoroutine(Jump());
    }
    IEnumerator Jump()
    {
        GlobalVariables.SetBooleanValue(14, true, true);
        GlobalVariables.SetBooleanValue(24, false, true);
        antAnimator.SetTrigger(GetTriggerName());
        audioSource.Play();
        KickStarter.player.idleAnimSprite = string.Empty;
        KickStarter.player.walkAnimSprite = string.Empty;
        KickStarter.player.runAnimSprite = string.Empty;
        // animationDuration is set inside GetTriggerName, which runs a few lines above, so the
        // wait always matches the chosen animation.
        yield return new WaitForSeconds(animationDuration);

        GlobalVariables.SetBooleanValue(14, false, true);
        GlobalVariables.SetBooleanValue(24, true, true);
        SetDefaultValues();
    }
    private string GetTriggerName()
    {
        // Pre-decrement: starting from 8, the first seven jumps take the normal branch, and the
        // eighth reaches 0, plays the fall and resets the count to 8. The fall uses audioClips[1],
        // so the list needs at least two clips.
        if(--jumpWithFallAfter <= 0)
        {
            jumpWithFallAfter = 8;
            animationDuration = 3.35f;
            audioSource.clip = audioClips[1];
            if(SteamAntVentor.Instance != null)
            {
                SteamAntVentor.Instance.AddClumsy(1);
            }
            return "AntJumpFall_DL";
        }
        else
        {
            audioSource.clip = audioClips[0];
            animationDuration = 1.85f;
            return "AntJump_DL";
        }
    }
    private void SetDefaultValues()
    {
        KickStarter.player.walkSpeedScale = cachedWalkSpeed;
        KickStarter.player.runAnimSprite = "AntRun";
        KickStarter.player.idleAnimSprite = "AntIdle";
        KickStarter.player.walkAnimSprite = "AntWalkC";
        KickStarter.player.SetSpriteDirection(CharDirection.Left, false);
    }

    void Update()
    {
        if (KickStarter.settingsManager.inputMethod == InputMethod.MouseAndKeyboard)
        {
            if (Input.GetMouseButtonDown(0))
            {
                StopHotspotCoroutine();
                targetHotspot = null;
                targetPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        }
        else if(KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController)
        {
            if (Input.GetButtonDown("InteractionA"))
            {
                print(KickStarter.playerInput.GetMousePosition());
                StopHotspotCoroutine();
                targetHotspot = null;
                targetPosition = Camera.main.ScreenToWorldPoint(KickStarter.playerInput.GetMousePosition());
            }
        }
    }

    private void MoveToSavedPosition()
    {
        // Returns without moving when the target lies behind the facing. With a negative x scale
        // the player only moves to a point on its right or level with it; with a positive scale,
        // or zero since Mathf.Sign(0) is 1, it only moves left.
        if(Mathf.Sign(KickStarter.player.spriteChild.localScale.x) == -1)
        {
            if(KickStarter.player.transform.position.x > targetPosition.x)
            {
                return;
            }
        }
        if (Mathf.Sign(KickStarter.player.spriteChild.localScale.x) == 1)
        {
            if (KickStarter.player.transform.position.x < targetPosition.x)
            {
                return;
            }
        }
        // Uses the hotspot's walk-to marker when both the hotspot and the marker exist; otherwise
        // it uses the saved click point.
        KickStarter.player.MoveToPoint(targetHotspot != null && targetHotspot.walkToMarker != null ? targetHotspot.walkToMarker.transform.position : targetPosition, false, true);
        if (targetHotspot != null)
        {
            hotspotCoroutine = StartCoroutine(InteractHotspotCoroutine());
        }
    }
    IEnumerator InteractHotspotCoroutine()
    {
        // Polls every frame until the path ends, then runs the hotspot's use interaction.
        while(KickStarter.player.IsMovingAlongPath())
        {
            yield return null;
        }
        targetHotspot.RunUseInteraction(-1);
    }
    private void StopHotspotCoroutine()
    {
        if (hotspotCoroutine != null)
        {
            StopCoroutine(hotspotCoroutine);
        }
    }
}
