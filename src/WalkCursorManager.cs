/*
 * Decides at scene start whether the walk cursor is allowed; Show and Hide set it and save the
 * preference.
 */
using AC;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WalkCursorManager : MonoBehaviour
{
	private void Start()
	{
		if (SceneManager.GetActiveScene().name == "1_LOCATION")
		{
			// Needs local variable 8 equal to 1 and the saved preference (default 1) set to 1.
			KickStarter.cursorManager.allowWalkCursor = (KickStarter.localVariables.localVars[8].val == 1 && PlayerPrefs.GetInt("WalkCursorEnabled", 1) == 1);
		}
		else
		{
			KickStarter.cursorManager.allowWalkCursor = true;
		}
	}

	private void Show()
	{
		KickStarter.cursorManager.allowWalkCursor = true;
		PlayerPrefs.SetInt("WalkCursorEnabled", 1);
	}

	private void Hide()
	{
		KickStarter.cursorManager.allowWalkCursor = false;
		PlayerPrefs.SetInt("WalkCursorEnabled", 0);
	}
}
