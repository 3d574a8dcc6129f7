/*
 * Plays one clip from the list on the given audio source, chosen by index; an index past the end
 * plays nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using AC;

public class InventorySounds : MonoBehaviour
{
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private List<AudioClip> audioClips = new List<AudioClip>();

    private void PlayInventorySound(int index)
    {
        if (audioClips.Count > index)
        {
            audioSource.clip = audioClips[index];
            audioSource.Play();
        }
    }
}
