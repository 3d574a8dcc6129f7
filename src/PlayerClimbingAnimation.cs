/*
 * Switches the player between climbing and normal walking by swapping sprite names, speed scales
 * and the walk sound on the shared AC player. Awake caches the starting speeds and sound so that
 * stopping a climb can restore them. Starting and stopping both cancel any running coroutine
 * first, so the two never interleave. IsClimbing lets other scripts read the state from the walk
 * sprite name alone.
 */
using System.Collections;
using UnityEngine;

public class PlayerClimbingAnimation : MonoBehaviour
{
    [SerializeField]
    private float antClimbFastSpeed = 0.5f;
    [SerializeField]
    private AudioClip antClimbSound;
    private float cachedWalkSpeed;
    private float cachedRunSpeed;
    private AudioClip cachedWalkSound;

    private void Awake()
    {
        cachedWalkSpeed = AC.KickStarter.player.walkSpeedScale;
        cachedRunSpeed = AC.KickStarter.player.runSpeedScale;
        cachedWalkSound = AC.KickStarter.player.walkSound;
    }
    private void AntClimbUp(int speed)
    {
        AntStartClimb(speed);
    }
    private void AntClimbDown(int speed)
    {
        AntStartClimb(speed);
    }
    private void AntStartClimb(int speed)
    {
        StopAllCoroutines();
        AC.KickStarter.player.walkSpeedScale = cachedWalkSpeed;
        AC.KickStarter.player.walkSpeedScale = cachedRunSpeed;
        // The int speed becomes the walk scale, and the run scale is that plus antClimbFastSpeed;
        // for example, speed 2 gives walk 2 and run 2.5.
        AC.KickStarter.player.walkSpeedScale = speed;
        AC.KickStarter.player.runSpeedScale = speed + antClimbFastSpeed;
        StartCoroutine(Climb());
    }
    IEnumerator Climb()
    {
        // Resets to the defaults first and then overrides them, so global boolean 24 ends up false
        // while climbing, even though SetDefaultValues sets it true.
        SetDefaultValues();
        AC.KickStarter.player.SetSpriteDirection(AC.CharDirection.Left, true);
        AC.KickStarter.player.runAnimSprite = "AntClimbing";
        AC.KickStarter.player.walkAnimSprite = "AntClimbing";
        AC.KickStarter.player.idleAnimSprite = "AntClimbingIdle";
        AC.GlobalVariables.SetBooleanValue(24, false, true);
        if (antClimbSound != null)
        {
            AC.KickStarter.player.walkSound = antClimbSound;
        }
        yield return null;
    }

    private void AntStopClimb()
    {
        StopAllCoroutines();
        StartCoroutine(StopClimb());
    }
    IEnumerator StopClimb()
    {
        AC.KickStarter.player.walkSpeedScale = cachedWalkSpeed;
        AC.KickStarter.player.runSpeedScale = cachedRunSpeed;
        SetDefaultValues();
        yield return null;
    }
    /// <summary>
    /// Shared by both paths; setting global boolean 24 true here is what marks the player as no
    /// longer climbing.
    /// </summary>
    private void SetDefaultValues()
    {
        AC.KickStarter.player.runAnimSprite = "AntRun";
        AC.KickStarter.player.idleAnimSprite = "AntIdle";
        AC.KickStarter.player.walkAnimSprite = "AntWalkC";
        AC.KickStarter.player.walkSound = cachedWalkSound;
        AC.KickStarter.player.SetSpriteDirection(AC.CharDirection.Left, false);
        AC.GlobalVariables.SetBooleanValue(24, true, true);
    }

    public static bool IsClimbing()
    {
        // True only while the walk sprite is exactly "AntClimbing"; any other name, including the
        // empty one used during a jump, counts as not climbing.
        return AC.KickStarter.player.walkAnimSprite == "AntClimbing";
    }
}
