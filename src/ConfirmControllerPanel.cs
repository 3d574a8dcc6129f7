/*
 * Shows a 10-second countdown. Pressing InteractionA closes the panel early. If the count runs
 * out, the first input toggle on the pause panel is switched on.
 */
using System.Collections;
using UnityEngine;

public class ConfirmControllerPanel : MonoBehaviour
{
    [SerializeField] private UnityEngine.UI.Text timerText;
    
    private void Update()
    {
        if (Input.GetButtonDown("InteractionA"))
        {
            StopAllCoroutines();
            gameObject.SetActive(false);
        }
    }

    private IEnumerator TimerCoroutine()
    {
        int timer = 10;

        while (timer > 0)
        {
            timerText.text = timer.ToString();
            yield return new WaitForSeconds(1f);
            timer--;
        }

        PausePanel.instance.togglesInput[0].isOn = true;
        // Invoked explicitly because assigning isOn when it is already true raises no event, and
        // the listeners must run either way.
        PausePanel.instance.togglesInput[0].onValueChanged.Invoke(true);
        gameObject.SetActive(false);
    }
    
    public void Show()
    {
        gameObject.SetActive(true);
        
        StopAllCoroutines();
        StartCoroutine(TimerCoroutine());
    }
}
