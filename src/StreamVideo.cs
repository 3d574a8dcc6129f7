/*
 * On each enable, hides the RawImage, prepares the VideoPlayer, then shows its texture and starts
 * video and AudioSource together; the public flags expose which phase it is in.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class StreamVideo : MonoBehaviour
{
	public RawImage image;
	[SerializeField]
	private VideoClip videoClip;
	[SerializeField]
	private VideoPlayer videoPlayer;
	[SerializeField]
	private AudioSource audioSource;
	[HideInInspector]
	public bool isPlaying;
	[HideInInspector]
	public bool isPreparing;

	private void OnEnable()
	{
		isPreparing = false;
		isPlaying = false;
		// Re-enabling mid-playback restarts from preparation; the old coroutine is stopped first
		// so only one runs.
		StopAllCoroutines();
		StartCoroutine(PlayVideo());
	}

	private IEnumerator PlayVideo()
	{
		// Image stays hidden until the texture is assigned; volume reads PausePanel.MusicVolume
		// once here.
		image.enabled = false;
		audioSource.volume = PausePanel.MusicVolume;
		audioSource.Pause();
		videoPlayer.Prepare();
		isPreparing = true;
		while (!videoPlayer.isPrepared)
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
		Debug.Log("Done Preparing Video");
		isPreparing = false;
		image.texture = videoPlayer.texture;
		image.enabled = true;
		videoPlayer.Play();
		audioSource.Play();
		isPlaying = true;
		Debug.Log("Playing Video");
		while (videoPlayer.isPlaying)
		{
			yield return null;
		}
		isPlaying = false;
		Debug.Log("Done Playing Video");
	}
}
