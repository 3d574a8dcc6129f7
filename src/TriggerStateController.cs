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
		// Any SetTriggerState call made within the first second is overwritten here.
		yield return new WaitForSeconds(1f);
		this.SetTriggerState((!this.enabledOnStart) ? 0 : 1);
		yield break;
	}

	public void SetTriggerState(int state)
	{
		// Any value other than 1 turns the trigger off.
		if (state == 1)
		{
			base.GetComponent<AC_Trigger>().TurnOn();
		}
		else
		{
			base.GetComponent<AC_Trigger>().TurnOff();
		}
	}
}
