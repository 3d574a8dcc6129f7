/*
 * Switches between a video object and a companion object: starting turns the video on and hides
 * the companion 0.1 s later, while stopping turns the video off and shows the companion again.
 */
using System.Collections;
using UnityEngine;

public class CustomVideoPlayer : MonoBehaviour
{
    [SerializeField]
    private GameObject videoplayerObject;
    [SerializeField]
    private GameObject offWhileVideoPlaying;

    private void PlayVideo()
    {
        videoplayerObject.SetActive(true);
        StartCoroutine(HideObject());
    }

    private void StopVideo()
    {
        videoplayerObject.SetActive(false);
        // The companion is optional, so a null field is skipped here and in HideObject.
        if (offWhileVideoPlaying != null)
            offWhileVideoPlaying.SetActive(true);
    }

    private IEnumerator HideObject()
    {
        yield return new WaitForSeconds(0.1f);
        if (offWhileVideoPlaying != null)
            offWhileVideoPlaying.SetActive(false);
    }
}
