/*
 * Fades the music in while, on first viewing, the background greys and the titles scroll; later
 * viewings jump straight to the end state. The shown flag is kept in PlayerPrefs, and the pause
 * panel opens at the end either way.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TitlesSceneController : MonoBehaviour
{
	[SerializeField]
	private float startWaitTime;
	[SerializeField]
	private RectTransform titlesRectTransform;
	[SerializeField]
	private Image bg;
	[SerializeField]
	private Color greyColor;
	[SerializeField]
	private AudioSource music;
	/// <summary>
	/// Set when the fade-in ends; after that, Update ties volume to MusicVolume.
	/// </summary>
	private bool initialized;

	private IEnumerator Start()
	{
		StartCoroutine(FadeInMusic(music, PausePanel.MusicVolume));
		if (TitlesWasShown)
		{
			bg.color= greyColor;
			titlesRectTransform.gameObject.SetActive(false);
		}
		else
		{
			yield return new WaitForSeconds(startWaitTime);
			StartCoroutine(ChangeColor(bg, greyColor, 10f));
			while (titlesRectTransform.pivot.y > 0f)
			{
				// Lowers pivot y by 1/50 per second, so each unit takes 50 s.
				titlesRectTransform.pivot -= new Vector2(0f, Time.deltaTime / 50f);
				yield return null;
			}
		}
		TitlesWasShown = true;
		// Runs on PausePanel's instance, so its lifetime follows that object.
		PausePanel.instance.StartCoroutine(PausePanel.instance.SetPausePanelState(true, true, false));
	}

	private void Update()
	{
		if (initialized)
		{
			music.volume = PausePanel.MusicVolume;
		}
	}

	private IEnumerator ChangeColor(Image image, Color targetColor, float delay = 0f)
	{
		yield return new WaitForSeconds(delay);
		while (image.color != targetColor)
		{
			// Each frame closes a deltaTime share of the gap, about 1/60 at 60 fps.
			image.color= Color.Lerp(image.color, targetColor, Time.deltaTime);
			yield return null;
		}
	}

	private IEnumerator FadeInMusic(AudioSource audioSource, float targetVolume)
	{
		while (audioSource.volume < targetVolume)
		{
			// From 0, volume 1 takes 3 s; Update then corrects any overshoot.
			audioSource.volume += Time.deltaTime / 3f;
			yield return null;
		}
		initialized = true;
	}

	public static bool TitlesWasShown
	{
		get
		{
			return PlayerPrefs.GetInt("TitlesWasShown") == 1;
		}
		set
		{
			PlayerPrefs.SetInt("TitlesWasShown", value ? 1 : 0);
		}
	}
}
