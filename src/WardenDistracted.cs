/*
 * Sets local variable 9 to 1 after distractDelay seconds; each call starts its own timer.
 */
using System.Collections;
using AC;
using UnityEngine;

public class WardenDistracted : MonoBehaviour
{
	[SerializeField]
	private float distractDelay = 1f;

	public void DistractWardenAfterDelay()
	{
		StartCoroutine(DistractCoroutine());
	}

	private IEnumerator DistractCoroutine()
	{
		yield return new WaitForSeconds(distractDelay);
		KickStarter.localVariables.localVars[9].SetValue(1, SetVarMethod.SetValue);
	}
}
