/*
 * Each frame, enables the Hotspot's first inventory button only while the ant frame is 202 to 280
 * inclusive, e.g. FatAnt_250 enables it.
 */
using System;
using AC;
using UnityEngine;

public class TakeKuchka2WhileAntSleep : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer sleepedAnt;
	private Hotspot hotSpot;

	private void Start()
	{
		hotSpot = GetComponent<Hotspot>();
	}

	private void Update()
	{
		int frame = int.Parse(sleepedAnt.sprite.name.Replace("FatAnt_", string.Empty));
		hotSpot.invButtons[0].isDisabled = frame < 202 || frame > 280;
	}
}
