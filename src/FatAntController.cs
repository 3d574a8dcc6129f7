/*
 * Fires the animator's sleep or wake-up trigger, one trigger per method.
 */
using UnityEngine;

public class FatAntController : MonoBehaviour
{
    [SerializeField]
    private Animator animator;

    private void SetSleepState()
    {
        animator.SetTrigger("SetSleep");
    }

    private void SetWakeUpState()
    {
        animator.SetTrigger("SetWakeUp");
    }
}
