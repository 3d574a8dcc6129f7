/*
 * Shows seven localized subtitle lines on a fixed timetable once the scene starts, then clears the
 * text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SubtitlesController : MonoBehaviour
{
	[SerializeField]
	private Text text;

	private IEnumerator Start()
	{
		// Font is chosen once for PausePanel.LanguageIndex before any line appears.
		text.font = LocalizationManager.instance.GetFont(PausePanel.LanguageIndex, true);
		// Waits add up in scaled time: lines appear at 5, 13, 16.5, 20.5, 24.5, 27.5 and 34.5 s,
		// and the text clears at 44.5 s.
		yield return new WaitForSeconds(5f);
		text.text = LocalizationManager.instance.GetLocalizedString("Subtitles1");
		yield return new WaitForSeconds(8f);
		text.text = LocalizationManager.instance.GetLocalizedString("Subtitles2");
		yield return new WaitForSeconds(3.5f);
		text.text = LocalizationManager.instance.GetLocalizedString("Subtitles3");
		yield return new WaitForSeconds(4f);
		text.text = LocalizationManager.instance.GetLocalizedString("Subtitles4");
		yield return new WaitForSeconds(4f);
		text.text = LocalizationManager.instance.GetLocalizedString("Subtitles5");
		yield return new WaitForSeconds(3f);
		text.text = LocalizationManager.instance.GetLocalizedString("Subtitles6");
		yield return new WaitForSeconds(7f);
		text.text = LocalizationManager.instance.GetLocalizedString("Subtitles7");
		yield return new WaitForSeconds(10f);
		text.text = string.Empty;
	}
}
