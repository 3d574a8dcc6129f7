/*
 * Repeats a 5.6 s cycle: fires the tutorial trigger, shows speech 1.2 s later, and hides it 4.4 s
 * after that.
 */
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
		while (true)
		{
			// Adds a Shield suffix when the singleton's activated flag is set.
			animator.SetTrigger("StartTutorial" + (Singleton<nVidiaShieldManager>.Instance.activated ? "Shield" : string.Empty));
			yield return new WaitForSeconds(1.2f);
			speech.SetActive(true);
			yield return new WaitForSeconds(4.4f);
			speech.SetActive(false);
		}
	}
}
