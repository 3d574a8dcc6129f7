using UnityEngine;
using UnityEngine.UI;

public class CrossOutButton : MonoBehaviour
{

	[HideInInspector] public Button button;

	void Awake()
	{
		// Caches this GameObject's Button; stays null if none is attached.
		button = GetComponent<Button>();
	}
}
