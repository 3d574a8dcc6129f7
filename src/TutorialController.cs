/*
 * On first run, shows the tutorial panel and calls KickStarter.TurnOffAC until the panel is
 * deactivated elsewhere. Then, whether or not the panel was shown, it turns AC back on, records
 * the tutorial as shown, and resets the custom cursor to software rendering.
 */
using System.Collections;
using AC;
using UnityEngine;

public class TutorialController : MonoBehaviour
{
	[SerializeField]
	private GameObject panel;

	private IEnumerator Start()
	{
		if (!TutorialWasShowed)
		{
			panel.SetActive(true);
			yield return new WaitForSeconds(1f);
			KickStarter.TurnOffAC();
			if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController)
			{
				Cursor.visible = false;
				Singleton<CustomGamepadController>.Instance.Show();
			}
			else
			{
				Cursor.visible = true;
			}
			// activeInHierarchy also becomes false if a parent is deactivated.
			while (panel.activeInHierarchy)
			{
				yield return null;
			}
		}
		KickStarter.TurnOnAC();
		TutorialWasShowed = true;
		PlayerCursor.customCursor.texture = null;
		PlayerCursor.customCursor.size = int.MaxValue;
		KickStarter.cursorManager.cursorRendering = CursorRendering.Software;
	}

	public static bool TutorialWasShowed
	{
		get
		{
			// A missing key reads 0, so a first run counts as not shown.
			return PlayerPrefs.GetInt("TutorialWasShowed") == 1;
		}
		set
		{
			PlayerPrefs.SetInt("TutorialWasShowed", value ? 1 : 0);
		}
	}
}
