/*
 * Three ways to choose which profile to delete, numbered 0–2.
 */
namespace AC
{
	public enum DeleteProfileType
	{
		ActiveProfile,
		SetSlotIndex,
		SlotIndexFromVariable
	}
}
