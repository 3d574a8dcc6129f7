/*
 * Runs a paged tutorial panel in which each page pairs a content image with a progress-point image
 * at the same index, and only the current pair is shown. Point buttons jump to a page, the Next
 * button appears after three seconds and jumps to page 1, and the Close button appears when a page
 * change finishes. The canProcess flag blocks new changes while a change coroutine runs, so clicks
 * during its three-second wait are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HelpMessageController : MonoBehaviour
{
    [SerializeField]
    private GameObject tutorialPanel;
    [SerializeField]
    private List<Image> tutorialContents;
    [SerializeField]
    private List<Image> tutorialFillPoints;
    [SerializeField]
    private List<Button> tutorialPointsButton;
    [SerializeField]
    private Button nextButton;
    [SerializeField]
    private Button closeButton;
    private int activeContentIndex = 0;
    private bool canPlaySoundEffect = false;
    private bool canProcess = true;

    private void Awake()
    {
        for (int i = 0; i < tutorialPointsButton.Count; i++)
        {
            // Copies the loop index so each listener captures its own page number instead of the
            // shared loop variable.
            int j = i;
            tutorialPointsButton[i].onClick.AddListener(delegate
            {
                if (canProcess)
                {
                    ShowNextContent(j);
                }
            });
        }
        closeButton.onClick.AddListener(delegate
        {
            PausePanel.instance.PlayOnClickSound(false, 0, true);
            tutorialPanel.SetActive(false);
            Singleton<CustomGamepadController>.Instance.Hide();
        });
        // nextButton needs an EventTrigger component, because EventTriggerListener adds its entry
        // to that component's trigger list.
        EventTriggerListener(nextButton.GetComponent<EventTrigger>(), EventTriggerType.PointerEnter, delegate
        {
            PausePanel.instance.PlayOnClickSound(true, 2, true);
        });
        nextButton.onClick.AddListener(delegate
        {
            PausePanel.instance.PlayOnClickSound(false, 0, true);
            // Next goes to page 1 rather than to the page after the current one, then hides
            // itself.
            ShowNextContent(1);
            nextButton.gameObject.SetActive(false);
        });
        nextButton.gameObject.SetActive(false);
        closeButton.gameObject.SetActive(false);
    }

    private void EventTriggerListener(EventTrigger trigger, EventTriggerType eventType, UnityAction<BaseEventData> callback)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = eventType;
        entry.callback.AddListener(callback);
        trigger.triggers.Add(entry);
    }

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(3f);
        nextButton.gameObject.SetActive(true);
    }

    public void ShowNextContent(int nextIndex)
    {
        if (canProcess)
        {
            StartCoroutine(ShowNextContentCoroutine(nextIndex));
        }
    }

    private IEnumerator ShowNextContentCoroutine(int nextIndex = -1)
    {
        // Cleared first so point buttons and ShowNextContent start nothing until this change has
        // finished.
        canProcess = false;
        SetActiveContentState(false);
        // -1 advances with wrap: with 4 pages and index 3 the next index is 0. Any other value is
        // used as given, so callers must pass an index below the page count.
        activeContentIndex = ((nextIndex == -1) ? ((activeContentIndex + 1 >= tutorialContents.Count) ? 0 : (activeContentIndex + 1)) : nextIndex);
        // On the last page the Close button gets hover listeners; its hover sound plays only after
        // the pointer has left it once. Each visit to this page adds another pair.
        if (activeContentIndex == tutorialContents.Count - 1)
        {
            yield return null;
            EventTriggerListener(closeButton.GetComponent<EventTrigger>(), EventTriggerType.PointerExit, delegate
            {
                canPlaySoundEffect = true;
            });
            EventTriggerListener(closeButton.GetComponent<EventTrigger>(), EventTriggerType.PointerEnter, delegate
            {
                if (canPlaySoundEffect)
                {
                    PausePanel.instance.PlayOnClickSound(true, 0, true);
                }
            });
        }
        SetActiveContentState(true);
        yield return null;
        // The new page shows at once, but Close appears and further changes are allowed only after
        // this extra frame and three seconds.
        yield return new WaitForSeconds(3f);
        closeButton.gameObject.SetActive(true);
        canProcess = true;
    }

    /// <summary>
    /// Both lists must be at least as long as the content list, since the same index is used for
    /// all of them.
    /// </summary>
    private void SetActiveContentState(bool state)
    {
        tutorialContents[activeContentIndex].gameObject.SetActive(state);
        tutorialFillPoints[activeContentIndex].gameObject.SetActive(state);
    }
}
