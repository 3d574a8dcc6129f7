using System.Collections;
using UnityEngine;

/// <summary>
/// Plays characterSound each time the renderer, enabled, comes to show the sprite named frameName,
/// and persists the volume and whether it is muted per frameName in PlayerPrefs.
/// </summary>
public class PlayCharacterSound : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer character;
    [SerializeField]
    private AudioSource characterSound;
    [SerializeField]
    private string frameName;
    private float cachedVolume;
    // Kept apart from the volume, which the SFX setting may also bring to zero.
    private bool muted;

    private void OnEnable()
    {
        AC.EventManager.OnFinishSaving += OnGameSaved;
    }
    private void OnDisable()
    {
        AC.EventManager.OnFinishSaving -= OnGameSaved;
    }
    private void Awake()
    {
        // A zero inspector volume is cached as 1 so the volume toggles below never multiply by
        // zero.
        cachedVolume = characterSound.volume == 0 ? 1 : characterSound.volume;
    }
    IEnumerator Start()
    {
        // The "Saved" flag is needed because GetFloat returns 0 for a missing key, which would
        // otherwise mute the sound on first run.
        if (PlayerPrefs.GetInt("CharacterSound" + frameName + "Saved") == 1)
        {
            characterSound.volume = PlayerPrefs.GetFloat("CharacterSound" + frameName);
        }
        muted = PlayerPrefs.GetInt("CharacterSound" + frameName + "Muted", characterSound.volume == 0 ? 1 : 0) == 1;

        while (true)
        {
            // The clip plays once while the matching sprite stays shown; a frame change away and
            // back plays it again.
            while (character.sprite == null || !character.enabled || character.sprite.name != frameName)
            {
                yield return null;
            }
            characterSound.Play();

            yield return null;
            while (character.sprite != null && character.enabled && character.sprite.name == frameName)
            {
                yield return null;
            }
        }
    }

    private void ChangeVolumeState()
    {
        characterSound.volume = muted ? PausePanel.SFXVolume * cachedVolume : 0;
        muted = !muted;
    }
    private void EnableVolume()
    {
        characterSound.volume = PausePanel.SFXVolume * cachedVolume;
        muted = false;
    }
    private void DisableVolume()
    {
        characterSound.volume = 0;
        muted = true;
    }
    public void OnSFXVolumeChanged()
    {
        // A muted source stays muted; otherwise it takes the global SFX volume without
        // cachedVolume.
        characterSound.volume = muted ? 0 : PausePanel.SFXVolume;
        OnGameSaved();
    }


    public void OnGameSaved()
    {
        PlayerPrefs.SetFloat("CharacterSound" + frameName, characterSound.volume);
        PlayerPrefs.SetInt("CharacterSound" + frameName + "Saved", 1);
        PlayerPrefs.SetInt("CharacterSound" + frameName + "Muted", muted ? 1 : 0);
    }
}
