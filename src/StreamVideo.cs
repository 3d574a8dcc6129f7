using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Plays the clip on every enable. The image stays hidden until the first prepared frame is ready,
/// and the audio source starts together with the video.
/// </summary>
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

	/// <summary>
	/// Stopping earlier runs first means re-enabling mid-playback restarts from preparation instead
	/// of running two loops on one player.
	/// </summary>
	private void OnEnable()
	{
		this.isPreparing = false;
		this.isPlaying = false;
		base.StopAllCoroutines();
		base.StartCoroutine(this.PlayVideo());
	}

	private IEnumerator PlayVideo()
	{
		this.image.enabled = false;
		this.audioSource.volume = (float)PausePanel.MusicVolume;
		this.audioSource.Pause();
		this.videoPlayer.Prepare();
		this.isPreparing = true;
		while (!this.videoPlayer.isPrepared)
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
		Debug.Log("Done Preparing Video");
		this.isPreparing = false;
		this.image.texture = this.videoPlayer.texture;
		this.image.enabled = true;
		this.videoPlayer.Play();
		this.audioSource.Play();
		this.isPlaying = true;
		Debug.Log("Playing Video");
		// VideoPlayer.isPlaying is also false while paused, so pausing ends this loop and clears
		// isPlaying.
		while (this.videoPlayer.isPlaying)
		{
			yield return null;
		}
		this.isPlaying = false;
		Debug.Log("Done Playing Video");
		yield break;
	}
}
