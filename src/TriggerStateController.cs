/*
 * One second after Start, turns the sibling AC_Trigger on or off according to enabledOnStart.
 */
using System.Collections;
using AC;
using UnityEngine;

public class TriggerStateController : MonoBehaviour
{
	public bool shouldSkip;
	[SerializeField]
	private bool enabledOnStart = true;

	private IEnumerator Start()
	{
		yield return new WaitForSeconds(1f);
		SetTriggerState(enabledOnStart ? 1 : 0);
	}

	public void SetTriggerState(int state)
	{
		// Only 1 turns it on; any other value turns it off.
		if (state == 1)
		{
			GetComponent<AC_Trigger>().TurnOn();
		}
		else
		{
			GetComponent<AC_Trigger>().TurnOff();
		}
	}
}
