using System.Collections;
using UnityEngine;

/// <summary>
/// Plays characterSound every frame the renderer is enabled and shows the sprite named frameName,
/// and persists the volume per frameName in PlayerPrefs.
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

        while (true)
        {
            // Play restarts the clip each frame while the matching sprite stays shown; only a
            // frame change away and back ends the wait.
            while (character.sprite == null || !character.enabled || character.sprite.name != frameName)
            {
                yield return null;
            }
            characterSound.Play();

            yield return null;
        }
    }

    private void ChangeVolumeState()
    {
        characterSound.volume = characterSound.volume == 0 ? PausePanel.SFXVolume * cachedVolume : 0;
    }
    private void EnableVolume()
    {
        characterSound.volume = PausePanel.SFXVolume * cachedVolume;
    }
    private void DisableVolume()
    {
        characterSound.volume = 0;
    }
    public void OnSFXVolumeChanged()
    {
        // A muted source stays muted; otherwise it takes the global SFX volume without
        // cachedVolume.
        characterSound.volume = characterSound.volume == 0 ? 0 : PausePanel.SFXVolume;
        OnGameSaved();
    }


    public void OnGameSaved()
    {
        PlayerPrefs.SetFloat("CharacterSound" + frameName, characterSound.volume);
        PlayerPrefs.SetInt("CharacterSound" + frameName + "Saved", 1);
    }
}
