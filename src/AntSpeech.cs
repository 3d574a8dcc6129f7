/*
 * Shows one of the ant's speech bubbles, chosen by index from allSpeeches. Before showing, it
 * stops any running speech, the thought bubble and the hint, so only one bubble is visible at a
 * time. The bubble's rotation follows the ant's every frame. The static canShowSpeech is false
 * while a speech is on screen. It is reset by StopSpeech, by the coroutine's end, and on every
 * scene change, because a change can interrupt the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AntSpeech : MonoBehaviour
{
    //Ant
    [SerializeField] private Transform antTransform;
    //Speeches
    [Header("Speech")]
    [SerializeField] private SpriteRenderer speechContent;
    [SerializeField] private Transform       speechParent;
    [SerializeField] private List<Sprite>    allSpeeches = new List<Sprite>();
    //Audio Sources
    [Header("Audio Sources")]
    [SerializeField] private AudioSource     audioSource;
    [SerializeField] private AudioClip       startAudioClip;
    [SerializeField] private AudioClip       stopAudioClip;
    //Additional Bubbles
    [Header("Additional Bubbles")]
    [SerializeField] private AntBubble       antBubble;
    //Hints
    [SerializeField] private AntHintsManager antHintsManager;
    //Speech
    public static bool canShowSpeech = true;

    private void Awake()
    {
        SceneManager.activeSceneChanged += (_, _) => canShowSpeech = true;
    }

    private void Update()
    {
        speechParent.transform.localRotation = antTransform.localRotation;
    }

    /// <summary>
    /// The index must be within allSpeeches, or the coroutine throws when it reads the sprite.
    /// </summary>
    private void ShowSpeech(int index)
    {

        StopSpeech();
        antBubble.StopThought();
        antHintsManager.StopHint();
        StartCoroutine(ShowSpeechCoroutine(index));
    }

    private IEnumerator ShowSpeechCoroutine(int index)
    {
        canShowSpeech = false;

        speechContent.sprite = allSpeeches[index];
        speechContent.transform.localScale = Vector3.zero;
        speechContent.gameObject.SetActive(true);

        audioSource.clip = startAudioClip;
        audioSource.Play();

        // A speech stays up for 3.7 + 0.6 = 4.3 s. The stop sound plays during the last 0.6 s.
        yield return new WaitForSeconds(3.7f);

        audioSource.clip = stopAudioClip;
        audioSource.Play();
        yield return new WaitForSeconds(0.6f);

        speechContent.gameObject.SetActive(false);
        Debug.Log("Speech Showed");

        canShowSpeech = true;
    }
    
    public void StopSpeech()
    {
        // This stops every coroutine on this component, so an interrupted speech never reaches its
        // own flag reset. That is why the flag is reset here.
        StopAllCoroutines();
        speechContent.gameObject.SetActive(false);
        canShowSpeech = true;
    }
}
