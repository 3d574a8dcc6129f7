/*
 * Keeps its GameObject across scene loads, starting from its Start call.
 */
using System;
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
	private void Start()
	{
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}
}
