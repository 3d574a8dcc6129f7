/*
 * Shows a panel a set number of minutes after the active scene changes to MainMenu or IntroVideo,
 * and hides it when either Shift key is released.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class EndGameDemoPanelController : MonoBehaviour
{
    [SerializeField]
    private GameObject panel;
    [SerializeField]
    private int delayInMinutes;
    private UnityAction<Scene, Scene> onActiveSceneChanged;

    private void Awake()
    {
        // The handler is removed when this controller is destroyed.
        SceneManager.activeSceneChanged += onActiveSceneChanged = (_, scene) =>
        {
            if (scene.name == "MainMenu" || scene.name == "IntroVideo")
            {
                // Stopping earlier coroutines leaves one countdown running, so entering the menu
                // again restarts the wait and an earlier timer cannot show the panel early.
                StopAllCoroutines();
                StartCoroutine(Process());
            }
        };
    }

    private void OnDestroy()
    {
        SceneManager.activeSceneChanged -= onActiveSceneChanged;
    }

    private IEnumerator Process()
    {
        // With delayInMinutes at 2 this waits 120 scaled seconds.
        yield return new WaitForSeconds(60 * delayInMinutes);
        panel.gameObject.SetActive(true);
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.RightShift))
        {
            panel.SetActive(false);
        }
    }
}
