/*
 * Rolls 0–100 inclusive and passes when the roll is at most percent; 25 passes about a quarter of
 * the time.
 */
using System;
using UnityEngine;

public static class Utils
{
	public static bool CanDoWithChance(float percent)
	{
		return UnityEngine.Random.Range(0f, 100f) <= percent;
	}
}
