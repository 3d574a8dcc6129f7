/*
 * Two inventory shift directions: ShiftLeft (0) or ShiftRight (1).
 */
namespace AC
{
	public enum AC_ShiftInventory
	{
		ShiftLeft,
		ShiftRight
	}
}
