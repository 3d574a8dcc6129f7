/*
 * Plays a sound clip for each ant reaction, with one method per reaction. Update sets canPlaySound
 * each frame from whether the ant's current sprite name contains "Idle". A reaction method can
 * override a false flag unless it is the same reaction as the previous call. The result is that a
 * reaction repeated while the ant is not idle stays silent, while a different reaction still
 * plays. Moving the player along a path cuts off any clip.
 */
using System.Collections.Generic;
using UnityEngine;

public class AntReactions : MonoBehaviour
{
    //Audio Sources
    [SerializeField] private AudioSource        audioSource;
    /// <summary>
    /// Indexed 0 to 8 by the reaction methods, so it needs at least nine clips for all of them to
    /// work.
    /// </summary>
    [SerializeField] private List<AudioClip>    audioClips;
    [SerializeField] private SpriteRenderer antSpriteRenderer;

    private bool canPlaySound;
    /// <summary>
    /// The name of the previous reaction method called. It is compared so a repeat of the same
    /// reaction can be muted.
    /// </summary>
    private string lastAnimationName;

    private void PlayAudioAntClapping()
    {
        // For example, with the sprite not idle and the last call a different reaction, the flag
        // turns true and the clip plays. If this same method is called again before the sprite
        // returns to idle, the flag stays false and the clip is only assigned.
        if (!canPlaySound && lastAnimationName != "PlayAudioAntClapping")
            canPlaySound = true;
        
        lastAnimationName = "PlayAudioAntClapping";
        // The clip is assigned even when it will not play, replacing whatever was set before.
        audioSource.clip = audioClips[0];
        
        if (canPlaySound)
            audioSource.Play();
    }
    
    private void PlayAudioAntCoocoo()
    {
        if (!canPlaySound && lastAnimationName != "PlayAudioAntCoocoo")
            canPlaySound = true;

        lastAnimationName = "PlayAudioAntCoocoo";
        audioSource.clip = audioClips[1];
        
        if (canPlaySound)
            audioSource.Play();
    }
    
    private void PlayAudioAntEyeBrow()
    {
        if (!canPlaySound && lastAnimationName != "PlayAudioAntEyeBrow")
            canPlaySound = true;

        lastAnimationName = "PlayAudioAntEyeBrow";
        audioSource.clip = audioClips[2];
        
        if (canPlaySound)
            audioSource.Play();
    }
    
    private void PlayAudioAntEye()
    {
        if (!canPlaySound && lastAnimationName != "PlayAudioAntEye")
            canPlaySound = true;

        lastAnimationName = "PlayAudioAntEye";
        audioSource.clip = audioClips[3];
        
        if (canPlaySound)
            audioSource.Play();
    }
    
    private void PlayAudioAntFace()
    {
        if (!canPlaySound && lastAnimationName != "PlayAudioAntFace")
            canPlaySound = true;

        lastAnimationName = "PlayAudioAntFace";
        audioSource.clip = audioClips[4];
        
        if (canPlaySound)
            audioSource.Play();
    }
    
    private void PlayAudioAntRolledEyes()
    {
        if (!canPlaySound && lastAnimationName != "PlayAudioAntRolledEyes")
            canPlaySound = true;

        lastAnimationName = "PlayAudioAntRolledEyes";
        audioSource.clip = audioClips[5];
        
        if (canPlaySound)
            audioSource.Play();
    }

    private void PlayAudioAntThink()
    {
        if (!canPlaySound && lastAnimationName != "PlayAudioAntThink")
            canPlaySound = true;

        lastAnimationName = "PlayAudioAntThink";
        audioSource.clip = audioClips[6];
        
        if (canPlaySound)
            audioSource.Play();
    }

    private void PlayAudioAntFacepalm()
    {        
        if (!canPlaySound && lastAnimationName != "PlayAudioAntFacepalm")
            canPlaySound = true;

        lastAnimationName = "PlayAudioAntFacepalm";
        audioSource.clip = audioClips[7];
        
        if (canPlaySound)
            audioSource.Play();
    }

    private void PlayAudioAntSuka()
    {
        if (!canPlaySound && lastAnimationName != "PlayAudioAntSuka")
            canPlaySound = true;

        lastAnimationName = "PlayAudioAntSuka";
        audioSource.clip = audioClips[8];
        
        if (canPlaySound)
            audioSource.Play();
    }

    private void Update()
    {
        // This recomputes the flag every frame, overriding any true set by a reaction method
        // during the previous frame.
        canPlaySound = antSpriteRenderer.sprite.name.Contains("Idle");

        // Any reaction sound is stopped while the player walks a path.
        if (AC.KickStarter.player.IsMovingAlongPath())
            audioSource.Stop();
    }
}
