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
		this.hotSpot = base.GetComponent<Hotspot>();
	}

	private void Update()
	{
		// Sprite names must be FatAnt_ plus digits only, or int.Parse throws every frame.
		int num = int.Parse(this.sleepedAnt.sprite.name.Replace("FatAnt_", string.Empty));
		// Only frames 202 to 280 inclusive enable it.
		this.hotSpot.invButtons[0].isDisabled = (num < 202 || num > 280);
	}
}
