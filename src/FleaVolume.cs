/*
 * Sets the hiccup source's volume every frame and runs a one-time event tracked by the AntHaveVata
 * flag. Until the flag is set, Start waits, plays a sound and runs an action list unless global
 * variable 10 is true, then sets the flag; the volume follows the SFX setting until then, and
 * afterwards uses a stored or reduced volume scaled by it.
 */
using System.Collections;
using AC;
using UnityEngine;

public class FleaVolume : MonoBehaviour
{
	[SerializeField]
	private AudioSource hleaHiccupsAS;

	[SerializeField]
	private float delayInSeconds = 300f;

	[SerializeField]
	private Sound antVataSound;

	[SerializeField]
	private ActionList antVataInteraction;

	private float cachedVolume;

	private float volumeCoef = 4f;

	private SpriteRenderer antSpriteRenderer;

	/// <summary>
	/// Stored in PlayerPrefs, so once set it stays set across sessions and Start skips the event.
	/// </summary>
	private static bool AntHaveVata
	{
		get
		{
			return PlayerPrefs.GetInt("AntHaveVata", 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("AntHaveVata", value ? 1 : 0);
		}
	}

	private void Awake()
	{
		antSpriteRenderer = KickStarter.player.spriteChild.GetComponent<SpriteRenderer>();
	}

	private IEnumerator Start()
	{
		cachedVolume = hleaHiccupsAS.volume;
		if (!AntHaveVata)
		{
			yield return new WaitForSeconds(delayInSeconds);
			// Polls once a second until the player is not walking a path, no cutscene runs and the
			// player's sprite name contains the idle animation name.
			while (KickStarter.player.IsMovingAlongPath() || KickStarter.stateHandler.gameState == GameState.Cutscene || !antSpriteRenderer.sprite.name.Contains(KickStarter.player.idleAnimSprite))
			{
				yield return new WaitForSeconds(1f);
			}
			if (!GlobalVariables.GetBooleanValue(10, true))
			{
				antVataSound.Play();
				yield return new WaitForSeconds(0.07f);
				antVataInteraction.Interact();
				yield return new WaitForSeconds(4f);
			}
			AntHaveVata = true;
		}
		// With the source at 0.8 this caches 0.2, the fallback used when PlayerPrefs holds no
		// stored hiccup volume.
		cachedVolume = hleaHiccupsAS.volume / volumeCoef;
	}

	private void Update()
	{
		// When the variable is 1 the volume is multiplied back by 4, the flag is set and the
		// object turns itself off.
		if (KickStarter.variablesManager.GetVariable(10).val == 1)
		{
			cachedVolume = hleaHiccupsAS.volume * volumeCoef;
			hleaHiccupsAS.volume = cachedVolume;
			AntHaveVata = true;
			gameObject.SetActive(false);
		}
		if (AntHaveVata)
		{
			hleaHiccupsAS.volume = PlayerPrefs.GetFloat("CharacterSoundFlea_hiccups_000", cachedVolume) * PausePanel.SFXVolume;
		}
		else
		{
			hleaHiccupsAS.volume = PausePanel.SFXVolume;
		}
	}
}
