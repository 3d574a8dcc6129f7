using System.Collections;
using UnityEngine;

public class TutorialAnimationFirst2 : MonoBehaviour
{
	[SerializeField]
	private Animator animator;
	[SerializeField]
	private GameObject speech;

	private IEnumerator Start()
	{
		for (;;)
		{
			// Uses the Shield-suffixed trigger when that manager is activated. The cycle repeats
			// every 5.6 s, with speech visible for 4.4 s.
			this.animator.SetTrigger("StartTutorial" + ((!Singleton<nVidiaShieldManager>.Instance.activated) ? string.Empty : "Shield"));
			yield return new WaitForSeconds(1.2f);
			this.speech.SetActive(true);
			yield return new WaitForSeconds(4.4f);
			this.speech.SetActive(false);
		}
		yield break;
	}
}
