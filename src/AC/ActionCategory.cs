/*
 * Nineteen action categories in fixed order, ActionList at 0 and Custom at 18.
 */
using System;

namespace AC
{
	public enum ActionCategory
	{
		ActionList,
		Camera,
		Character,
		Container,
		Dialogue,
		Engine,
		Hotspot,
		Input,
		Inventory,
		Menu,
		Moveable,
		Object,
		Player,
		Save,
		Scene,
		Sound,
		ThirdParty,
		Variable,
		Custom
	}
}
