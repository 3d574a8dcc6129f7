/*
 * Two input modes, AlphaNumeric being 0 and NumbericOnly being 1.
 */
namespace AC
{
	public enum AC_InputType
	{
		AlphaNumeric,
		NumbericOnly
	}
}
