/*
 * Five seconds after start, if global variable 16 is true, sets five hint keys in PlayerPrefs to
 * 1; otherwise nothing is changed.
 */
using AC;
using System.Collections;
using UnityEngine;

public class HintBugFix : MonoBehaviour
{
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(5);
        if (GlobalVariables.GetBooleanValue(16, true))
        {
            PlayerPrefs.SetInt("Hint0717", 1);
            PlayerPrefs.SetInt("Hint0718", 1);
            PlayerPrefs.SetInt("Hint0720", 1);
            PlayerPrefs.SetInt("Hint3321", 1);
            PlayerPrefs.SetInt("Hint3322", 1);
        }
    }
}
