/*
 * Draws a smoothed frame time and frame rate in the top-left corner on every GUI pass.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	private float deltaTime;

	private void Update()
	{
		// Moves the average a tenth of the way to this frame: 0.020 and 0.030 give 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	private void OnGUI()
	{
		int width = Screen.width;
		int height = Screen.height;
		GUIStyle guistyle = new GUIStyle();
		// Band and font size are 2% of screen height by integer division: 1080 gives 21.
		Rect position = new Rect(0f, 0f, width, height * 2 / 100);
		guistyle.alignment = TextAnchor.UpperLeft;
		guistyle.fontSize = height * 2 / 100;
		guistyle.normal.textColor = new Color(0f, 0f, 0.5f, 1f);
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", deltaTime * 1000f, 1f / deltaTime);
		GUI.Label(position, text, guistyle);
	}
}
